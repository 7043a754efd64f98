/// <summary>
/// Converts strings to and from Base64 AES ciphertext through two pairs of static methods. The
/// three-argument pair builds a 32-byte key and a 16-byte IV from text and uses Rijndael's default
/// CBC mode. The two-argument pair uses only a 32-byte key, in ECB mode with PKCS7 padding and no
/// IV. Because the modes and IV handling differ, each decrypt overload only undoes its matching
/// encrypt overload. No state is kept between calls.
/// </summary>
public class AESHelper
{
    public static string AESEncrypt(string Data, string Key, string Vector)
    {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(Data);
        byte[] buffer2 = new byte[0x20];
        // The key text is padded with spaces to 32 characters and UTF-8 encoded, and only the
        // first 32 bytes are kept, giving a 256-bit key. For example, "abc" becomes abc followed
        // by 29 spaces. Characters past 32, or extra bytes from multi-byte characters, are
        // dropped.
        System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(Key.PadRight(buffer2.Length)), buffer2, buffer2.Length);
        byte[] buffer3 = new byte[0x10];
        // The vector is built the same way at 16 bytes, one AES block, and serves as the IV.
        System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(Vector.PadRight(buffer3.Length)), buffer3, buffer3.Length);
        byte[] inArray = null;
        System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
        try
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (System.Security.Cryptography.CryptoStream stream2 = new System.Security.Cryptography.CryptoStream(stream, rijndael.CreateEncryptor(buffer2, buffer3), System.Security.Cryptography.CryptoStreamMode.Write))
                {
                    stream2.Write(bytes, 0, bytes.Length);
                    // FlushFinalBlock writes the padded last block into the memory stream, so
                    // ToArray has to come after it to capture the whole ciphertext.
                    stream2.FlushFinalBlock();
                    inArray = stream.ToArray();
                }
            }
        }
        catch (System.Exception)
        {
            inArray = null;
        }
        return System.Convert.ToBase64String(inArray);
    }

    public static string AESDecrypt(string Data, string Key, string Vector)
    {
        // Data is expected to be Base64 produced by the three-argument AESEncrypt with the same
        // Key and Vector. The key and IV are rebuilt exactly as they are during encryption.
        byte[] buffer = System.Convert.FromBase64String(Data);
        byte[] buffer2 = new byte[0x20];
        System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(Key.PadRight(buffer2.Length)), buffer2, buffer2.Length);
        byte[] buffer3 = new byte[0x10];
        System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(Vector.PadRight(buffer3.Length)), buffer3, buffer3.Length);
        byte[] buffer4 = null;
        System.Security.Cryptography.Rijndael rijndael = System.Security.Cryptography.Rijndael.Create();
        try
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(buffer))
            {
                using (System.Security.Cryptography.CryptoStream stream2 = new System.Security.Cryptography.CryptoStream(stream, rijndael.CreateDecryptor(buffer2, buffer3), System.Security.Cryptography.CryptoStreamMode.Read))
                {
                    using (System.IO.MemoryStream stream3 = new System.IO.MemoryStream())
                    {
                        int num;
                        byte[] buffer5 = new byte[0x400];
                        // Plaintext is drained in 1 KB chunks until Read returns 0, so output of
                        // any length is collected into the third stream.
                        while ((num = stream2.Read(buffer5, 0, buffer5.Length)) > 0)
                        {
                            stream3.Write(buffer5, 0, num);
                        }
                        buffer4 = stream3.ToArray();
                    }
                }
            }
        }
        catch (System.Exception)
        {
            buffer4 = null;
        }
        return System.Text.Encoding.UTF8.GetString(buffer4);
    }

    public static string AESEncrypt(string Data, string Key)
    {
        System.IO.MemoryStream mStream = new System.IO.MemoryStream();
        System.Security.Cryptography.RijndaelManaged managed = new System.Security.Cryptography.RijndaelManaged();
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(Data);
        byte[] buffer2 = new byte[0x20];
        System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(Key.PadRight(buffer2.Length)), buffer2, buffer2.Length);
        // ECB encrypts each 16-byte block on its own, so no IV is set and decryption needs only
        // the key.
        managed.Mode = System.Security.Cryptography.CipherMode.ECB;
        managed.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        // Assigning the 32-byte Key on the next line resets KeySize to match the array length, so
        // the cipher runs with a 256-bit key.
        managed.KeySize = 0x80;
        managed.Key = buffer2;
        System.Security.Cryptography.CryptoStream stream2 = new System.Security.Cryptography.CryptoStream(mStream, managed.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);
        try
        {
            stream2.Write(bytes, 0, bytes.Length);
            stream2.FlushFinalBlock();
            return System.Convert.ToBase64String(mStream.ToArray());
        }
        finally
        {
            // The finally block closes both streams and clears the algorithm object whether or not
            // encryption throws.
            stream2.Close();
            mStream.Close();
            managed.Clear();
        }
    }

    public static string AESDecrypt(string Data, string Key)
    {
        byte[] buffer = System.Convert.FromBase64String(Data);
        byte[] buffer2 = new byte[0x20];
        System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(Key.PadRight(buffer2.Length)), buffer2, buffer2.Length);
        System.IO.MemoryStream mStream = new System.IO.MemoryStream(buffer);
        System.Security.Cryptography.RijndaelManaged managed = new System.Security.Cryptography.RijndaelManaged();
        managed.Mode = System.Security.Cryptography.CipherMode.ECB;
        managed.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
        managed.KeySize = 0x80;
        managed.Key = buffer2;
        System.Security.Cryptography.CryptoStream stream2 = new System.Security.Cryptography.CryptoStream(mStream, managed.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Read);
        try
        {
            // PKCS7 only removes bytes, so the plaintext is never longer than the ciphertext, and
            // a buffer 32 bytes longer than the input has room for it. The count from the single
            // Read sets the length of the copied result. For example, the 16-byte ciphertext of
            // "hello" gets a 48-byte buffer and yields 5 plaintext bytes.
            byte[] buffer3 = new byte[buffer.Length + 0x20];
            int count = stream2.Read(buffer3, 0, buffer.Length + 0x20);
            byte[] dst = new byte[count];
            System.Array.Copy(buffer3, 0, dst, 0, count);
            return System.Text.Encoding.UTF8.GetString(dst);
        }
        finally
        {
            stream2.Close();
            mStream.Close();
            managed.Clear();
        }
    }
}
