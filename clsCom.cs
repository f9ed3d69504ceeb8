/*
 * Wraps one serial-style link, chosen by Connect.comType: RS232 through SerialPort, FTDI through
 * the FTD2XX driver, VISA through a message-based session, or WIFI. Open closes any earlier link
 * and sets up the chosen transport. When Connect.RxDirect is false, Open starts RdLoopAsync, which
 * splits incoming bytes at CR or LF into lines on qRX for ReadLn to dequeue; when it is true,
 * ReadLn, SendExpect, Read and ReadBA poll the port themselves. A static UDP loop shared by all
 * instances tracks WiFi devices by sender address, routes their packets to per-device channels and
 * sends whatever is queued on WifiTx. Many failure paths show a message box and return an empty or
 * failure value.
 */
using FTD2XX_NET;
using NationalInstruments.VisaNS;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Channels;
using static SelleLin.ComUtil;

namespace SelleLin
{
    public class clsCom
    {
        /// <summary>
        /// Static, so every instance sees the same devices. Keyed by sender IP, filled only by
        /// UdpQ_TxRx_loop once a sender reports a nonzero serial, and cleared when that loop starts
        /// and ends.
        /// </summary>
        static public ConcurrentDictionary<IPAddress, clsIPdata> dicWiFiRx { get; set; } = new ConcurrentDictionary<IPAddress, clsIPdata>();

        /// <summary>
        /// Open is the only state in which Write, ReadLn, SendExpect, RTS and DTR act, and the
        /// state RdLoopAsync checks on each pass to keep running.
        /// </summary>
        public enum E_OpenState { Closed, Opening, Open, Closing };
        /// <summary>
        /// Lines produced by rxLoadq. Capacity is 2000 with DropOldest, so when nobody reads, the
        /// oldest lines are discarded rather than the writer blocking.
        /// </summary>
        public Channel<string> qRX = Channel.CreateBounded<string>(new BoundedChannelOptions(2000) { FullMode = BoundedChannelFullMode.DropOldest, SingleReader = true, SingleWriter = true });
        /// <summary>
        /// Outgoing UDP packets for all instances, drained on every pass of UdpQ_TxRx_loop; the
        /// loop itself also queues getConfig requests and keep-alives here. Capacity 1000 with
        /// DropOldest.
        /// </summary>
        static public Channel<Packet> WifiTx { get; set; } = Channel.CreateBounded<Packet>(new BoundedChannelOptions(1000) { FullMode = BoundedChannelFullMode.DropOldest, SingleReader = true, SingleWriter = true });

        /// <summary>
        /// Destination port used for any queued packet whose Port is not positive; RxPort is the
        /// local port the UDP socket binds.
        /// </summary>
        public const int TxPort = 60123;
        public const int RxPort = 60124;

        /// <summary>
        /// UdpQ_TxRx_loop starts only from off, moves through start to run, and keeps looping while
        /// the value is run; any other value set here ends the loop at its next pass.
        /// </summary>
        static public Util.E_loopState WifiLoopState { get; set; } = Util.E_loopState.off;
        static public IPAddress ipLocal { get; set; } = new IPAddress(0);
        static public IPAddress ipMask { get; set; } = new IPAddress(0);
        static public IPAddress ipBroadcast { get; set; } = new IPAddress(0);
        static public string SSID { get; set; } = "";
        static public string BSSID { get; set; } = "";

        /// <summary>
        /// One driver object per instance, reused across opens; Open closes it first if it is still
        /// open.
        /// </summary>
        private FTDI ftdi { get; set; } = new FTDI();

        public clsComConnect Connect = new clsComConnect();
        /// <summary>
        /// Read and write timeout in milliseconds applied to SerialPort at Open; the FTDI path uses
        /// a fixed 2000 instead.
        /// </summary>
        public int cTimeOut { get; set; } = 2000;
        /// <summary>
        /// Holds the unfinished line between rxLoadq calls, so a line split across two reads is
        /// joined before it is queued.
        /// </summary>
        private StringBuilder sb { get; set; } = new StringBuilder();

        /// <summary>
        /// Builds Connect from comcon and then sets RxDirect from the argument, overriding whatever
        /// comcon held. Nothing is opened until Open is called.
        /// </summary>
        public clsCom(clsComConnect comcon, bool rxdirect = false) { Connect = new clsComConnect(comcon); Connect.RxDirect = rxdirect; }
        /// <summary>
        /// Builds Connect from the combo box selection; the port stays closed until Open.
        /// </summary>
        public clsCom(System.Windows.Forms.ComboBox cmb, bool rxdirect = false) { Connect = new clsComConnect(cmb, rxdirect); }
        public clsCom() { }

        /// <summary>
        /// Runs the shared WiFi UDP loop until WifiLoopState leaves run. It returns false at once
        /// if a loop is already active, false if no SSID or IP is found or a socket call fails, and
        /// true after a normal stop. uiUpdate is called on every change to the device list.
        /// </summary>
        static public async Task<bool> UdpQ_TxRx_loop(Action uiUpdate)
        {
            // Only one loop may exist at a time: any state other than off means a loop is already
            // starting or running.
            if (WifiLoopState != Util.E_loopState.off) { return false; }
            WifiLoopState = Util.E_loopState.start;
            // Clears entries left from an earlier run so every device must be discovered again.
            dicWiFiRx.Clear();

            var addr = ComUtil.wifiAddr();

            UdpClient udp = null; //receive
            // The socket does not exist yet here, so LoopEnd has nothing to close.
            if (addr.strSSID == "" || addr.ipAddr == IPAddress.None) { return await LoopEnd("network SSID and IP not found"); }

            ipLocal = addr.ipAddr;
            ipMask = addr.ipMask;
            ipBroadcast = addr.ipBC;
            SSID = addr.strSSID;
            BSSID = addr.strBSSID;
            uiUpdate();
            // Binds RxPort for receiving; EnableBroadcast allows sends to a broadcast address. A
            // SocketException here, such as the port already in use, ends the loop with false.
            try { udp = new UdpClient(RxPort) { EnableBroadcast = true }; }
            catch (SocketException ex) { return await LoopEnd(ex.Message); }
            uiUpdate();
            // Times the once-per-second keep-alive scan below.
            Stopwatch swPing = Stopwatch.StartNew();
            WifiLoopState = Util.E_loopState.run;
            while (WifiLoopState == Util.E_loopState.run)
            {
                // Each pass polls: receive everything waiting, send everything queued, then run
                // the keep-alive check, with a 10 ms pause between passes.
                await Task.Delay(10);
                // ReceiveAsync is awaited only while data is already waiting, so the pass does not
                // block on an idle socket.
                while (udp.Available > 0)
                {
                    UdpReceiveResult result;
                    try { result = await udp.ReceiveAsync(); }
                    catch (SocketException ex) { return await LoopEnd(ex.Message); }
                    // The payload is decoded as ASCII and trimmed, so trailing CR, LF and spaces
                    // never reach the device channel.
                    Packet rxPacket = new Packet("") { IP = result.RemoteEndPoint.Address, Port = result.RemoteEndPoint.Port, Str = Encoding.ASCII.GetString(result.Buffer).Trim() };

                    // An unknown sender becomes an entry only after it reports a serial; until
                    // then its packets are not routed.
                    if (!dicWiFiRx.ContainsKey(result.RemoteEndPoint.Address))
                    {
                        int serial = 0;
                        // serial stays 0 unless the text starts with "getConfig " and keyToValInt
                        // returns a nonzero value for the serial field.
                        if (rxPacket.Str.StartsWith("getConfig "))
                        {
                            var fields = Util.lineSplit(rxPacket.Str);
                            serial = Util.keyToValInt("serial", fields);
                        }
                        if (serial == 0)
                        {
                            // Asks the sender for its config and drops this packet; the send step
                            // fills in TxPort when the packet's port is not positive. The sender
                            // is asked again on each packet until it answers with a serial.
                            WifiTx.Writer.TryWrite(new Packet("getConfig", result.RemoteEndPoint.Address));
                            Debug.WriteLine("getConfig request: " + rxPacket.IP);
                            continue;
                        }

                        // lastWiFiRx starts at the creation time, so a new device is not pinged
                        // for about 7 seconds.
                        clsIPdata entry = new clsIPdata
                        {
                            serial = serial,
                            IP = rxPacket.IP
                        };
                        dicWiFiRx.TryAdd(result.RemoteEndPoint.Address, entry);
                        uiUpdate();
                        Debug.WriteLine("New client: " + rxPacket.IP);
                    }
                    // Every packet from a known sender, including the getConfig reply that just
                    // created its entry, is queued on that device's channel, and the receive time
                    // resets its keep-alive timer.
                    dicWiFiRx[result.RemoteEndPoint.Address].WiFiRxCh.Writer.TryWrite(rxPacket);
                    dicWiFiRx[result.RemoteEndPoint.Address].lastWiFiRx = DateTime.Now;
                }
                // Empties the whole transmit queue on each pass, so packets queued by the loop
                // itself go out on the same or next pass.
                while (WifiTx.Reader.Count > 0)
                {
                    if (WifiTx.Reader.TryRead(out var txPacket))
                    {
                        if (txPacket.Port <= 0) { txPacket.Port = TxPort; }

                        IPEndPoint destination = new IPEndPoint(txPacket?.IP, txPacket.Port);
                        byte[] bytes = Encoding.ASCII.GetBytes(txPacket.Str);
                        try { await udp.SendAsync(bytes, bytes.Length, destination); }
                        catch (SocketException ex) { return await LoopEnd(ex.Message); }
                    }
                    else
                    {
                        MessageBox.Show("WifiTx dequeue failed" + txPacket?.IP);
                    }
                }
                // Every second, any device silent for more than 7 s gets a "ka" packet. For
                // example, a device last heard at 0 s is first pinged at the check after 7 s, then
                // again every second until any packet from it updates lastWiFiRx.
                if (swPing.ElapsedMilliseconds > 1000)
                {
                    swPing.Restart();
                    foreach (var item in dicWiFiRx)
                    {
                        if ((DateTime.Now - item.Value.lastWiFiRx).TotalSeconds > 7)
                        {
                            WifiTx.Writer.TryWrite(new Packet("ka", item.Value.IP));
                            double t = (DateTime.Now - item.Value.lastWiFiRx).TotalSeconds;
                            Debug.WriteLine("keep-alive sent: " + item.Value.IP + " " + t);

                        }
                    }
                }
            }
            // A normal stop returns true. LoopEnd clears the device list, closes the socket and sets
            // the state back to off on both the success and the failure path.
            return await LoopEnd("", true);

            async Task<bool> LoopEnd(string msg = "", bool rtn = false)
            {
                // A non-empty message is shown before cleanup; uiUpdate runs after the list is
                // cleared so the display shows no devices.
                if (msg != "") { System.Windows.Forms.MessageBox.Show(msg); }
                dicWiFiRx.Clear();
                uiUpdate();
                if (udp != null) { udp.Close(); udp.Dispose(); }
                WifiLoopState = Util.E_loopState.off;
                return rtn;
            }
        }
        /// <summary>
        /// Failure helpers like this one show a message only when one is given and return the empty
        /// value of the caller's return type, so a caller can fail in one return statement.
        /// </summary>
        internal static string ReadFail(string str = "")
        {
            if (str != "") { System.Windows.Forms.MessageBox.Show(str); }
            return "";
        }
        internal static byte[] ReadBytesFail(string str = "")
        {
            if (str != "") { System.Windows.Forms.MessageBox.Show(str); }
            return [];
        }
        /// <summary>
        /// Clearing RxLoop is what Close waits for before it reports that the read loop has ended.
        /// </summary>
        private int EndRdLoop(string msg = "")
        {
            if (msg != "") { System.Windows.Forms.MessageBox.Show(msg); }
            RxLoop = false;
            return 0;
        }
        /// <summary>
        /// Tests the whole collected text after each byte, so the expected text may arrive across
        /// any number of bytes and the match ends at the byte that completes it. Each byte becomes
        /// one char.
        /// </summary>
        private static bool AppendExpect(byte b, ref ExpectState state)
        {
            state.sb.Append((char)b);
            return state.sb.ToString().Contains(state.expect);
        }
        /// <summary>
        /// Returns (false, "") so callers can tell failure from a match.
        /// </summary>
        internal static (bool, string) ExpectFail(string msg = "")
        {
            if (msg != "") { System.Windows.Forms.MessageBox.Show(msg); }
            return (false, "");
        }
        /// <summary>
        /// Returns true on LF or CR without storing it. A line end with nothing before it, such as
        /// the LF of a CR LF pair, is skipped, as rxLoadq skips empty lines.
        /// </summary>
        private static bool AppendLine(byte b, ref LineState state)
        {
            if (b == 10 || b == 13) { return state.sb.Length > 0; }
            state.sb.Append((char)b);
            return false;
        }
        /// <summary>
        /// Returns "" and shows a message only when one is given; ReadLn calls it with no message
        /// on timeout.
        /// </summary>
        internal static string ReadLnFail(string msg = "")
        {
            if (msg != "") { System.Windows.Forms.MessageBox.Show(msg); }
            return "";
        }
        /// <summary>
        /// Per-device record created by UdpQ_TxRx_loop when a sender first reports a nonzero
        /// serial.
        /// </summary>
        public class clsIPdata
        {
            public int serial { get; set; }
            /// <summary>
            /// Receives every packet from this device; capacity 1000 with DropOldest, so unread
            /// packets beyond that are lost oldest first.
            /// </summary>
            public Channel<Packet> WiFiRxCh { get; set; } = Channel.CreateBounded<Packet>(new BoundedChannelOptions(1000) { FullMode = BoundedChannelFullMode.DropOldest, SingleReader = true, SingleWriter = true });
            /// <summary>
            /// Updated on every packet from the device and compared by the loop against the 7 s
            /// keep-alive limit.
            /// </summary>
            public DateTime lastWiFiRx { get; set; } = DateTime.Now;
            public bool Online { get; set; } = true;
            public IPAddress IP { get; set; } = System.Net.IPAddress.Parse("0.0.0.0");
            public override string ToString()
            {
                return serial.ToString() + " " + IP.ToString();
            }
        }
        /// <summary>
        /// Linear search returning the first device with this serial, or null. Entries are only
        /// added with a nonzero serial, so a serial of 0 always gives null.
        /// </summary>
        static public clsIPdata SerialToIPdata(int serial)
        {
            foreach (clsIPdata entry in dicWiFiRx.Values)
            {
                if (serial == entry.serial) { return entry; }
            }
            return null;
        }
        /// <summary>
        /// Matches by each device's configured serial rather than by the discovered list, and
        /// returns whatever IPdata that device's connection holds; null when no device matches.
        /// </summary>
        static public clsIPdata SerialToIPdata(clsDMS[] dA, int serial)
        {
            foreach (clsDMS dms in dA)
            {
                if (dms.C.serial.Val == serial) { return dms.Com.Connect.IPdata; }
            }
            return null;
        }
        /// <summary>
        /// Same search as above but returns the device itself, or null.
        /// </summary>
        static public clsDMS SerialToDMS(clsDMS[] dA, int serial)
        {
            foreach (clsDMS dms in dA)
            {
                if (dms.C.serial.Val == serial) { return dms; }
            }
            return null;
        }


        /// <summary>
        /// On failure closes the link first so a half-opened port is released, then shows the
        /// message; with rtn true nothing is closed.
        /// </summary>
        private async Task<bool> OpenResult(string msg, bool rtn=false)
        {
            if (rtn==false) { await Close(); }
            if (msg != "") { System.Windows.Forms.MessageBox.Show(msg); }
            return rtn;
        }

        /// <summary>
        /// Passed by ref to AppendExpect so each byte updates the same state across the read loop.
        /// </summary>
        private struct ExpectState
        {
            public StringBuilder sb;
            public string expect;
        }
     
        private struct LineState
        {
            public StringBuilder sb;
        }

        /// <summary>
        /// Holds the RdLoopAsync task that Open starts when RxDirect is false.
        /// </summary>
        public Task? TqueRxTxLoop { get; set; }
        /// <summary>
        /// True while RdLoopAsync runs; Close polls it to know the loop has stopped.
        /// </summary>
        public bool RxLoop { get; set; }

        public MessageBasedSession? mbSession { get; set; }
        public SerialPort? com { get; set; }



        /// <summary>
        /// Status of the most recent FTDI call, overwritten by each one.
        /// </summary>
        private FTDI.FT_STATUS ftstatus { get; set; }
        public E_OpenState openState { get; set; }

        public override string ToString() { return Connect.Name; }
        /// <summary>
        /// Empties qRX without waiting.
        /// </summary>
        public void RXclear() { while (qRX.Reader.TryRead(out string? _)) { } }

        /// <summary>
        /// Both CR and LF end a line and empty lines are skipped, so CR LF gives one line. For
        /// "OK\r\n", "OK" is queued at CR and the LF finds an empty builder and queues nothing.
        /// Text after the last line end stays in sb for the next call.
        /// </summary>
        private void rxLoadq(ref byte[] bA, int count)
        {
            for (int i = 0; i < count; i++)
            {
                if (bA[i] == 0x0a || bA[i] == 0x0d)
                {
                    if (sb.Length > 0)
                    {
                        qRX.Writer.TryWrite(sb.ToString());
                    }
                    sb.Clear();
                }
                else
                {
                    sb.Append((char)bA[i]);
                }
            }
        }

        /// <summary>
        /// Returns -1 for VISA and WIFI and when the call throws, for example when com is null on
        /// RS232. The FTDI status is stored but not checked.
        /// </summary>
        public int BytesToRead()
        {
            try
            {
                switch (Connect.comType)
                {
                    case eComTypes.RS232: return com.BytesToRead;
                    case eComTypes.FTDI:
                        uint bytesAvail = 0;
                        ftstatus = ftdi.GetRxBytesAvailable(ref bytesAvail);
                        return (int)bytesAvail;
                }
            }
            catch
            {
            }
            return -1;

        }
        /// <summary>
        /// Discards whatever is waiting by reading it; returns false when nothing is pending or the
        /// count is -1.
        /// </summary>
        public async Task<bool> ClearRxDirect()
        {
            int btr = BytesToRead();
            if (btr <= 0) { return false; }
            await Read(btr);
            return true;
        }


        /// <summary>
        /// A bToRd of 0 means read whatever is waiting now. The method waits until bToRd bytes are
        /// available or timeOut passes, then reads and decodes only the bytes actually returned, so
        /// a timeout can give shorter text.
        /// </summary>
        public async Task<string> Read(int bToRd, int timeOut = 1500)
        {
            Stopwatch sw = Stopwatch.StartNew();
            int bytesRead = 0;
            uint bytesReadU = 0;
            byte[] bA;
            switch (Connect.comType)
            {
                case eComTypes.RS232:
                    if (bToRd == 0) { bToRd = BytesToRead(); }
                    bA = new byte[bToRd];
                    while (BytesToRead() < bToRd && sw.ElapsedMilliseconds < timeOut) { await Task.Delay(1); }
                    bytesRead = com.Read(bA, 0, bToRd);
                    return Encoding.ASCII.GetString(bA, 0, bytesRead);
                case eComTypes.FTDI:
                    if (bToRd == 0) { bToRd = BytesToRead(); }
                    bA = new byte[bToRd];
                    while (BytesToRead() < bToRd && sw.ElapsedMilliseconds < timeOut) { await Task.Delay(1); }
                    ftstatus = ftdi.Read(bA, (uint)BytesToRead(), ref bytesReadU);
                    return Encoding.ASCII.GetString(bA, 0, (int)bytesReadU);
                case eComTypes.VISA:
                    return ReadFail("VISA read not supported (readLn only)");
                case eComTypes.WIFI:
                    return ReadFail("WIFI read not supported (readLn only)");
                default: return ReadFail("Read failed: invalid com type");
            }
        }
        /// <summary>
        /// On timeout bToRd shrinks to the count actually waiting, so the returned array holds only
        /// available bytes: asking for 10 when 6 arrive within 1500 ms gives a 6-byte array.
        /// </summary>
        public async Task<byte[]> ReadBA(int bToRd, int timeout_ms = 1500)
        {
            Stopwatch sw = Stopwatch.StartNew();
            uint bytesReadU = 0;
            switch (Connect.comType)
            {
                case eComTypes.RS232:
                case eComTypes.FTDI:
                    if (bToRd == 0) { bToRd = BytesToRead(); }
                    while (BytesToRead() < bToRd)
                    {
                        if (sw.ElapsedMilliseconds > timeout_ms) { bToRd = BytesToRead(); break; }
                        await Task.Delay(1);
                    }
                    byte[] bA = new byte[bToRd];
                    if (Connect.comType == eComTypes.RS232)
                    {
                        com.Read(bA, 0, bToRd);
                    }
                    else
                    {
                        ftstatus = ftdi.Read(bA, (uint)bToRd, ref bytesReadU);
                    }
                    return bA;
                case eComTypes.VISA: return ReadBytesFail("VISA read not supported (readLn only)");
                case eComTypes.WIFI: return ReadBytesFail("WIFI read not supported (readLn only)");
                default: return ReadBytesFail("Read failed: invalid com type");
            }
        }


        /// <summary>
        /// Runs on the thread pool via Task.Run. It polls with a 1 ms pause when idle, reads at
        /// most 9999 bytes per pass into one reused buffer and hands them to rxLoadq. It ends once
        /// openState leaves Open; other com types, WIFI included, have no case and end at once,
        /// clearing RxLoop.
        /// </summary>
        private async Task<int> RdLoopAsync()
        {
            RxLoop = true;
            uint bytesRead = 0;
            uint bytesAvail = 0;

            byte[] bA = new byte[9999];

            switch (Connect.comType)
            {
                case eComTypes.RS232:
                    if (com == null) { return EndRdLoop("com is null"); }
                    while (openState == E_OpenState.Open)
                    {
                        bytesAvail = (uint)com.BytesToRead;
                        if (bytesAvail > 0)
                        {
                            if (bytesAvail > 9999) { bytesAvail = 9999; }
                            int i = await com.BaseStream.ReadAsync(bA, 0, (int)bytesAvail);
                            bytesRead = (uint)i;
                            rxLoadq(ref bA, (int)bytesRead);
                        }
                        else
                        {
                            await Task.Delay(1);
                        }
                    }
                    break;
                case eComTypes.FTDI:
                    while (openState == E_OpenState.Open)
                    {
                        ftstatus = ftdi.GetRxBytesAvailable(ref bytesAvail);
                        if (ftstatus == FTDI.FT_STATUS.FT_OK && bytesAvail > 0)
                        {
                            if (bytesAvail > 9999) { bytesAvail = 9999; }
                            ftstatus = ftdi.Read(bA, bytesAvail, ref bytesRead);
                            rxLoadq(ref bA, (int)bytesRead);
                        }
                        else
                        {
                            await Task.Delay(1);
                        }
                    }

                    break;
            }
            return EndRdLoop();
        }

        /// <summary>
        /// Adds "\n" only when missing: "AT" is sent as "AT\n", while "AT\n" is sent unchanged.
        /// </summary>
        public int WriteLn(string str)
        {
            if (str.EndsWith("\n")) { return Write(str); }
            return Write(str + "\n");
        }
        /// <summary>
        /// Returns 0 on success and 1 on failure. WIFI returns 0 without sending anything here, and
        /// on RS232 a null com sends nothing but still returns 0. On FTDI a partial write counts as
        /// failure.
        /// </summary>
        public int Write(string data)
        {
            if (openState != E_OpenState.Open) { return 1; }
            uint bw;
            switch (Connect.comType)
            {
                case eComTypes.RS232:
                    try { com?.Write(data); }
                    catch (Exception) { return 1; }
                    break;
                case eComTypes.FTDI:
                    bw = 0;
                    ftstatus = ftdi.Write(data, data.Length, ref bw);
                    if (ftstatus != FTDI.FT_STATUS.FT_OK) { return 1; }
                    if (bw < data.Length) { return 1; }
                    break;
                case eComTypes.VISA:
                    try { mbSession.Write(data); }
                    catch (Exception) { return 1; }
                    break;
                case eComTypes.WIFI: break;
            }
            return 0;
        }
        /// <summary>
        /// A negative bytesToSend means the whole array. A count of 0 returns 0 before the open
        /// check, so it succeeds even on a closed port. VISA and WIFI have no case and return 0.
        /// </summary>
        public int Write(byte[] data, int offSet = 0, int bytesToSend = -1)
        {
            if (bytesToSend < 0) { bytesToSend = data.Length; }
            if (bytesToSend == 0) { return 0; }
            if (openState != E_OpenState.Open) { return 1; }
            uint bw;
            switch (Connect.comType)
            {
                case eComTypes.RS232:
                    try { com.Write(data, offSet, bytesToSend); }
                    catch (Exception b) { MessageBox.Show("Write exception:" + b.Message); return 1; }
                    break;
                case eComTypes.FTDI:
                    bw = 0;
                    if (offSet == 0)
                    {
                        ftstatus = ftdi.Write(data, bytesToSend, ref bw);
                    }
                    else
                    {
                        // The FTDI write takes no offset, so the tail from offSet is copied into a
                        // new array first.
                        ftstatus = ftdi.Write(data.Skip(offSet).ToArray(), bytesToSend, ref bw);
                    }
                    if (ftstatus != FTDI.FT_STATUS.FT_OK) { return 1; }
                    if (bw < bytesToSend) { return 1; }
                    break;
            }
            return 0;
        }
        /// <summary>
        /// Works only on an open port with RxDirect, since it reads the port itself. It returns
        /// (true, text up to and including the match) or, on timeout, (false, all text collected).
        /// An empty send only waits for the expected text.
        /// </summary>
        public async Task<(bool, string)> SendExpect(string send, string expect, int timeOut = 1500)
        {
            if (openState != E_OpenState.Open) { return ExpectFail("Expect called on closed port"); }
            if (!Connect.RxDirect) { return ExpectFail("SendExpect not supported for non-direct RX"); }
            uint bytesAvail = 0;
            uint bytesRead = 0;
            byte[] bA = new byte[1];
            ExpectState state = new ExpectState() { expect = expect, sb = new StringBuilder() };
            if (send != "")
            {
                // Discards stale input before writing so old data cannot produce a false match;
                // the write result is not checked.
                await ClearRxDirect();
                Write(send);
            }
            Stopwatch sw = Stopwatch.StartNew();
            switch (Connect.comType)
            {
                case eComTypes.RS232:
                    while (sw.ElapsedMilliseconds < timeOut)
                    {
                        bytesAvail = (uint)com.BytesToRead;
                        if (bytesAvail > 0)
                        {
                            int i = await com.BaseStream.ReadAsync(bA, 0, 1);
                            bytesRead = (uint)i;
                            if (AppendExpect(bA[0], ref state)) { return (true, state.sb.ToString()); }
                        }
                        else
                        {
                            await Task.Delay(1);
                        }
                    }
                    break;
                case eComTypes.FTDI:

                    while (sw.ElapsedMilliseconds < timeOut)
                    {
                        ftstatus = ftdi.GetRxBytesAvailable(ref bytesAvail);
                        if (ftstatus == FTDI.FT_STATUS.FT_OK && bytesAvail > 0)
                        {
                            ftstatus = ftdi.Read(bA, 1, ref bytesRead);
                            if (AppendExpect(bA[0], ref state)) { return (true, state.sb.ToString()); }
                        }
                        // This pause runs after every pass, including passes that read a byte.
                        await Task.Delay(1);
                    }
                    break;
                default: return ExpectFail("Expect not supported");
            }
            return (false, state.sb.ToString());
        }

        /// <summary>
        /// In non-direct mode the line comes from qRX, filled by RdLoopAsync, with a 2000 ms wait.
        /// Direct mode reads byte by byte through AppendLine and returns the line without its
        /// terminator; on timeout the partial text is dropped and "" is returned.
        /// </summary>
        public async Task<string> ReadLn(int timeOut = 1500)
        {
            if (openState != E_OpenState.Open) { return ""; }
            if (!Connect.RxDirect)
            {
                return await X_util.X_dqTimed(qRX, 2000);
            }
            uint bytesAvail = 0;
            uint bytesRead = 0;
            byte[] bA = new byte[1];
            var state = new LineState() { sb = new StringBuilder() };

            Stopwatch sw = Stopwatch.StartNew();
            switch (Connect.comType)
            {
                case eComTypes.RS232:
                    while (sw.ElapsedMilliseconds < timeOut)
                    {
                        bytesAvail = (uint)com.BytesToRead;
                        if (bytesAvail > 0)
                        {
                            int i = await com.BaseStream.ReadAsync(bA, 0, 1);
                            bytesRead = (uint)i;
                            if (AppendLine(bA[0], ref state)) { return state.sb.ToString(); }
                        }
                        else
                        {
                            await Task.Delay(1);
                        }
                    }
                    break;
                case eComTypes.FTDI:
                    while (sw.ElapsedMilliseconds < timeOut)
                    {
                        ftstatus = ftdi.GetRxBytesAvailable(ref bytesAvail);
                        if (ftstatus == FTDI.FT_STATUS.FT_OK && bytesAvail > 0)
                        {
                            ftstatus = ftdi.Read(bA, 1, ref bytesRead);
                            if (AppendLine(bA[0], ref state)) { return state.sb.ToString(); }
                        }
                        await Task.Delay(1);
                    }
                    break;
                case eComTypes.VISA:
                    string str = "";
                    // VISA reads go through the session; any exception leaves str empty.
                    try { str = mbSession.ReadString(); }
                    catch (Exception) { }

                    return str;
                case eComTypes.WIFI: return ReadLnFail("ReadLn not supported for WIFI");

            }
            return ReadLnFail();
        }

        /// <summary>
        /// Ignored unless the port is open; only RS232 and FTDI have a pin to set.
        /// </summary>
        public void RTS(bool assert)
        {
            if (openState != E_OpenState.Open) { return; }
            switch (Connect.comType)
            {
                case eComTypes.RS232: if (com != null) { com.RtsEnable = assert; } break;
                case eComTypes.FTDI: ftdi.SetRTS(assert); break;
            }
        }
        public void DTR(bool assert)
        {
            if (openState != E_OpenState.Open) { return; }
            switch (Connect.comType)
            {
                case eComTypes.RS232: if (com != null) { com.DtrEnable = assert; } break;
                case eComTypes.FTDI: ftdi.SetDTR(assert); break;
            }
        }
        /// <summary>
        /// Holds DTR low and RTS high for 200 ms, then reverses both. Being async void, it returns
        /// to the caller at the first await, so the caller cannot wait for the sequence to finish.
        /// </summary>
        public async void Esp32BL()
        {
            if (openState != E_OpenState.Open) { return; }
            DTR(false);
            RTS(true);
            await Task.Delay(200);
            DTR(true);
            RTS(false);
        }
        /// <summary>
        /// Drops both lines, raises RTS after 200 ms and DTR after another 200 ms. Like Esp32BL,
        /// the caller cannot await it.
        /// </summary>
        public async void Esp32Reset()
        {
            if (openState != E_OpenState.Open) { return; }
            DTR(false);
            RTS(false);
            await Task.Delay(200);
            RTS(true);
            await Task.Delay(200);
            DTR(true);
        }

        /// <summary>
        /// Copies the given settings into Connect and reopens.
        /// </summary>
        public async Task<bool> Open(clsComConnect connect)
        {
            Connect.Copy(connect);
            return await Open();
        }
        /// <summary>
        /// Sets the rate and reopens; RS232 and FTDI replace a rate below 300 with 19200 at open.
        /// </summary>
        public async Task<bool> Open(int BPS)
        {
            Connect.BPS = BPS;
            return await Open();
        }
        public async Task<bool> Open(System.Windows.Forms.ComboBox cmb, bool rxdirect = false)
        {
            Connect = new clsComConnect(cmb, rxdirect);
            return await Open();
        }

        /// <summary>
        /// Always closes first, marks the state Opening and empties qRX, so every open starts
        /// clean. A null rxdirect keeps the current RxDirect setting.
        /// </summary>
        public async Task<bool> Open(bool? rxdirect=null)
        {
            await Close();
            openState = E_OpenState.Opening;
            if (rxdirect != null) { Connect.RxDirect = (bool)rxdirect; }


            bool OK = true;
            RXclear();
            switch (Connect.comType)
            {
                case eComTypes.RS232:
                    if (Connect.ConnectString == "") { return await OpenResult("Open Failed: invalid RS232 port string"); }
                    // A rate of 0 or anything below 300 becomes 19200.
                    if (Connect.BPS < 300) { Connect.BPS = 19200; }
                    com = new SerialPort(Connect.ConnectString, Connect.BPS);
                    com.NewLine = "\n";
                    com.ReadTimeout = cTimeOut;
                    com.WriteTimeout = cTimeOut;

                    int errLvl = 0;
                    Exception ex = null;
                    try { if (com.IsOpen) { com.Close(); } com.Open(); }
                    catch (Exception e) { ex = e; errLvl = 1; }
                    if (errLvl == 1) { return await OpenResult("Open Failed:" + ex.ToString()); }

                    break;
                case eComTypes.FTDI:

                    // Rates forced by the device name are checked in order, so the last match
                    // wins: a name containing both "muDMS" and "micro" gets 1000000. Other names
                    // keep Connect.BPS.
                    if (Connect.Name.Contains("muDMS")) { Connect.BPS = 250000; }
                    if (Connect.Name.Contains("mu2DMS")) { Connect.BPS = 250000; }
                    if (Connect.Name.Contains("micro")) { Connect.BPS = 1000000; }
                    if (Connect.Name.Contains("UCM")) { Connect.BPS = 19200; }
                    if (Connect.Name.Contains("wDMS")) { Connect.BPS = 115200; }
                    if (Connect.BPS < 300) { Connect.BPS = 19200; }
                   
                    errLvl = 0;
                    ex = null;
                    try
                    {
                        if (ftdi.IsOpen) { ftdi.Close(); }
                        // Opens the device whose description matches ConnectString; any status
                        // other than FT_OK fails the open.
                        ftstatus = ftdi.OpenByDescription(Connect.ConnectString);
                        if (ftstatus != FTDI.FT_STATUS.FT_OK) { return await OpenResult("Open Failed:FTDI status"); }

                        ftdi.SetBaudRate((uint)Connect.BPS);
                        // 2000 ms read and write timeouts, 8 data bits, 1 stop bit, no parity and
                        // no flow control, with DTR and RTS both asserted once open.
                        ftdi.SetTimeouts(2000, 2000);
                        ftdi.SetDataCharacteristics(FTDI.FT_DATA_BITS.FT_BITS_8, FTDI.FT_STOP_BITS.FT_STOP_BITS_1, FTDI.FT_PARITY.FT_PARITY_NONE);
                        ftdi.SetFlowControl(FTDI.FT_FLOW_CONTROL.FT_FLOW_NONE, 0x00, 0x00);
                        ftdi.SetDTR(true);
                        ftdi.SetRTS(true);
                    }
                    catch (Exception e) { ex = e; errLvl = 1; }
                    if (errLvl == 1) { return await OpenResult("Open Failed:" + ex.ToString()); }

                    break;
                case eComTypes.VISA:
                    await Close();
                    // VISA is forced to direct mode because reads go straight through the
                    // session's ReadString.
                    Connect.RxDirect = true;
                    errLvl = 0;
                    ex = null;
                    try
                    {
                        var mbs = NationalInstruments.VisaNS.ResourceManager.GetLocalManager().Open(Connect.ConnectString);
                        mbSession = (MessageBasedSession)mbs;
                        mbSession.Timeout = 2000;
                    }
                    catch (Exception e) { ex = e; errLvl = 1; }
                    if (errLvl == 1) { return await OpenResult("Open Failed:" + ex.ToString()); }
                    break;
                case eComTypes.WIFI:
                    // WIFI is forced to non-direct mode. It opens no socket and needs an assigned
                    // IPdata and a running UdpQ_TxRx_loop.
                    Connect.RxDirect = false;
                    if (Connect.IPdata == null) { return await OpenResult("open failed: IP not assigned"); }
                    if (WifiLoopState != Util.E_loopState.run) { return await OpenResult("open failed: WiFi loop not running"); }
                    break;
                // An unknown com type fails through the check below.
                default: OK = false; break;
            }

            if (OK == false) { return await OpenResult("Open Failed"); }
            openState = E_OpenState.Open;

            // The read loop starts only for non-direct links. For WIFI it has no case and ends at
            // once.
            if (!Connect.RxDirect) { TqueRxTxLoop = Task.Run(RdLoopAsync); }
            return await OpenResult("",true);
        }

        /// <summary>
        /// Setting Closing first lets RdLoopAsync see the state leave Open. After closing the
        /// handle and emptying qRX, it waits up to 200 × 10 ms = 2 s for RxLoop to clear and shows
        /// a message if it does not. It always returns 0.
        /// </summary>
        public async Task<int> Close()
        {
            openState = E_OpenState.Closing;
            switch (Connect.comType)
            {
                case eComTypes.RS232: try { if (com != null) { com.Close(); } }
                    catch (Exception) { }
                    break;
                case eComTypes.FTDI: ftdi.Close(); break;
                case eComTypes.VISA:
                    if (mbSession != null) { mbSession.Dispose(); }
                    mbSession = null;
                    break;
                case eComTypes.WIFI: break;
            }
            while (qRX.Reader.TryRead(out string? _)) { }
            openState = E_OpenState.Closed;

            for (int i = 0; i < 200; i++) { if (!RxLoop) { break; } await Task.Delay(10); }
            if (RxLoop) { MessageBox.Show("Close failed (RxTxLoop)"); }

            return 0;
        }

        /// <summary>
        /// Reads the FTDI modem status. Bit 0x01 sets newData and 0x02 sets newStat.
        /// </summary>
        public (bool newData, bool newStat) getModemStatus()
        {
            // On a failed status it logs to the console and returns (false, false); a status byte
            // of 0x03 gives (true, true).
            byte modemStatus = 1;
            FTDI.FT_STATUS ftStatus = ftdi.GetModemStatus(ref modemStatus);
            if (ftStatus != FTDI.FT_STATUS.FT_OK) { Console.WriteLine("Failed to get modem status"); return (false, false); }
            bool newData = (modemStatus & 0x01) != 0;
            bool newStat = (modemStatus & 0x02) != 0;
            return (newData, newStat);
        }
    }
}
