using System.Text;
using Taltedex.Android.Core.Security;

namespace Taltedex.Tests;

public class EncryptionTests
{
    [Fact]
    public void XorWithOneKeyTwiceGivesBackContentLongerThanTheKey()
    {
        var content = Encoding.UTF8.GetBytes("{\"version\":1,\"data\":\"configurations\"}");
        var key = new byte[] { 0x13, 0x37, 0x42 };

        var encrypted = content.PerformXorOperation(key);

        Assert.NotEqual(content, encrypted);
        // Index 3 wraps round the 3-byte key to key[0], so the key repeats over content longer
        // than itself.
        Assert.Equal(content[3] ^ key[0], encrypted[3]);
        Assert.Equal(content, Encryption.PerformXorOperation(encrypted, key));
    }
}
