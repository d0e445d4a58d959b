/*
 * Wraps PlayerPrefs so that both key and value are stored as strings encrypted through
 * DataEncryption. Each typed setter writes its value as text, and each getter decrypts and parses
 * it, returning 0, false or an empty string when the key is absent or anything throws.
 */
using UnityEngine;

/*
 # Mã hoá dữ liệu PlayerPrefs
 */

public class Profile
{
	/// <summary>
	/// Any stored nonzero number reads as true; setBool writes only 1 or 0.
	/// </summary>
	public static bool getBool(string tag)
	{
		int num = 0;
		try
		{
			num = int.Parse(DataEncryption.Decrypt(PlayerPrefs.GetString(DataEncryption.Encrypt(tag))));
		}
		catch
		{
			num = 0;
		}
		if (num != 0)
		{
			return true;
		}
		return false;
	}

	public static void setBool(string tag, bool value)
	{
		int num = 0;
		if (value)
		{
			num = 1;
		}
		PlayerPrefs.SetString(DataEncryption.Encrypt(tag), DataEncryption.Encrypt(num + string.Empty));
	}

	public static int getInt(string tag)
	{
		int result = 0;
		try
		{
			result = int.Parse(DataEncryption.Decrypt(PlayerPrefs.GetString(DataEncryption.Encrypt(tag))));
		}
		catch
		{
			result = 0;
		}
		return result;
	}

	public static void setInt(string tag, int value)
	{
		PlayerPrefs.SetString(DataEncryption.Encrypt(tag), DataEncryption.Encrypt(value + string.Empty));
	}

	public static float getFloat(string tag)
	{
		float result = 0f;
		try
		{
			result = float.Parse(DataEncryption.Decrypt(PlayerPrefs.GetString(DataEncryption.Encrypt(tag))));
		}
		catch
		{
			result = 0f;
		}
		return result;
	}

	public static void setFloat(string tag, float value)
	{
		// value + string.Empty formats with the current culture, and getFloat parses with the
		// current culture too.
		PlayerPrefs.SetString(DataEncryption.Encrypt(tag), DataEncryption.Encrypt(value + string.Empty));
	}

	public static string getString(string tag)
	{
		string result = string.Empty;
		try
		{
			result = DataEncryption.Decrypt(PlayerPrefs.GetString(DataEncryption.Encrypt(tag)));
		}
		catch
		{
			result = string.Empty;
		}
		return result;
	}

	public static void setString(string tag, string value)
	{
		PlayerPrefs.SetString(DataEncryption.Encrypt(tag), DataEncryption.Encrypt(value));
	}
}
