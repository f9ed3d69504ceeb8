// Stands in for ManagedNativeWifi (the Windows WLAN service API). It reports the networks listed in
// the text file named by the environment variable WLAN_STUB_FILE; none when unset or missing.
// One network per line, fields separated by spaces or tabs, '#' starts a comment line:
//   SSID BSSID channel signal connected(0/1) interfaceGuid
namespace ManagedNativeWifi
{
    public class NetworkIdentifier
    {
        readonly string text;
        public NetworkIdentifier(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public class InterfaceInfo
    {
        public Guid Id { get; }
        public InterfaceInfo(Guid id) { Id = id; }
    }

    public class BssNetworkPack
    {
        public InterfaceInfo Interface { get; }
        public NetworkIdentifier Ssid { get; }
        public NetworkIdentifier Bssid { get; }
        public int SignalStrength { get; }
        public int Channel { get; }
        internal bool Connected { get; }

        internal BssNetworkPack(InterfaceInfo iface, string ssid, string bssid, int signal, int channel, bool connected)
        {
            Interface = iface; Ssid = new NetworkIdentifier(ssid); Bssid = new NetworkIdentifier(bssid);
            SignalStrength = signal; Channel = channel; Connected = connected;
        }
    }

    public static class NativeWifi
    {
        public const string FileVariable = "WLAN_STUB_FILE";

        public static IEnumerable<NetworkIdentifier> EnumerateConnectedNetworkSsids() =>
            Read().Where(n => n.Connected).Select(n => n.Ssid).ToList();

        public static IEnumerable<BssNetworkPack> EnumerateBssNetworks() => Read();

        // Lines with too few fields or unparsable numbers are skipped.
        static List<BssNetworkPack> Read()
        {
            var list = new List<BssNetworkPack>();
            string? path = Environment.GetEnvironmentVariable(FileVariable);
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return list;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 6) continue;
                if (!int.TryParse(f[2], out int channel) || !int.TryParse(f[3], out int signal)) continue;
                if (!Guid.TryParse(f[5], out Guid id)) continue;
                list.Add(new BssNetworkPack(new InterfaceInfo(id), f[0], f[1], signal, channel, f[4] == "1"));
            }
            return list;
        }
    }
}
