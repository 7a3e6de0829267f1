using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs whose keys are hashed and whose values are AES-encrypted, so the saved values can't
/// be read or edited in the prefs file. They live in PlayerPrefs, so PlayerPrefs.DeleteAll wipes
/// them too.
/// </summary>
public static class EncryptedPlayerPrefs
{
	// The game's own secret for its saved values.
	private const string s_Secret = "EncryptedPlayerPrefs#SavedValues#1";

	private static byte[] s_Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(s_Secret));

	private static string HashKey(string key)
	{
		byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s_Secret + key));
		return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
	}

	// A fresh IV for each value, stored in front of the cipher text.
	private static string Encrypt(string value)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = s_Key;
			aes.GenerateIV();
			byte[] plain = Encoding.UTF8.GetBytes(value);
			byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
			byte[] all = new byte[aes.IV.Length + cipher.Length];
			Buffer.BlockCopy(aes.IV, 0, all, 0, aes.IV.Length);
			Buffer.BlockCopy(cipher, 0, all, aes.IV.Length, cipher.Length);
			return Convert.ToBase64String(all);
		}
	}

	// Null when the key is not saved or its value can't be read.
	private static string Decrypt(string key)
	{
		string stored = PlayerPrefs.GetString(HashKey(key), null);
		if (string.IsNullOrEmpty(stored))
		{
			return null;
		}
		try
		{
			byte[] all = Convert.FromBase64String(stored);
			using (Aes aes = Aes.Create())
			{
				aes.Key = s_Key;
				byte[] iv = new byte[16];
				Buffer.BlockCopy(all, 0, iv, 0, iv.Length);
				aes.IV = iv;
				byte[] plain = aes.CreateDecryptor().TransformFinalBlock(all, iv.Length, all.Length - iv.Length);
				return Encoding.UTF8.GetString(plain);
			}
		}
		catch (Exception e)
		{
			Debug.LogError("EncryptedPlayerPrefs: can't read " + key + " : " + e.Message);
			return null;
		}
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(HashKey(key), Encrypt(value ?? string.Empty));
	}

	public static string GetString(string key)
	{
		return Decrypt(key) ?? string.Empty;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static int GetInt(string key)
	{
		int value;
		return int.TryParse(Decrypt(key), out value) ? value : 0;
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(HashKey(key));
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(HashKey(key));
	}
}
