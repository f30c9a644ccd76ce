using System.Text;
using System.Security.Cryptography;
using UnityEngine;

[NotConverted]
[NotRenamed]
public static class MD5Wrapper
{
	/// <summary>
	/// Converts a string to MD5
	/// </summary>
	/// <returns>MD5 hashed string</returns>
	/// <param name="strToEncrypt">String to hash</param>
	[NotRenamed]
	public static string Md5Sum(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);

		// hash bytes
		MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);

		// Convert the hashed bytes to a string (base 16)
		string hashString = "";

		for (int i = 0; i < hashBytes.Length; i++)
		{
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}

		return hashString.PadLeft(32, '0');
	}
}
