using System;
using System.Text;

/// <summary>
/// UTF-8 text to and from base64.
/// </summary>
public static class StringUtil
{
	public static string EncodeTo64( string toEncode )
	{
		return Convert.ToBase64String( Encoding.UTF8.GetBytes(toEncode) );
	}

	/// <summary>
	/// Null when the text is not base64.
	/// </summary>
	public static string DecodeFrom64( string encoded )
	{
		try
		{
			return Encoding.UTF8.GetString( Convert.FromBase64String(encoded) );
		}
		catch( FormatException )
		{
			return null;
		}
	}
}
