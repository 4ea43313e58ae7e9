// Stand-in for ZPlayerPrefs (encrypted PlayerPrefs): keys and values are AES-encrypted (key and IV from PBKDF2 of password + salt), Base64, and kept in UnityEngine.PlayerPrefs.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class ZPlayerPrefs
{
    private static byte[] _key, _iv;

    public static void Initialize(string newPassword, string newSalt)
    {
        var bytes = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(newPassword ?? ""), Encoding.UTF8.GetBytes(newSalt ?? ""), 1000, HashAlgorithmName.SHA256, 48);
        _key = bytes[..32];
        _iv = bytes[32..];
    }

    public static void SetString(string key, string value) => PlayerPrefs.SetString(Encrypt(key), Encrypt(value ?? ""));

    public static string GetString(string key) => GetString(key, "");

    public static string GetString(string key, string defaultValue)
    {
        var stored = Encrypt(key);
        if (!PlayerPrefs.HasKey(stored)) return defaultValue;
        var value = Decrypt(PlayerPrefs.GetString(stored));
        return value ?? defaultValue;
    }

    public static bool HasKey(string key) => PlayerPrefs.HasKey(Encrypt(key));

    private static Aes Cipher()
    {
        if (_key == null)
        {
            Debug.LogWarning("ZPlayerPrefs used before Initialize(password, salt): using an empty password and salt.");
            Initialize("", "");
        }
        var aes = Aes.Create();
        aes.Key = _key;
        return aes;
    }

    private static string Encrypt(string text)
    {
        using var aes = Cipher();
        return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), _iv));
    }

    // Null when the stored text was not written with this password and salt.
    private static string Decrypt(string base64)
    {
        try
        {
            using var aes = Cipher();
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(base64), _iv));
        }
        catch (Exception e) when (e is FormatException || e is CryptographicException)
        {
            Debug.LogWarning("ZPlayerPrefs: a stored value could not be decrypted: " + e.Message);
            return null;
        }
    }
}
