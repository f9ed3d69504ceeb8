using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using System.Windows.Forms;
using static SelleLin.Util;

namespace SelleLin
{
    public class clsDMS
    {
        public E_DMSstate DMSstate { get; set; }
        public volatile int SyncCnt = 0;  //this is sync counter

        public clsCom Com { get; set; }

        public System.Threading.Channels.Channel<clsT> qT { get; set; }                              //DMS target changes enqueue        

        public System.Threading.Channels.Channel<clsT> qTlast { get; set; }                          //DMS target last value
        public List<clsT> lstThistory { get; set; } = new List<clsT>();

        public clsConfig C { get; set; } = new clsConfig();

        public clsT TDisplay { get; set; }
        public int TfailCnt { get; set; }

        public SortedDictionary<int, clsCalTable> CalTables { get; set; }

        public clsCalNew CalNew { get; set; } = new clsCalNew();
        public class clsCalNew
        {
            public bool send { get; set; }                              //if true it means this table is to be sent out
            public bool sending { get; set; }                           //if true it means this table is being sent out

            public clsCalTable Cal { get; set; } = new clsCalTable();         //new cal on deck
            public List<clsT> lstConfirm { get; set; } = new List<clsT>();     //list of targets that confirm the new cal
            public List<clsUOM.DistUOM> lstDist { get; set; } = new List<clsUOM.DistUOM>();    //list of distances that exactly match each confirmation
            public List<clsUOM.DistUOM> lstConfirmErr { get; set; } = new List<clsUOM.DistUOM>();
        }

        public bool calsInitialized { get; set; }
        public bool configInitialized { get; set; }
        bool calsReloaded_ { get; set; }                                     
        public bool streamOn { get; set; }
        public bool tareResetFlag { get; set; }  //if set, override the normal tare assignment
        public bool Standby { get; set; }  //if true, put optic in low power mode, used for optical offset finding
        public bool Offline { get; set; }  //if true, do nothing on the Sync calls; to be used to operate off recorded data sets
        public DateTime swStreamAlive { get; set; } = DateTime.Now;
        public bool MsgBoxError { get; set; } = true;
        public System.Threading.Channels.Channel<(int status,string msg)> ErrorQ = 
            Channel.CreateBounded<(int status, string msg)>(new BoundedChannelOptions(100) { FullMode = BoundedChannelFullMode.DropOldest, SingleWriter = true, SingleReader = true });                                  //queue of error messages

        private Stopwatch swStreamCheck = Stopwatch.StartNew();    
        
        public clsDMS()
        {
            Com = new clsCom();
            // qT keeps the last 1000 converted targets, dropping the oldest. qTlast keeps only the
            // newest.
            qT = Channel.CreateBounded<clsT>(new BoundedChannelOptions(1000) { FullMode = BoundedChannelFullMode.DropOldest, SingleWriter = true, SingleReader = false });
            qTlast = Channel.CreateBounded<clsT>(new BoundedChannelOptions(1) { FullMode = BoundedChannelFullMode.DropOldest, SingleWriter = true, SingleReader = false });
            CalTables = new SortedDictionary<int, clsCalTable>();
            calsInitialized = false;
            configInitialized = false;
        }
        public clsDMS(ComboBox cmb):this()
        {
            Com = new clsCom(cmb, false);
        }
        public clsDMS(clsComConnect comcon) : this()
        {
            Com = new clsCom(comcon, false);
        }

        public void tareReset() { tareResetFlag = true; }    //cause the target to be reset on the next update
        public async static Task<clsDMS.SyncRtn[]> SyncA(clsDMS[] dmsA, E_SyncFunc f = E_SyncFunc.sync)
        {
            // Devices are synced concurrently. A null entry yields a null result at the same
            // index.
            var tasks = new Task<SyncRtn>[dmsA.Length];

            for (int i = 0; i < dmsA.Length; i++)
            {
                // Handle null elements safely
                tasks[i] = (dmsA[i] == null) 
                    ? Task.FromResult<SyncRtn>(null) 
                    : dmsA[i].Sync(f: f);
            }

            return await Task.WhenAll(tasks);
        }

        public async Task<SyncRtn> Sync(bool ForceInit = false, bool ForceCalLoad = false, E_SyncFunc f = E_SyncFunc.sync)
                                                                            //ForceInit means call getConfig to ensure clsDMS current w device, else it might be a 
                                                                            //safety call because we need to check for new config if device
                                                                            //also messing with it...
                                                                            //ForceCalLoad == regather all the calTables
        {
            // Offline returns status 1, which also empties qTlast through SyncEnd.
            if (Offline) { return await SyncEnd(status: 1); }


            //Open Device
            if (Com == null) { return await SyncEnd("Com=null"); }
            if (Com.Connect == null) { return await SyncEnd("Com.Connect=null"); }
            if (Com.Connect.comType == ComUtil.eComTypes.WIFI && Com.Connect.IPdata == null) 
                return await SyncEnd("IP dictionary not setup");
            
            if (Com.openState != clsCom.E_OpenState.Open)
            {
                if (!(await Com.Open())) { return await SyncEnd("com open failed"); }
            }
            if (Com.openState != clsCom.E_OpenState.Open) { return await SyncEnd("Connection closed: " + Com.Connect.Name); }



            if (f != E_SyncFunc.sync)
            {
                if (f == E_SyncFunc.ping)
                {
                    // A ping sends stop without waiting, then waits for a stop echo, clearing
                    // receive buffers around it. Status 1 means no echo.
                    Com.RXclear();
                    TxCLI("stop");
                    var echo = await TxRxCLI("stop", false);
                    Com.RXclear();
                    if(echo.Err) { return await SyncEnd(status: 1, ping: true); }
                    return await SyncEnd(status: 0, ping: true);
                }

                if (f == E_SyncFunc.stop) { return await Stop(); }

                if (f == E_SyncFunc.lowPwr)
                {
                    C.opticPwr.ValW = 0;
                    return await SetConfig();
                }
            }


            //Check if I need to send a setCal, may need to stop device
            if (CalNew.send && calsInitialized && configInitialized)                          //have a new Cal Table and it's authorized for transmission
            {
                if (!(await SetCal())) { return await SyncEnd("SetCal failed"); }
            }


            //Check if I need to get Config
            if (ForceInit || !configInitialized) { if (!(await GetConfig())) { return await SyncEnd("GetConfig failed"); } }


            //Check if I need to get Cal and if needed stop device
            if (!calsInitialized | ForceCalLoad)
            {
                // Table loading is tried once more here. GetCals already makes two passes
                // internally.
                if (!(await GetCals()))
                {
                    if (!(await GetCals())) { return await SyncEnd("GetCal failed"); }
                }
            }


            //check for reset and reset
            if (tareResetFlag)
            {
                var peek = await X_util.X_TryPeek(qTlast.Reader, 500);
                if(peek.Item1)
                {
                    tareResetFlag = false;
                    C.tareN.ValW = peek.Item2.distnC.ToDbl(clsUOM.E_UOM.mm);
                    C.tareF.ValW = peek.Item2.distfC.ToDbl(clsUOM.E_UOM.mm);
                }
            }


            //check for standby
            if (Standby)
            {
                C.opticPwr.ValW = 0;
            }

            // Standby's zero optic power is written here along with any other pending config
            // changes.
            if (C.configWrPending())
            {
                if ((await SetConfig()).Err) { return await SyncEnd("SetConfig failed"); }
            }

            // In standby no target is read and qTlast is emptied, so readers see no current value.
            if (Standby)  //don't get target, and empty the targetqueue; takes however long to confirm in low power mode
            {
                while (qTlast.Reader.TryRead(out _));
                await Task.Delay(1);
                return await SyncEnd(status: 0);
            }

            if (!(await GetTarget())) { return await SyncEnd($"GetTarget failed:sn{C.serial.Val}"); }

            return await SyncEnd(status: 0);
        }

        public async Task<SyncRtn> Stop(bool confirm = true)
        {
            writeCLIrtn rtn;

            // Without confirm, stop is sent and Err is false whatever the device does. streamOn is
            // cleared either way so the next GetTarget restarts the stream.
            if (confirm) { rtn = await TxRxCLI("stop", false); }
            else
            {
                TxCLI("stop");
                rtn = new writeCLIrtn(false);
            }

            streamOn = false;

            return new SyncRtn(false) { Err = rtn.Err };
        }

        /// <summary>
        /// Clears send before sending, so a failed upload is not retried automatically. Any failure
        /// through SetCalEnd clears configInitialized and calsInitialized, so the next Sync reloads both
        /// from the device.
        /// </summary>
        public async Task<bool> SetCal()
        {
            if (!CalNew.send) { return true; }
            CalNew.send = false;
            CalNew.sending = true;

            await Stop();

            //send here;
            if (CalNew == null)
            {
                return await SetCalEnd("sendNewCal with null cal object");
            }
            if (!CalNew.Cal.ValidData(false, C.calTableMax.Val))
            {
                return await SetCalEnd("setCal called but CalNew not valid");
            }

            DMSstate = E_DMSstate.setCal;


            //setCal channel 4 calTable 3 gain 4 descr test4 points "216 -65535 0 400 -32768 0 600 -65535 0"   
            //setCal channel 4 calTable 3 gain 4 descr test4
            //setCal 216 -65535 0
            //setCal 400 -32768 0
            //setCal 600 -65535 0
            //setCal -1 -1 0
            System.Text.StringBuilder strSet = new();
            void AddArgs(params string[] str) { foreach (string s in str) { strSet.Append(" " + s); } }

            await TxRxCLI("stop", false);

            // All points are sent in the unit of the first point, which is also declared with
            // "uom".
            var uomCal = CalNew.Cal.Pnts[0].Distance.UOM;

            strSet.Append("setCal");
            if (CalNew.Cal.Channel != 1) { AddArgs("channel", CalNew.Cal.Channel.ToString()); }
            AddArgs("calTable", CalNew.Cal.Slot.ToString());
            AddArgs("gain", CalNew.Cal.Gain.ToString());
            AddArgs("uom", clsUOM.UOMenumStr(uomCal));
            AddArgs("descr" + " \"" + CalNew.Cal.Descr + "\"");
            var pnts = CalNew.Cal.Pnts;

            //set all pnts at once
            if (C.IP.Avail)
            {
                AddArgs("points \"");
                for (int i = 0; i < pnts.Count; i++) { AddArgs(pnts[i].Distance.ToDbl(uomCal).ToString("0.######"), pnts[i].signal.ToString("0.######"), pnts[i].snr.ToString()); }
                strSet.Append("\"");
                if ((await TxRxCLI(strSet.ToString(), false)).Err) { return (await SetCalEnd("strSet error on TxRx")); }
            }
            else
            {
                if ((await TxRxCLI(strSet.ToString())).Err) { return (await SetCalEnd("strSet error on TxRx")); }  //start the sequence

                for (int i = 0; i < pnts.Count; i++)  //set all pnts one by one
                {
                    await TxRxCLI("setCal", true);
                    Com.WriteLn(pnts[i].Distance.ToDbl(uomCal).ToString("0.######") + " " + pnts[i].signal.ToString("0.######") + " " + pnts[i].snr.ToString());
                }
                await TxRxCLI("setCal",true);
                Com.WriteLn("-1 -1 0");
                if ((await TxRxCLI("setCal", true)).Err) { return (await SetCalEnd("final setCal line failed")); }
            }
            

            // Success also goes through SetCalEnd, so config and tables are re-read on the next Sync and
            // the uploaded table is loaded back from the device.
            return await SetCalEnd(rtn: true);
        }

        public int RxCLI_cnt()
        {
            if (Com.Connect.comType == ComUtil.eComTypes.WIFI) 
            {
                if(Com.Connect.IPdata == null) { return 0; }
                else return Com.Connect.IPdata.WiFiRxCh.Reader.Count;
            }
            else return Com.qRX.Reader.Count;
        }

        public async Task<string[]> RxCLI(int cnt = 0, int TOms = 1000)
        {
            List<string> strL = new List<string>();
            int count = 0;
            Stopwatch sw;

            void AddLine(string s)
            {
                if (s==null) { return; }
                if (s == "") { return; }
                strL.Add(s);
                // Any "sa" or "sa cs" reply marks the stream as alive for the check in GetTarget.
                if(s == "sa"||s.StartsWith("sa cs")) { swStreamAlive = DateTime.Now; }
            }

            if (Com.Connect.comType == ComUtil.eComTypes.WIFI)  //for WIFI get the last WiFi echo
            {
                if(Com.Connect.IPdata == null) { return strL.ToArray(); }
                count = Com.Connect.IPdata.WiFiRxCh.Reader.Count;
                // cnt 0 means take what is queued now, but at least one line, waiting up to TOms
                // for it. When more lines are asked for than are queued, polling continues every 1
                // ms until the count is reached or the timeout ends.
                if (cnt == 0) { cnt = count; }
                if (cnt == 0) { cnt = 1; }

                if (cnt > count)
                {
                    sw = Stopwatch.StartNew();
                    while (sw.ElapsedMilliseconds <= TOms)
                    {
                        count = Com.Connect.IPdata.WiFiRxCh.Reader.Count;
                        if (count >= cnt) { break; }
                        await Task.Delay(1);
                    }
                }
                
                for (int i = 0; i < cnt; i++)
                {
                    if (Com.Connect.IPdata.WiFiRxCh.Reader.TryRead(out var packet)) { AddLine(packet.Str); }
                }
            }
            else  //for USB get the last serial received
            {
                count = Com.qRX.Reader.Count;
                if (cnt == 0) { cnt = count; }
                if (cnt == 0) { cnt = 1; }

                if (cnt > count)
                {
                    sw = Stopwatch.StartNew();
                                                                                    //NOTE: on standalone testing q was empty sometimes on read and count
                                                                                    //was overshoot by 1; adding the slightest delay seems to fix this...
                    while (sw.ElapsedMilliseconds <= TOms)
                    {
                        count = Com.qRX.Reader.Count;
                        if (count >= cnt)
                        { 
                            break; 
                        }
                        await Task.Delay(1);
                    }
                }

                for(int i = 0; i < cnt; i++) 
                {
                    if(Com.qRX.Reader.TryRead(out string line)) { AddLine(line); }
                }
            }

            return strL.ToArray();
        }
        
        public void TxCLI(string cmd)
        {
            if (Com.Connect.comType == ComUtil.eComTypes.WIFI) 
            {
                if (Com.Connect.IPdata == null) { return; }
                clsCom.WifiTx.Writer.TryWrite(new Packet(cmd, Com.Connect.IPdata.IP, -1));
            }
            else {
                    // Serial commands always carry a leading slash. WiFi sends them as given.
                    if (cmd.StartsWith("/")) { Com.WriteLn(cmd); }
                    else { Com.WriteLn("/" + cmd); }
            }
        }

        public class writeCLIrtn
        {
            public bool Err;
            public string strCLI;
            public List<string> lstCLI;

            public writeCLIrtn(bool err)
            {
                Err = err;
                strCLI = "";
                lstCLI = new List<string>();
            }
        }
        public async Task<writeCLIrtn> TxRxCLI(string cmd, bool TXsuppress = false)
        {
            //send command 1 time then do 2 attempts to clear the line
            //attempt to determine no CMD issue, strip out / as appropriate
            //then windup with a while loop until we actually get command back
            //or cause an event error

            string cmdRtn = cmd;
            int attempts = 2;
            writeCLIrtn rtn = new writeCLIrtn(false);

            //break up the cmd into what we expect to be returned


            if (cmdRtn.StartsWith("/")) { cmdRtn = cmdRtn.Substring(1); }
            // The reply is matched on the first word of the command only, without a leading slash,
            // e.g. "getCal calTable 3" expects "getCal".
            if (cmdRtn.Contains(" ")) { cmdRtn = cmdRtn.Split(' ')[0]; }

            if (cmd != "" && !TXsuppress) { TxCLI(cmd); }
            // Each empty read resends stop and the command and uses up one of two attempts. An
            // attempt that has read only other lines (stream T, ka, sa lines) for 1000 ms counts
            // as an empty read, so such lines cannot keep the loop reading.
            Stopwatch swAttempt = Stopwatch.StartNew();
            while (attempts > 0)
            {
                rtn.strCLI = swAttempt.ElapsedMilliseconds > 1000 ? "" : X_util.X_Index((await RxCLI(1, 1000)),0,"");

                if (rtn.strCLI == null || rtn.strCLI == "")
                {
                    TxCLI("stop");
                    if (cmd != "stop" && cmd != "/stop") { TxCLI(cmd); }
                    streamOn = false;
                    attempts--;
                    swAttempt.Restart();
                }
                else if (cmd == "") { return rtn; }                                   //if cmd is blank return on first read
                else 
                {
                    if (rtn.strCLI.StartsWith("T ") && !cmd.StartsWith("T ") && (cmd != "T")) { /*do nothing*/ }  //skip T lines
                    else if (rtn.strCLI.StartsWith("ka ")) { /*do nothing*/ }
                    else if (rtn.strCLI.StartsWith("sa ")) { /*do nothing*/ }
                    else
                    {
                        rtn.lstCLI = lineSplit(rtn.strCLI);

                        if (X_util.X_SafeGet(rtn.lstCLI, 0, "") == cmdRtn) { return rtn; }  //if first item is commandName // we are good
                    }
                }
            }

            rtn.Err = true;
            return rtn;
        }

        public async Task<bool> GetConfig()
        {
            DMSstate = E_DMSstate.getConfig;

            var strCLI = await TxRxCLI("getConfig");         //send sequence and get params back
            if (strCLI.Err) { return false; }

            if (C.listToConfig(strCLI.lstCLI, true) != 0) { return false; }

            configInitialized = true;

            return true;
        }

        public async Task<bool> GetCals()
        {
            DMSstate = E_DMSstate.getCal;

            // Tables are cleared before reloading, so a failed load leaves none. GetCalsFail also sets
            // calsReloaded_ so the next result reports the change.
            CalTables.Clear();
            List<clsCalPnt> pnts = new List<clsCalPnt>();  //temporarily may contain the points and such

            List<int> lstSlots = new List<int>();
            await Stop();

            if (C.calTableAvail.Avail)
            {
                // calTableAvail lists the slots to read; otherwise slots 1 to calTableMax are
                // read. A non-numeric entry throws here.
                foreach (string s in lineSplit(C.calTableAvail.Val)) { lstSlots.Add(int.Parse(s)); }
            }
            else
            {
                for (int i = 1; i <= C.calTableMax.Val; i++) { lstSlots.Add(i); }
            }

            
            int attempts = 2;
            bool ok = true;
            // Two full passes at most. Any slot failure stops the stream and restarts the pass
            // from the first slot.
            while (attempts-- > 0)
            {
                ok = true;
                foreach (int slot in lstSlots)
                {
                    if ((await GetCal(slot)) != 0) { ok = false; await Stop(); break; }
                }

                if(ok) break;
            }

            if (!ok) { return GetCalsFail("Error: Cal table load"); }

            calsInitialized = true;
            calsReloaded_ = true;
            return true;
        }

        public static int LstToCalTble(List<string> lstCLI, clsUOM.E_UOM uom, out clsCalTable cal, int startIndex = 1)
        {

            List<clsCalPnt> pnts = new List<clsCalPnt>();  //temporarily may contain the points and such; uses MM min-max range by default
            cal = new clsCalTable();

            cal.Channel = 1; //default; for backwards compatibility to firmware rev < 4
            //see if points are in list
            for (int i = startIndex; i < lstCLI.Count; i += 2)
            {
                switch (lstCLI[i])
                {
                    case "cs": break;
                    case "channel":
                        if (!int.TryParse(lstCLI[i + 1], out cal.Channel)) return 2;
                        break;
                    case "RCgain":
                        if (!int.TryParse(lstCLI[i + 1], out cal.RCgain)) return 3;
                        break;
                    case "calTable":
                        if (!int.TryParse(lstCLI[i + 1], out cal.Slot)) return 4;
                        break;
                    case "descr":
                        cal.Descr = lstCLI[i + 1];
                        // Description must be 1 to 24 characters, otherwise code 5.
                        if ((cal.Descr.Length > 24) || cal.Descr.Length==0) return 5;
                        break;
                    case "gain":
                        if (!int.TryParse(lstCLI[i + 1], out cal.Gain)) return 6;
                        break;
                    case "pntCnt":
                        if (!int.TryParse(lstCLI[i + 1], out int cnt)) return 7;
                        break;
                    case "points":
                        string[] str = lineSplit(lstCLI[i + 1]).ToArray();
                        pnts.Clear();
                        // Points come as triples of distance, signal and snr. A count that is not
                        // a multiple of three is code 8. A distance that does not parse is read
                        // through strToDbl with a NaN default.
                        if ((str.Length % 3) > 0) return 8;
                        for (int a = 0; a < str.Length; a += 3)
                        {
                            clsCalPnt pnt = new clsCalPnt();
                            pnt.Distance.Scalar = strToDbl(str[a + 0], double.NaN, double.MinValue, double.MaxValue);
                            pnt.Distance.UOM = uom;
                            if (!double.TryParse(str[a + 1], out pnt.signal)) return 9;
                            if (!int.TryParse(str[a + 2], out pnt.snr)) return 10;
                            pnts.Add(pnt);
                        }
                        cal.Pnts = pnts.ToList();
                        break;
                    default:
                        System.Windows.Forms.MessageBox.Show("unknown cal label:" + lstCLI[i]);
                        break;
                }
            }//end of for

            return 0;
        }

        public async Task<SyncRtn> SetConfig()
        {
            DMSstate = E_DMSstate.setConfig;

            // Config writes need the device config read first, because set commands come from the
            // loaded values. Read-back after writing refreshes C. Individual set command failures
            // are not reported.
            if (!configInitialized)                              
            {
                System.Windows.Forms.MessageBox.Show("Error:setConfig called before getConfig");
                return new SyncRtn(true);
            }


            List<string> setCmds = C.strBldSetCmd();
            foreach (string s in setCmds)
            {
                await TxRxCLI(s);
            }

            await GetConfig();

            return new SyncRtn(false) {Err=false};
        }


        public async Task<bool> GetTarget()
        {
            DMSstate = E_DMSstate.getTarget;

            List<writeCLIrtn> rtnL = new List<writeCLIrtn>();
            writeCLIrtn rtn = new writeCLIrtn(false);
    
            for (int i = 0; i < 2; i++)        //retry once if something weird happens...
            {

                if (!streamOn)
                {
                    await TxRxCLI("T stream 1");
                    streamOn = true;
                    swStreamAlive = DateTime.Now;
                }


                //Get target
                var strCLIarr = await RxCLI();
                // An empty read stops the stream and clears streamOn, so the next pass sends "T
                // stream 1" again. Only two passes are made before the call counts as a failure.
                if (strCLIarr == null || strCLIarr.Length == 0)
                {
                                                                                    //NOTE this could occur SO much faster
                                                                                    //by listenting for kaI and restart the stream...
                    TxCLI("stop");
                    streamOn = false;
                    await Task.Delay(99);    //realistically that my vihical did not kill us, but some timeout seems to help...
                    continue;
                }

                for (int ii = 0; ii < strCLIarr.Length; ii++)
                {
                    if (strCLIarr[ii].StartsWith("T ")) 
                    {
                        rtn = new writeCLIrtn(false);
                        rtn.lstCLI= lineSplit(strCLIarr[ii]); 
                        rtnL.Add(rtn);
                    }
                }
                if (rtnL.Count > 0) { break; }
            }

            // On failure qTlast is emptied so no stale target is taken as current, and TfailCnt
            // counts the failure.
            if (rtnL.Count == 0)                                                //no valid message received
            {
                while (qTlast.Reader.TryRead(out _));
                TfailCnt++;
                return false;
            }
            List<clsT> targetL = new List<clsT>(rtnL.Count);
                                                                                //update the timestamp of all records
            foreach (var item in rtnL)
            {
                clsT targ = new clsT();
                // Lines that ListStrToT rejects are dropped silently. Only parsed targets are
                // converted and queued.
                if (targ.ListStrToT(item.lstCLI, clsUOM.E_UOM.mm, C) == 0)
                {
                    targetL.Add(targ);
                }
            }

           
            if (targetL.Count == 0)
            {
                while (qTlast.Reader.TryRead(out _));
                TfailCnt++;
                return false;
            }

            //now add the sigtodist convert
            CalTables.TryGetValue(C.calTable.Val, out var calT);            
            for (int i = 0; i < targetL.Count; i++)
            {
                var target = targetL[i];
                sigToDist(ref target, calT);

                // Tare is subtracted in mm from the converted distance. A near distance of 250mm
                // with tareN 20 gives 230mm. Without a table the distances are those from
                // ListStrToT.
                target.tareN = new clsUOM.DistUOM(target.distnC.ToDbl(clsUOM.E_UOM.mm) - C.tareN.Val, clsUOM.E_UOM.mm);
                target.tareF = new clsUOM.DistUOM(target.distfC.ToDbl(clsUOM.E_UOM.mm) - C.tareF.Val, clsUOM.E_UOM.mm);
                qT.Writer.TryWrite(target);
                targetL[i] = target;
            }



            
            // qTlast holds one item and drops the oldest, so this write replaces the previous
            // reading and readers always peek the newest target.
            qTlast.Writer.TryWrite(targetL.Last());         //write first, then clear to minimize an empty qTlast

            // At most every 2 s, if no "sa" line has been seen for 20 s (RxCLI refreshes
            // swStreamAlive), an "sa" is sent to the device.
            if(swStreamCheck.ElapsedMilliseconds > 2000)
            {
                swStreamCheck.Restart();
                if ((DateTime.Now - swStreamAlive).TotalSeconds > 20)
                {
                    TxCLI("sa");
                }
            }

            return true;
        }


        //helper functions
        public int CalTablesToComboBox(ComboBox cmb)
        {
            if (cmb == null) { return 0;  }

            cmb.Items.Clear();
            if(CalTables == null) { return 1;}
            for (int i = 1; i <= C.calTableMax.Val; i++)
            {

                if (CalTables.TryGetValue(i, out var b)) { cmb.Items.Add(b); }
                else
                {
                    clsCalTable empty = new clsCalTable();
                    empty.Slot = i;
                    cmb.Items.Add (empty);
                }
            }

            // Combo items are slots 1 to calTableMax in order, so slot n sits at index n-1.
            // Missing slots show an empty table with only Slot set.
            if(C.calTable.Val >= 1 && C.calTable.Val <= C.calTableMax.Val) { cmb.SelectedIndex = C.calTable.Val-1; }
            else { cmb.SelectedIndex = -1; }
            return 0;
        }
        public double distToSig(clsUOM.DistUOM dist, clsCalTable calTable)
        {
            var pnts = calTable.Pnts;
            if (!calTable.ValidData(true, 24)) { return 0.0D; }
            double sig = 0;

            // Linear interpolation between the two points whose distances bracket the value, first
            // match from the low index. Returns 0 when the table is invalid or the distance is out
            // of range.
            for (int i = 0; i < pnts.Count - 1; i++)
            {
                double distMm = dist.ToDbl(clsUOM.E_UOM.mm);
                double dist1 = pnts[i].Distance.ToDbl(clsUOM.E_UOM.mm);
                double dist2 = pnts[i + 1].Distance.ToDbl(clsUOM.E_UOM.mm);

                if (InRange(distMm, dist1, dist2))
                {
                    sig = pnts[i].signal + (dist - pnts[i].Distance).ToDbl(clsUOM.E_UOM.mm) * (pnts[i + 1].signal - pnts[i].signal) / (pnts[i + 1].Distance - pnts[i].Distance).ToDbl(clsUOM.E_UOM.mm);
                    break;
                }
            }

            return sig;
        }
        public bool sigToDist(ref clsT target, clsCalTable calTable)
        {                                                             //processes the raw target, lookups the distance, returns true if success
                                                                      //always returns false if the sample is out of the calTable; ref - Target is updated
            bool useSNR = ((C.RCDcode.Val != "D") && (C.RCDcode.Val != "d"));  //SNR interpolation not allowed in D or d operation modes or tuning
            int gain = C.gain.Val;                                               //not used on this device

            if (calTable == null) { return false; }
            if (calTable.Pnts == null) { return false; }
            // Fewer than three points leaves the target unchanged and returns false. A signal
            // outside every segment still returns true with the distances left as parsed.
            if (calTable.Pnts.Count < 3) { return false; }

            var pnts = calTable.Pnts;

            // Walks segments from the highest index down and does not break on a match, so when a
            // signal falls in several segments the lowest-index segment is the one that finally
            // sets distnC or distfC.
            for (int i = pnts.Count - 2; i >= 0; i--)
            {
                if  (InRange(target.signal,pnts[i].signal, pnts[i + 1].signal))
                {
                    double snrMax;
                    // Rising signal across the segment fills the near distance (distnC) and the
                    // SNR percentage; falling signal fills only the far distance (distfC).
                    // Example: points (200mm, 100) and (400mm, 300) with signal 150 give 200 +
                    // 50*200/200 = 250mm.
                    if (pnts[i].signal < pnts[i + 1].signal)     //low range of signal values -> higher distance
                    {
                        target.distnC.Scalar = pnts[i].Distance.ToDbl(clsUOM.E_UOM.mm) + ((target.signal - pnts[i].signal) * ((pnts[i + 1].Distance - pnts[i].Distance).ToDbl(clsUOM.E_UOM.mm) / (pnts[i + 1].signal - pnts[i].signal)));
                        target.distnC.UOM = clsUOM.E_UOM.mm;

                        // snrMax is the snr expected at this signal, interpolated between the two
                        // points. snrp is the measured snr as a percentage of it, e.g. snr 40
                        // against snrMax 80 gives 50.
                        snrMax = pnts[i].snr + (target.signal - pnts[i].signal) * (((double)pnts[i + 1].snr - (double)pnts[i].snr) / (pnts[i + 1].signal - pnts[i].signal));
                        if(useSNR)
                        {
                            target.snrp = target.snr * 100 / snrMax;
                        }
                    }
                    else   //low range of signal values -> lower distance; note this range does not have a SNR parameter...
                    {
                        target.distfC.Scalar = pnts[i].Distance.ToDbl(clsUOM.E_UOM.mm) + ((target.signal - pnts[i].signal) * ((pnts[i + 1].Distance - pnts[i].Distance).ToDbl(clsUOM.E_UOM.mm) / (pnts[i + 1].signal - pnts[i].signal)));
                        target.distfC.UOM = clsUOM.E_UOM.mm;
                    }
                }

            }

            return true;
        }


        //async helper
        async Task<SyncRtn> SyncEnd(string str = "", int status = -1, bool ping = false)
        {
            //we get here basically when there is an error and state should be reset
            SyncRtn rtn = new SyncRtn(false);
            // A message is shown and queued only when text is given. ErrorQ holds 100 entries and
            // drops the oldest.
            if(str != "")
            {
                if (MsgBoxError) { System.Windows.Forms.MessageBox.Show(str); }
                ErrorQ.Writer.TryWrite((status, str));
            }

            // Any non-zero status empties qTlast so consumers do not act on a stale target.
            if (status != 0) { while (qTlast.Reader.TryRead(out _)); await Task.Delay(1); }
            if (ping) { while (qTlast.Reader.TryRead(out _)); }

            // CalsReloaded is reported once per reload, then cleared.
            bool reloaded = false; if (calsReloaded_ && calsInitialized) { reloaded = true; calsReloaded_ = false; }

            rtn.Err = false; if (status != 0) { rtn.Err = true; }
            rtn.Status = status;
            rtn.CalsReloaded = reloaded;

            // SyncCnt counts every Sync return, including errors, and is incremented atomically.
            Interlocked.Increment(ref SyncCnt);
            return rtn;
        }

        //async cal helper
        async Task<bool> SetCalEnd(string msg = "", bool rtn = false)
        {
            if (msg != "") { System.Windows.Forms.MessageBox.Show(msg); }
            await Task.Delay(1);
            configInitialized = false;
            calsInitialized = false;
            CalNew.sending = false;
            return rtn;
        }
        
        //GetCal helpers
        bool GetCalsFail(string msg = "", bool rtn = false)
        {
            CalTables.Clear();
            calsInitialized = false;
            calsReloaded_ = true;
            if (msg != "") { System.Windows.Forms.MessageBox.Show(msg); }
            return rtn;
        }
        async Task<int> GetCal(int slot)
        {
            var lstCLI = await TxRxCLI("getCal calTable " + slot.ToString());
            if (lstCLI.Err) { return 1; }

            int rtn = LstToCalTble(lstCLI.lstCLI, C.uom.Val, out clsCalTable cal, 1);
            if (rtn != 0) { return rtn; }

            // The slot is removed first, so a table that fails ValidData leaves the slot empty
            // rather than keeping the old table.
            if (CalTables.ContainsKey(cal.Slot)) { CalTables.Remove(cal.Slot); }
            if (cal.ValidData(false, C.calTableMax.Val))     //adds cal only if states are valid
            { 
                CalTables.Add(cal.Slot, cal); 
            }

            return 0;
        }


        //Sync Routing Code
        public enum E_SyncFunc { sync=0,stop=1,lowPwr=2,ping=3 };

        public class SyncRtn
        {
            public SyncRtn(bool err = false, int serial = 0) { Err = err; Serial = serial; }
            public bool Err { get; set; }
            public int Status { get; set; }
            public bool CalsReloaded { get; set; }
            public int Serial { get; set; }
        }
    }

}
