using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// AES with a fixed key and IV: the same text always gives the same cipher text, so an encrypted
/// key finds its entry again. Text it did not make fails to decode or to decrypt.
/// </summary>
public class DataEncryption
{
	private static readonly byte[] key = SHA256.HashData(Encoding.UTF8.GetBytes("Profile.PlayerPrefs"));
	private static readonly byte[] iv = new byte[16];

	public static string Encrypt(string text)
	{
		using(Aes aes = Aes.Create())
		{
			aes.Key = key;
			return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv));
		}
	}

	public static string Decrypt(string text)
	{
		using(Aes aes = Aes.Create())
		{
			aes.Key = key;
			return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), iv));
		}
	}
}
