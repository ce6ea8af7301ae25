/// <summary>
/// Purchase callback that carries only a boolean success result.
/// </summary>
public delegate void PurchaseRes_s_kongregate(bool res);
