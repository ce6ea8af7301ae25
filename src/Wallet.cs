/*
 * Serialize replaces the account's wallet entry with both amounts, and Deserialize reads them
 * back, keeping the current amount for any key or entry the saved data lacks.
 */
using System;
using System.Collections;

/// <summary>
/// The player's soft and hard cash, stored under "wallet" in the account hashtable.
/// </summary>
public class Wallet
{
	public int SoftCash;
	public int HardCash;

	public bool CanPurchaseHard( int price )
	{
		// A price equal to the balance is affordable: 50 hard cash buys an item priced 50.
		return HardCash >= price;
	}

	public void Serialize( Hashtable accountHT )
	{
		Hashtable walletHT = new Hashtable();
		walletHT["softCash"] = SoftCash;
		walletHT["hardCash"] = HardCash;
		accountHT["wallet"] = walletHT;
	}

	public void Deserialize( Hashtable ht )
	{
		if( ht.ContainsKey("wallet") )
		{
			Hashtable walletHT = (Hashtable)ht["wallet"];
			if( walletHT.ContainsKey("softCash") )
			{
				SoftCash = Convert.ToInt32( walletHT["softCash"] );
			}
			if( walletHT.ContainsKey("hardCash") )
			{
				HardCash = Convert.ToInt32( walletHT["hardCash"] );
			}
		}
	}
}
