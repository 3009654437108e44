using System.Security.Cryptography;
using System.Text;

/// <summary>
/// A wrapper class that is used to generated an MD5 Hash from a
/// string object. 
/// </summary>

[UnityEngine.NotConvertedAttribute]
[UnityEngine.NotRenamedAttribute]
public static class MD5Wrapper {
    /// <summary>
    /// Returns the MD5 of the UTF-8 bytes as lowercase hex. Each byte pads to two digits, e.g. 10
    /// becomes "0a", so 16 bytes give 32 chars. A null input throws.
    /// </summary>
    [UnityEngine.NotRenamedAttribute]
	public static string Md5Sum(string strToEncrypt)
    {
        UTF8Encoding ue = new UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);

        // hash bytes
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);

        // Convert the hashed bytes back to a string (base 16)
        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
