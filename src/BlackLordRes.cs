/// <summary>
/// Callback delegate that carries a boolean result together with a string.
/// </summary>
public delegate void BlackLordRes(bool res, string str);
