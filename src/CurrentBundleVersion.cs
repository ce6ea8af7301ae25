using System.Collections;

/// <summary>
/// This build's version, written into the save so that a later build knows which layout it reads.
/// </summary>
public static class CurrentBundleVersion
{
	/// <summary>
	/// Saves written before the version was stored have the 1.0.10 layout.
	/// </summary>
	private const string FIRST_VERSION = "1.0.10";

	public static string version
	{
		get { return "1.0.11"; }
	}

	public static void Serialize( Hashtable ht )
	{
		ht["bundleVersion"] = version;
	}

	/// <summary>
	/// The version the save was written by.
	/// </summary>
	public static string Deserialize( Hashtable ht )
	{
		if( ht.ContainsKey("bundleVersion") )
		{
			return (string)ht["bundleVersion"];
		}
		return FIRST_VERSION;
	}
}
