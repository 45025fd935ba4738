/// <summary>
/// MD5 of a byte array, handed on to the framework's implementation.
/// </summary>
public static class MD5Core
{
    /// <summary>
    /// Returns the 16-byte MD5 hash of input.
    /// </summary>
    public static byte[] GetHash(byte[] input)
    {
        using (var md5 = System.Security.Cryptography.MD5.Create())
        {
            return md5.ComputeHash(input);
        }
    }
}
