/*
 * Finds the Wi-Fi network the PC is on and the serial, FTDI USB and VISA USB devices it can reach,
 * and fills registered combo boxes with them. wifiAddr reads the connected SSID, scans the visible
 * BSS entries, then matches the adapter by GUID to get its IPv4 address and mask and derive a
 * broadcast address. The three FindComs_ methods share the static g_coms list, and each replaces
 * only the entries of its own eComTypes kind. FindComsAsync clears g_coms, runs the scans on a
 * worker task, then reloads every combo box registered through AddCmbBox. cmbRead, cmbLoadBPSlist
 * and cmbGetBPS read and fill those boxes.
 */
using FTD2XX_NET;
using ManagedNativeWifi;
using NationalInstruments.VisaNS;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;


namespace SelleLin
{
    /// <summary> clsComms: Send/Recv
    /// </summary>
    public static class ComUtil
    {
        #region ########-WifiAddr-##########
        /// <summary>
        /// Result of wifiAddr; until a match is found the addresses stay IPAddress.None and the
        /// strings stay empty.
        /// </summary>
        public class wifiAddrRtn
        {
            public Guid? netGuid { get; set; } = null;
            public string strSSID { get; set; } = "";
            public string strBSSID { get; set; } = "";
            public IPAddress ipAddr { get; set; } = IPAddress.None;
            public IPAddress ipMask { get; set; } = IPAddress.None;
            public IPAddress ipBC { get; set; } = IPAddress.None;
            /// <summary>
            /// Each visible BSS entry as (SSID, BSSID, signal), limited to channels 1 to 14 when
            /// wifiAddr is called with lowFreqOnly.
            /// </summary>
            public List<(string ssid, string bssid, int signal)> lstSSID { get; set; } = new List<(string ssid, string bssid, int signal)>();
        }
        #endregion
        /// <summary>
        /// Works in three passes: connected SSIDs, visible BSS entries, then local adapters; the
        /// adapter pass can only match once the BSS pass has found the connected SSID and set
        /// netGuid.
        /// </summary>
        public static wifiAddrRtn wifiAddr(bool lowFreqOnly = false)
        {
            #region ########-code-########
            wifiAddrRtn rtn = new wifiAddrRtn();
            wifiAddrRtn Exit()
            {
                Byte[] addr = rtn.ipAddr.GetAddressBytes();
                Byte[] mask = rtn.ipMask.GetAddressBytes();
                Byte[] bc = new Byte[4];
                // The ~ operator yields an int, so the cast keeps only the low eight bits; bc has
                // four bytes, so the address must be IPv4.
                for (int n = 0; n < addr.Length; n++) bc[n] = (Byte)(addr[n] | ~mask[n]);
                rtn.ipBC = new IPAddress(bc);
                return rtn;
            }
            List<NetworkInterface> aLst;
            //this gets the connected SSID
            foreach (NetworkIdentifier net in NativeWifi.EnumerateConnectedNetworkSsids())
            {
                // A name starting with wDMS replaces any earlier choice, so the last such SSID
                // wins; otherwise the first connected SSID is kept.
                if (net.ToString().StartsWith("wDMS")) rtn.strSSID = net.ToString();
                if (rtn.strSSID == "") rtn.strSSID = net.ToString();
            }
            IEnumerable<BssNetworkPack> bssNetworks = NativeWifi.EnumerateBssNetworks();
            rtn.lstSSID.Clear();
            foreach (BssNetworkPack network in bssNetworks)
            {
                if (lowFreqOnly)
                {
                    // Channels 1 to 14 are the 2.4 GHz band.
                    if ((network.Channel > 0) && (network.Channel < 15))
                    {
                        rtn.lstSSID.Add((network.Ssid.ToString(), network.Bssid.ToString(),network.SignalStrength));
                    }
                }
                else
                {
                    rtn.lstSSID.Add((network.Ssid.ToString(), network.Bssid.ToString(), network.SignalStrength));
                }
                // This check runs for every entry, including ones left out of lstSSID. The BSSID
                // and interface GUID therefore come from the last entry carrying the connected
                // SSID.
                if(network.Ssid.ToString() == rtn.strSSID)
                {
                    rtn.strBSSID = network.Bssid.ToString();
                    rtn.netGuid = network.Interface.Id;
                }
            }

            NetworkInterface[]? addrs = NetworkInterface.GetAllNetworkInterfaces();
            aLst = new List<NetworkInterface>();
            //this matches the connected SSID to the wireless SSID info
            foreach (NetworkInterface wifi in addrs)
            {
                if (wifi.NetworkInterfaceType == NetworkInterfaceType.Wireless80211 && wifi.OperationalStatus == OperationalStatus.Up)
                {
                    // NetworkInterface.Id is the adapter GUID in braces, so the braces are
                    // stripped and both sides upper-cased to compare with Guid.ToString(). When
                    // netGuid is null, gId is empty and no adapter matches.
                    string wId = wifi.Id.ToUpper().Trim('{', '}');
                    string gId = rtn.netGuid.ToString().ToUpper();
                    if(wId==gId)
                    {
                        aLst.Add(wifi);
                        // If the adapter has several IPv4 addresses, the last one listed is kept.
                        foreach (UnicastIPAddressInformation addr in wifi.GetIPProperties().UnicastAddresses)
                            if (addr.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                rtn.ipAddr = addr.Address;
                                rtn.ipMask = addr.IPv4Mask;
                            }
                    }
                }
            }
            return Exit();
            #endregion
        }
        #region ########-SigStrengthUpdate-########
        /// <summary>
        ///  updates the avaiable SSID signal strenght and returns strenght
        /// </summary>
        /// <param name="strSSID">network SSID</param>
        /// <returns>strenght 0-100%</returns>
        public static int SigStrengthUpdate(string strSSID)
        {
            NativeWifi.EnumerateConnectedNetworkSsids();
            IEnumerable<BssNetworkPack> bssNetworks = NativeWifi.EnumerateBssNetworks();
            //from the list of SSID's grab the selected one (if any)
            int ss = 0;
            // Returns the signal of the last visible entry whose SSID equals strSSID, or 0 when
            // none is visible.
            foreach (BssNetworkPack network in bssNetworks)
            {
                if (network.Ssid.ToString() == strSSID)
                {
                    ss = network.SignalStrength;
                }
            }

            return ss;
        }
        #endregion
        public enum eComTypes { RS232, FTDI, VISA, WIFI }
        #region ########-coms-########
        /// <summary>
        /// Shared by all FindComs_ methods and read by FindComsAsync. Each FindComs_ call rebuilds
        /// it with FindAll, so afterwards it is a new list object.
        /// </summary>
        public static List<clsComConnect> g_coms { get; set; } = new List<clsComConnect>();
        #endregion
        #region ##########-AddCmbBox-#########
        public static List<ComboBox> g_cmbBox { get; set; } = new List<ComboBox>();
        /// <summary>
        /// Registers a box for FindComsAsync to refill. The same box is never added twice, since
        /// the match is by reference. Returns false only for null.
        /// </summary>
        public static bool AddCmbBox(ComboBox cmb)
        {
            if (cmb == null) return false;
            if (g_cmbBox.Exists((val) => { return val == cmb; }) == false)
            {
                g_cmbBox.Add(cmb);
            }
            return true;
        }
        #endregion
        #region ########-FindComs-########
        public static void FindComs_RS()
        {
            // Drops only the previous RS232 entries, so FTDI and VISA entries already found stay
            // in the list.
            g_coms = g_coms.FindAll((c) => { return c.comType != eComTypes.RS232; });
            //Default ComPort list.
            foreach (string cmp in SerialPort.GetPortNames())
            {
                clsComConnect c = new clsComConnect();
                c.Name = "COM: " + cmp;
                c.ShortName = cmp;
                c.ConnectString = cmp;
                c.comType = eComTypes.RS232;
                g_coms.Add(c);
            }
        }
        public static void FindComs_FTDI()
        {
            g_coms=g_coms.FindAll((c) => { return c.comType != eComTypes.FTDI; });
            FTDI ftdi = new FTDI();
            uint devCount = 0;
            // The device count sizes the array that GetDeviceList fills.
            ftdi.GetNumberOfDevices(ref devCount);
            FTDI.FT_DEVICE_INFO_NODE[] devices = new FTDI.FT_DEVICE_INFO_NODE[devCount];
            ftdi.GetDeviceList(devices);
            //make sure it is a DMS unit.
            foreach (FTDI.FT_DEVICE_INFO_NODE dev in devices)
            {
                // A device is listed only when its description, after leading spaces are removed,
                // starts with one of these prefixes. The description also serves as the name and
                // connect string.
                if (dev.Description.TrimStart().StartsWith("muDMS")
                    || dev.Description.TrimStart().StartsWith("mu2DMS")
                    || dev.Description.TrimStart().StartsWith("bDMS")
                    || dev.Description.TrimStart().StartsWith("microDMS")
                    || dev.Description.TrimStart().StartsWith("wDMS")
                    || dev.Description.TrimStart().StartsWith("Welralor")
                    || dev.Description.TrimStart().StartsWith("UCM")
                    || dev.Description.TrimStart().StartsWith("wDMS")
                    )
                {
                    clsComConnect c = new clsComConnect();
                    c.Name = "USB: " + dev.Description;
                    c.ShortName = dev.Description;
                    c.ConnectString = dev.Description;
                    c.comType = eComTypes.FTDI;
                    g_coms.Add(c);
                }
            }
        }
        public static void FindComs_VISA()
        {
            g_coms = g_coms.FindAll((c) => { return c.comType != eComTypes.VISA; });
            try
            {
                // Any exception here ends the VISA scan quietly, keeping whatever VISA entries
                // were already added.
                foreach (string visa in ResourceManager.GetLocalManager().FindResources("USB?*"))
                {
                    clsComConnect v = new clsComConnect();
                    v.Name = "VISA: " + visa;
                    v.ShortName = visa;
                    v.ConnectString = visa;
                    v.comType = eComTypes.VISA;
                    g_coms.Add(v);
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region ########-cmbRead-########
        /// <summary>
        /// Returns the selected clsComConnect form the cmb
        /// or null if non are selected
        /// </summary>
        public static clsComConnect? cmbRead(ComboBox cmb)
        {
            // The cast assumes the box was filled by FindComsAsync, whose items are clsComConnect
            // objects.
            if (cmb.SelectedIndex < 0)
            {
                MessageBox.Show("select com port");
                return null;
            }
            return (clsComConnect)cmb.SelectedItem;
        }
        #endregion
        #region ########-BPSlist-##########
        /// <summary>
        /// Fills the cmb box with BPS list and selects the BPSlistDefault[0]
        /// </summary>
        /// <param name="cmb"></param>
        public static int[] BPSlistDefault = new int[] { 9600, 19200, 38400, 57600, 62500, 115200, 125000, 200000, 250000, 1000000 };
        /// <summary>
        /// The current rate is read before the items are cleared so it can be selected again. If
        /// that rate is not in the new list, IndexOf gives -1 and the box ends with no selection.
        /// An empty box reads as 19200, which is index 1 of the default list.
        /// </summary>
        public static void cmbLoadBPSlist(ComboBox cmb, int[]? bpsList = null)
        {
            int bps = cmbGetBPS(cmb);
            cmb.Items.Clear();
            if (bpsList == null)
            {
                foreach (int i in BPSlistDefault) cmb.Items.Add(i);
                cmb.SelectedIndex = Array.IndexOf(BPSlistDefault, bps);
                return;
            }
            foreach (int i in bpsList) cmb.Items.Add(i);
            cmb.SelectedIndex = Array.IndexOf(bpsList, bps);
        }
        /// <summary>
        /// Falls back to 19200 when nothing is selected; otherwise the item must be a boxed int, or
        /// the unboxing cast throws.
        /// </summary>
        public static int cmbGetBPS(ComboBox cmb)
        {
            if ((cmb.SelectedIndex < 0) || (cmb.SelectedItem == null))
                return 19200;
            return (int)cmb.SelectedItem;
        }
        #endregion
        #region ########-FindComsAsync-########
        /// <summary>
        /// Stops scans from overlapping: a call made while one runs returns at once, without
        /// waiting for it.
        /// </summary>
        static bool inProg_FindComsAsync { get; set; } = false;
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string dllToLoad);
        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);
        public static bool FTDIflag = false;
        public static async Task FindComsAsync(bool CanLeaveUnselected = false)
        {
            if (inProg_FindComsAsync) return;
            inProg_FindComsAsync = true;
            // Loading FTD2XX.DLL only tests that the FTDI library can be found; FindComs_FTDI runs
            // only when it can.
            IntPtr handle = LoadLibrary("FTD2XX.DLL");
            if (handle == IntPtr.Zero) FTDIflag = false;
            else FTDIflag = true;
            FreeLibrary(handle);
            // Each box is switched to DropDown because a DropDownList box cannot show free text
            // such as the scanning message. Its colour is saved so it can be restored afterwards.
            Color[] cmbBcolor = new Color[g_cmbBox.Count];
            for (int n = 0; n < g_cmbBox.Count; n++)
            {
                g_cmbBox[n].Items.Clear();
                g_cmbBox[n].DropDownStyle = ComboBoxStyle.DropDown;
                g_cmbBox[n].Text = "Scanning...";
                cmbBcolor[n] = g_cmbBox[n].BackColor;
                g_cmbBox[n].BackColor = Color.Yellow;
            }
            g_coms.Clear();
            // The scans run on a thread-pool task and change only g_coms, not controls. The code
            // after await resumes on the caller's context, where the boxes are updated.
            await Task.Run(() => {
                FindComs_RS();
                if (FTDIflag == true)
                {
                    FindComs_FTDI();
                }
                FindComs_VISA();
            });
            for (int n = 0; n < g_cmbBox.Count; n++)
            {
                // A box registered during the scan was never coloured, so it has no saved colour.
                if (n < cmbBcolor.Length) { g_cmbBox[n].BackColor = cmbBcolor[n]; }
                g_cmbBox[n].Text = "";
                //cmb shoud never allow direct edit.
                g_cmbBox[n].DropDownStyle = ComboBoxStyle.DropDownList;
                // Every box receives the same clsComConnect objects from g_coms.
                g_cmbBox[n].Items.AddRange(g_coms.ToArray());
                //select first one if there is none selected.
                if (CanLeaveUnselected == false)
                {
                    if (g_cmbBox[n].Items.Count > 0) g_cmbBox[n].SelectedIndex = 0;
                }
            }
            inProg_FindComsAsync = false;
        }
        #endregion
    }
}
