/*
 * Encrypts the saves (coins, best score, unlocked skaters) for PlayerPrefs. AES-GCM under a key
 * derived from the key string: the random nonce and the tag go in front of the cipher text, and the
 * whole is Base64. Decrypt gives "" for an empty save and null for text that does not decrypt with
 * the key; the callers count both as nothing saved.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public static class DataSecurity {
	
	private const int NonceSize = 12;
	private const int TagSize = 16;
	
	private static byte[] DeriveKey(string key) {
		return SHA256.HashData(Encoding.UTF8.GetBytes(key));
	}
	
	public static string Encrypt(string text, string key) {
		byte[] plain = Encoding.UTF8.GetBytes(text);
		byte[] data = new byte[NonceSize + TagSize + plain.Length];
		RandomNumberGenerator.Fill(data.AsSpan(0, NonceSize));
		using(AesGcm aes = new AesGcm(DeriveKey(key), TagSize)) {
			aes.Encrypt(data.AsSpan(0, NonceSize), plain, data.AsSpan(NonceSize + TagSize), data.AsSpan(NonceSize, TagSize));
		}
		return Convert.ToBase64String(data);
	}
	
	public static string Decrypt(string text, string key) {
		if(text == null || text == string.Empty) {
			return "";
		}
		byte[] data;
		try {
			data = Convert.FromBase64String(text);
		} catch(FormatException) {
			return null;
		}
		if(data.Length < NonceSize + TagSize) {
			return null;
		}
		byte[] plain = new byte[data.Length - NonceSize - TagSize];
		try {
			using(AesGcm aes = new AesGcm(DeriveKey(key), TagSize)) {
				aes.Decrypt(data.AsSpan(0, NonceSize), data.AsSpan(NonceSize + TagSize), data.AsSpan(NonceSize, TagSize), plain);
			}
		} catch(CryptographicException) {
			return null;
		}
		return Encoding.UTF8.GetString(plain);
	}
}
