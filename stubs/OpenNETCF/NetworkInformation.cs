// Stand-in for OpenNETCF.Net.NetworkInformation (the handheld terminal's wireless adapter), which no registry
// serves. It lists this machine's network interfaces; each one that Linux reports as wireless in
// /proc/net/wireless (or the file named by OPENNETCF_WIRELESS) is a WirelessNetworkInterface whose strength is
// taken from its signal level in dBm.
using System.IO;
using System.Linq;

namespace OpenNETCF.Net.NetworkInformation
{
    public enum StrengthType { NotAWirelessAdapter, NoSignal, VeryLow, Low, Good, VeryGood, Excellent }

    public interface INetworkInterface
    {
        string Name { get; }
    }

    public class NetworkInterface : INetworkInterface
    {
        public string Name { get; private set; }

        internal NetworkInterface(string name) { Name = name; }

        public static INetworkInterface[] GetAllNetworkInterfaces()
        {
            string dosya = System.Environment.GetEnvironmentVariable("OPENNETCF_WIRELESS") ?? "/proc/net/wireless";
            // Lines such as " wlan0: 0000   54.  -56.  -256  0 ..." after the two header lines.
            INetworkInterface[] kablosuz = (File.Exists(dosya) ? File.ReadAllLines(dosya).Skip(2) : new string[0])
                .Select(s => s.Split(new[] { ' ', ':' }, System.StringSplitOptions.RemoveEmptyEntries))
                .Where(p => p.Length > 3)
                .Select(p => (INetworkInterface)new WirelessNetworkInterface(p[0], (int)double.Parse(p[3].TrimEnd('.'), System.Globalization.CultureInfo.InvariantCulture)))
                .ToArray();
            return kablosuz.Concat(System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => kablosuz.All(k => k.Name != n.Name))
                .Select(n => (INetworkInterface)new NetworkInterface(n.Name))).ToArray();
        }
    }

    public class WirelessNetworkInterface : NetworkInterface
    {
        public SignalStrength SignalStrength { get; private set; }

        internal WirelessNetworkInterface(string name, int decibels) : base(name) { SignalStrength = new SignalStrength(decibels); }
    }

    public class SignalStrength
    {
        public int Decibels { get; private set; }

        internal SignalStrength(int decibels) { Decibels = decibels; }

        public StrengthType Strength
        {
            get
            {
                // A level of 0 or above is no dBm reading: the adapter hears nothing.
                if (Decibels >= 0 || Decibels < -90) return StrengthType.NoSignal;
                if (Decibels < -80) return StrengthType.VeryLow;
                if (Decibels < -70) return StrengthType.Low;
                if (Decibels < -60) return StrengthType.Good;
                if (Decibels < -50) return StrengthType.VeryGood;
                return StrengthType.Excellent;
            }
        }
    }
}
