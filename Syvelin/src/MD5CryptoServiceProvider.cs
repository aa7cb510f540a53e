/*
 * Declares an MD5CryptoServiceProvider that adds only a parameterless constructor to MD5Helper.
 */
using System.Security.Cryptography;

public class MD5CryptoServiceProvider : MD5Helper
{
    public MD5CryptoServiceProvider()
    {
    }
}
