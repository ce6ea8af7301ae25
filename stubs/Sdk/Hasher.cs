// Stand-in for the maker's SDK (ObneLioSDK): only its hasher, SHA-256 of a text as lower-case hex.
using System.Security.Cryptography;
using System.Text;

namespace ObneLioSDK
{
	public static class Hasher
	{
		/// <summary>SHA-256 of the UTF-8 text, as lower-case hex.</summary>
		public static string HashBySHA256( string text )
		{
			byte[] hash = SHA256.HashData( Encoding.UTF8.GetBytes(text) );
			StringBuilder sb = new StringBuilder();
			foreach( byte b in hash )
			{
				sb.Append( b.ToString("x2") );
			}
			return sb.ToString();
		}
	}
}
