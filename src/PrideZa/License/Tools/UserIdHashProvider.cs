using System.Security.Cryptography;
using System.Text;

namespace PrideZa.License.Tools;

/// <summary>
/// Class for hash operations with local user
/// </summary>
internal class UserIdHashProvider
{
	/// <summary>
	/// convert byte array to hex string.
	/// </summary>
	/// <param name="input">byte array</param>
	/// <returns>hexstring</returns>
	private static string ConvertByteArrayToHexString(byte[] input)
	{
		var result = new StringBuilder(input.Length * 2);

		foreach (var b in input)
		{
			result.Append(b.ToString("x2"));
		}

		return result.ToString();
	}

	/// <summary>
	/// Gets a SHA1 managed hash.
	/// </summary>
	/// <param name="input">User name.</param>
	/// <returns>SHA1 managed hash.</returns>
	internal static byte[] GetSHA1Hash(string input)
	{
		using var sha1Algorithm = new SHA1Managed();

		return sha1Algorithm.ComputeHash(Encoding.UTF8.GetBytes(input));
	}

	/// <summary>
	/// Gets a string of a SHA1 managed hash.
	/// </summary>
	/// <param name="input">User name.</param>
	/// <returns>string presentation of SHA1 managed hash.</returns>
	internal static string GetSHA1HashAsString(string input)
	{
		var hash = GetSHA1Hash(input);

		return ConvertByteArrayToHexString(hash);
	}
}
