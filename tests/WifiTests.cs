/*
 * Tests the WiFi controls against a WLAN list read from a temporary file named by WLAN_STUB_FILE,
 * whose rows give SSID, BSSID, channel, signal, a connected flag and an interface.
 * CloseMessageBoxes polls on the UI thread, records the text of each message box and closes it, so
 * tests can check what the window reported. The tests cover the access-point scan text, a WiFi
 * scan that ends with its controls reset, sensor start refused when no scan loop runs, and the
 * Test page buttons that queue UDP packets on the static send channel.
 */
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace SelleLin.Tests;

/// <summary>
/// The WiFi pages. This machine has no wireless interface, so the discovery loop ends at
/// ComUtil.wifiAddr; the WLAN stand-in reads its networks from a file.
/// </summary>
public class WifiTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own list file, which Dispose deletes after clearing the
    /// variable.
    /// </summary>
    readonly string wlan = Path.GetTempFileName();
    public WifiTests()
    {
        // The second network row has its connected flag set to 1.
        File.WriteAllText(wlan, "# SSID BSSID channel signal connected interface\n"
            + "homeNet 11:22:33:44:55:66 6 40 0 3f2504e0-4f89-11d3-9a0c-0305e82c3301\n"
            + "wDMS_1042 94:83:c4:43:65:8b 11 82 1 3f2504e0-4f89-11d3-9a0c-0305e82c3301\n");
        Environment.SetEnvironmentVariable("WLAN_STUB_FILE", wlan);
    }
    public void Dispose() { Environment.SetEnvironmentVariable("WLAN_STUB_FILE", null); File.Delete(wlan); }

    /// <summary>Closes every message box the window opens from now on and keeps their texts.</summary>
    static List<string> CloseMessageBoxes(frmwDMS f)
    {
        List<string> texts = new();
        // A WinForms timer ticks on the UI thread, where the message boxes live, every 50 ms.
        System.Windows.Forms.Timer t = new() { Interval = 50 };
        t.Tick += (s, e) =>
        {
            // The boxes are found by type name, and the list is copied before closing so OpenForms
            // is not changed while being enumerated.
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
            {
                // The text is read from the box's private msgbox_text field by reflection.
                texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(box)!);
                box.Close();
            }
        };
        t.Start();
        // The timer is disposed when the window closes.
        f.FormClosed += (s, e) => t.Dispose();
        return texts;
    }

    [Fact]
    public void ApScan_ListsTheNetworksAndTheConnectedOne() => Win.Run(async f =>
    {
        f.F<TabControl>("tabcMain").SelectedTab = f.F<TabPage>("tabFactoryConfig");
        f.F<Button>("btnComWiFiAPscan").PerformClick();
        string[] lines = f.F<TextBox>("txtAPscan").Lines;
        // The first line names the network whose connected flag is 1.
        Assert.Equal("connected: wDMS_1042 94:83:c4:43:65:8b", lines[0]);
        // Each network is listed as tab-separated SSID, BSSID and signal with a percent sign.
        Assert.Contains("homeNet\t11:22:33:44:55:66\t40%", lines);
        Assert.Contains("wDMS_1042\t94:83:c4:43:65:8b\t82%", lines);
        await Task.CompletedTask;
    });

    [Fact]
    public void WifiScan_EndsWithoutAWirelessInterfaceAndResetsItsControls() => Win.Run(async f =>
    {
        List<string> boxes = CloseMessageBoxes(f);
        Button scan = f.F<Button>("btnWiFi_Scan");
        scan.PerformClick();
        // The scan ends with exactly one message and the button text restored.
        await Win.Until(() => boxes.Count == 1 && scan.Text == "WiFi Scan");
        Assert.Equal("network SSID and IP not found", boxes[0]);
        Assert.Equal(Util.E_loopState.off, clsCom.WifiLoopState);
        Assert.Equal("PC RSSI: off", f.F<Label>("lblPCrssi").Text);
        // The loop itself, as the handler's own reset is not there, leaves the state off.
        Assert.False(await clsCom.UdpQ_TxRx_loop(() => { }));
        Assert.Equal(Util.E_loopState.off, clsCom.WifiLoopState);
    });

    [Fact]
    public void WifiStart_RefusesWithoutTheScanLoop() => Win.Run(async f =>
    {
        List<string> boxes = CloseMessageBoxes(f);
        Button start = f.F<Button>("btnWifi_SensorStart"), scan = f.F<Button>("btnWiFi_Scan");
        start.PerformClick();
        // Two messages are expected, the first saying that the WiFi scan is not running.
        await Win.Until(() => boxes.Count == 2 && scan.Text == "WiFi Scan");
        Assert.StartsWith("WiFi Scan not running", boxes[0]);
        // Scan and USB connect are enabled again, while start is disabled and shows its idle text.
        Assert.True(scan.Enabled && f.F<Button>("btnAdmin_UsbConnect").Enabled);
        Assert.False(start.Enabled);
        Assert.Equal("Connect Sensors", start.Text);
    });

    [Fact]
    public void TestPage_TxIPAndBroadcastQueueTheirPackets() => Win.Run(async f =>
    {
        f.F<TabControl>("tabcMain").SelectedTab = f.F<TabPage>("tabTest");
        // The shared send channel is drained so the two reads below get only this test's packets.
        while (clsCom.WifiTx.Reader.TryRead(out _)) { }
        clsCom.ipBroadcast = IPAddress.Parse("192.168.4.255");
        clsCom.dicWiFiRx.Clear();
        clsCom.dicWiFiRx[IPAddress.Parse("192.168.4.7")] = new clsCom.clsIPdata() { serial = 1042, IP = IPAddress.Parse("192.168.4.7") };
        f.F<Button>("btnTest_TxIP").PerformClick();
        f.F<Button>("btnTest_Broadcast").PerformClick();
        // The shared dictionary is cleared again right after the clicks.
        clsCom.dicWiFiRx.Clear();
        Assert.True(clsCom.WifiTx.Reader.TryRead(out Packet? tx));
        Assert.True(clsCom.WifiTx.Reader.TryRead(out Packet? bc));
        // TxIP queues "idn" to the sensor's address, and Broadcast queues "*PC->test" to
        // ipBroadcast.
        Assert.Equal(("idn", "192.168.4.7"), (tx!.Str, tx.IP.ToString()));
        Assert.Equal(("*PC->test", "192.168.4.255"), (bc!.Str, bc.IP.ToString()));
        await Task.CompletedTask;
    });
}
