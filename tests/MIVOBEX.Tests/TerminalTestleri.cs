/*
 * Writes three signal levels through Kablosuz and checks clsTerminal's rules: -256 counts as no
 * signal and blocks, -85 is too weak but not blocking, and -55 is strong enough.
 */
using Xunit;

namespace MIVOBEX.Tests
{
    public class TerminalTestleri : Ortam
    {
        [Fact]
        public void KablosuzSinyalKurallari()
        {
            Kablosuz("-256");
            Assert.True(clsTerminal.AslaIzinVerme());
            Assert.False(clsTerminal.CheckWirelessStrength());
            Assert.Equal("Sinyal Yok (-256)", clsTerminal.GetWirelessStrength().Trim());

            Kablosuz("-85");
            Assert.False(clsTerminal.AslaIzinVerme());
            Assert.False(clsTerminal.CheckWirelessStrength());
            Assert.Equal("Çok Düşük (-85)", clsTerminal.GetWirelessStrength().Trim());

            Kablosuz("-55");
            Assert.False(clsTerminal.AslaIzinVerme());
            Assert.True(clsTerminal.CheckWirelessStrength());
            Assert.Equal("Çok İyi (-55)", clsTerminal.GetWirelessStrength().Trim());
        }
    }
}
