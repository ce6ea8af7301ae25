/*
 * In-app purchase contract that reports the results of Buy, RequestProductData and
 * RestoreTransactions through the delegates declared below it rather than as return values. Init
 * takes a public key string before any other call.
 */
using System.Collections.Generic;

public interface ISolnoLioInApp
{
	void Init(string publicKey);
	void Shutdown();
	bool CanMakePayments();

	/// <summary>
	/// onCancel shares the error delegate type, so a cancellation also arrives as a single string.
	/// </summary>
	void Buy(string id, int quantity, ISolnoLioInAppOnSuccess onSuccess, ISolnoLioInAppOnError onError, ISolnoLioInAppOnError onCancel);
	string[] GetAllTransactions();
	string[] GetAllTransactionsReceipts();
	bool IsInAppPurchased(string id);
	void RequestProductData(string id, ISolnoLioInAppProductInfo onProductInfo, ISolnoLioInAppOnError onError);
	/// <summary>
	/// Purchases found while restoring are reported through onPurchaseSuccess, separately from the
	/// overall onSuccess.
	/// </summary>
	void RestoreTransactions(ISolnoLioInAppRestoreSuccess onSuccess, ISolnoLioInAppOnError onError, ISolnoLioInAppOnSuccess onPurchaseSuccess);
}

public delegate void ISolnoLioInAppOnSuccess(string productId, string receipt, int quantity);
public delegate void ISolnoLioInAppOnError(string error);
public delegate void ISolnoLioInAppProductInfo(List<SolnoLioProductInfo> productInfo);
public delegate void ISolnoLioInAppRestoreSuccess();
public delegate void ISolnoLioInApRestorePurchasesDone();
