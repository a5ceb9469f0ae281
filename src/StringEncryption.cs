using System;
using System.Text;
using System.Security.Cryptography;

/// <summary>
/// Hashing and encryption for CommonUtil's saves: keys go through GetMd5_16, values through DES.
/// </summary>
public static class StringEncryption
{
	/// <summary>
	/// The middle 16 of the 32 hex digits of the MD5 of the UTF-8 text (the "16-bit MD5").
	/// </summary>
	public static string GetMd5_16(string value)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
			return BitConverter.ToString(hash, 4, 8).Replace("-", string.Empty);
		}
	}

	/// <summary>
	/// DES-CBC with PKCS7 padding, the 8-byte UTF-8 key also used as IV; gives Base64, never empty.
	/// </summary>
	public static string EncryptDES(string value, string key)
	{
		byte[] data = Encoding.UTF8.GetBytes(value);
		return Convert.ToBase64String(Crypt(data, key, true));
	}

	/// <summary>
	/// Reverses EncryptDES with the same key.
	/// </summary>
	public static string DecryptDES(string value, string key)
	{
		byte[] data = Convert.FromBase64String(value);
		return Encoding.UTF8.GetString(Crypt(data, key, false));
	}

	private static byte[] Crypt(byte[] data, string key, bool encrypt)
	{
		using (DES des = DES.Create())
		{
			byte[] keyBytes = Encoding.UTF8.GetBytes(key);
			using (ICryptoTransform transform = encrypt ? des.CreateEncryptor(keyBytes, keyBytes) : des.CreateDecryptor(keyBytes, keyBytes))
			{
				return transform.TransformFinalBlock(data, 0, data.Length);
			}
		}
	}
}
