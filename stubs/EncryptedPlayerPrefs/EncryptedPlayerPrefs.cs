// Stands in for the EncryptedPlayerPrefs script: PlayerPrefs whose values are kept obscured at
// rest. Each value is stored as a string: Base64 of its type tag and invariant text, XOR-ed with a
// key stream made from the pref's name. A missing or unreadable value gives the default.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	static byte[] Mask(string key, byte[] data)
	{
		byte[] pad = SHA256.HashData(Encoding.UTF8.GetBytes("EncryptedPlayerPrefs/" + key));
		for (int i = 0; i < data.Length; i++) data[i] ^= pad[i % pad.Length];
		return data;
	}

	static void Set(string key, char tag, string text)
	{
		PlayerPrefs.SetString(key, Convert.ToBase64String(Mask(key, Encoding.UTF8.GetBytes(tag + text))));
	}

	static string Get(string key, char tag)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			return null;
		}
		try
		{
			string s = Encoding.UTF8.GetString(Mask(key, Convert.FromBase64String(PlayerPrefs.GetString(key))));
			return s.Length > 0 && s[0] == tag ? s.Substring(1) : null;
		}
		catch (FormatException)
		{
			return null;
		}
	}

	public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
	public static void SetFloat(string key, float value) { Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
	public static void SetString(string key, string value) { Set(key, 's', value ?? ""); }

	public static int GetInt(string key, int defaultValue = 0)
	{
		int i;
		return int.TryParse(Get(key, 'i'), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
	}

	public static float GetFloat(string key, float defaultValue = 0f)
	{
		float f;
		return float.TryParse(Get(key, 'f'), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : defaultValue;
	}

	public static string GetString(string key) { return GetString(key, ""); }
	public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }

	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
	public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
	public static void Save() { PlayerPrefs.Save(); }
}
