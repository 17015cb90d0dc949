/*
 * EncryptDES turns the string into UTF-8 bytes, encrypts them with the DES object from createDES
 * and returns Base64; DecryptDES runs the same steps backwards and returns its input unchanged on
 * any exception.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 存档的键和值用 DES 加密后存进 PlayerPrefs（Base64 文字）。
/// 同一个键总是加密成同一串文字，所以加密后的键可以再次查找。
/// </summary>
public static class DataEncryption{

	public static string EncryptDES(string encryptString, string encryptKey){
		byte[] input = Encoding.UTF8.GetBytes(encryptString);
		// A new DES object is built for every call, and using disposes it afterwards.
		using(DES des = createDES(encryptKey)){
			byte[] output = des.CreateEncryptor().TransformFinalBlock(input, 0, input.Length);
			return Convert.ToBase64String(output);
		}
	}

	/// <summary>
	/// 解不开的文字（空的、不是本密钥加密的）原样返回
	/// </summary>
	public static string DecryptDES(string decryptString, string decryptKey){
		try{
			byte[] input = Convert.FromBase64String(decryptString);
			using(DES des = createDES(decryptKey)){
				byte[] output = des.CreateDecryptor().TransformFinalBlock(input, 0, input.Length);
				return Encoding.UTF8.GetString(output);
			}
		}catch(Exception){
			return decryptString;
		}
	}

	//密钥取前 8 个字节，也作为初始向量
	static DES createDES(string key){
		byte[] rgbKey = new byte[8];
		byte[] keyBytes = Encoding.UTF8.GetBytes(key);
		// Keys longer than 8 bytes are cut, and shorter ones leave the rest of the 8 key bytes at
		// zero.
		Array.Copy(keyBytes, rgbKey, Math.Min(8, keyBytes.Length));
		DES des = DES.Create();
		des.Key = rgbKey;
		des.IV = rgbKey;
		return des;
	}
}
