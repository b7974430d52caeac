using System;
using System.Security.Cryptography;
using System.Text;
using Random = UnityEngine.Random;

/// <summary>
/// Encrypts strings to bytes and back with Rijndael in ECB mode and PKCS7 padding, keyed by the
/// ASCII bytes of a constant. Both methods build the same cipher settings, so only bytes from
/// Encryption decrypt correctly.
/// </summary>
public static class FileEncryption
{
    /// <summary>
    /// The key's ASCII byte length has to be a valid Rijndael key size: 16, 24 or 32 bytes.
    /// </summary>
    private const string KEY = "ENCRYPTION_KEY_PLACEHOLDER_00000";

    public static byte[] Encryption(string input)
    {
        // ASCII encoding turns any non-ASCII character into '?', so such text does not round-trip.
        byte[] inputBytes = Encoding.ASCII.GetBytes(input);
        var myRijndael = new RijndaelManaged()
        {
            Key = Encoding.ASCII.GetBytes(KEY),
            Mode = CipherMode.ECB,
            Padding = PaddingMode.PKCS7
        };
        var encryptor = myRijndael.CreateEncryptor();
        var encrypted = encryptor.TransformFinalBlock(inputBytes, 0, inputBytes.Length);
        return encrypted;
    }

    public static string Decryption(byte[] input)
    {
        var myRijndael = new RijndaelManaged()
        {
            Key = Encoding.ASCII.GetBytes(KEY),
            Mode = CipherMode.ECB,
            Padding = PaddingMode.PKCS7
        };
        var decryptor = myRijndael.CreateDecryptor();
        // Input that is not whole blocks, or whose padding fails to verify, throws a
        // CryptographicException.
        byte[] decrypted = decryptor.TransformFinalBlock(input, 0, input.Length);
        return Encoding.ASCII.GetString(decrypted);
    }
}
