using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 摘要
/// </summary>
public class MD5Helper
{
    /// <summary>
    /// Returns the MD5 of data as 32 lowercase hex digits.
    /// </summary>
    public static string GetMd5String(byte[] data)
    {
        using (MD5 md5 = MD5.Create())
        {
            StringBuilder hex = new StringBuilder();
            foreach (byte b in md5.ComputeHash(data))
                hex.Append(b.ToString("x2"));
            return hex.ToString();
        }
    }
}
