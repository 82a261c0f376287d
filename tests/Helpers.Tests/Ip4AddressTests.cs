/*
 * Tests parsing, bitwise arithmetic, comparison, increment and netmask checks of Ip4Address.
 */
using System;
using Ixdalin.Omneo.Helpers;
using Xunit;

public class Ip4AddressTests
{
    [Fact]
    public void ParsesAndDerivesDhcpStartLikeTheArniForm()
    {
        Ip4Address ip = Ip4Address.Parse("10.1.4.20");
        Ip4Address mask = Ip4Address.Parse("255.255.252.0");

        Ip4Address start = (ip & mask) | (Ip4Address.Parse("192.168.0.10") & ~mask);

        Assert.Equal("10.1.4.10", start.ToString());
        Assert.True(start < ip);
        start++;
        Assert.Equal("10.1.4.11", start.ToString());
        Assert.True(mask.IsValidNetmask());
        // The third octet 252 means the mask boundary falls inside a byte, not on an 8-bit edge.
        Assert.False(mask.IsValidEightBitAlignedNetmask());
    }

    [Fact]
    public void RejectsMalformedAddresses()
    {
        Ip4Address parsed;
        Assert.False(Ip4Address.TryParse("192.168.0.256", out parsed));
        Assert.False(Ip4Address.TryParse("192.168.0", out parsed));
        // A failed TryParse leaves the out value null.
        Assert.Null(parsed);
        Assert.Throws<FormatException>(() => Ip4Address.Parse("192.168.0.1.5"));
        Assert.True(Ip4Address.IsEmpty("0.0.0.0"));
        // The one bits are not contiguous, so this is not a netmask.
        Assert.False(Ip4Address.Parse("255.255.0.255").IsValidNetmask());
    }
}
