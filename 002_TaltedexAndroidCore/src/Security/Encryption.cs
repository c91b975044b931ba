/*
 * XORs each content byte with the key byte at the same position modulo the key length, repeating
 * the key. For example, content index 5 with a 4-byte key uses key[1]. Applying it twice with the
 * same key returns the original bytes. An empty key with non-empty content throws
 * DivideByZeroException.
 */
namespace Taltedex.Android.Core.Security
{
    public static class Encryption
    {
        public static byte[] PerformXorOperation(this byte[] content, byte[] key)
        {
            int contentLength = content.Length;
            int keyLength = key.Length;
            byte[] result = new byte[contentLength];
            for (int contentIndex = 0; contentIndex < contentLength; contentIndex++)
            {
                byte contentByte = content[contentIndex];
                int keyIndex = contentIndex % keyLength;
                byte keyByte = key[keyIndex];
                byte resultByte = (byte)(contentByte ^ keyByte);
                result[contentIndex] = resultByte;
            }
            return result;
        }
    }
}
