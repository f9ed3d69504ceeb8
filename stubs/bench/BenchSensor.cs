// Stands in for the sensor hardware of the bench (see Bench.cs): its config, its four calibration
// tables and its CLI as clsDMS speaks it ("/cmd ..." in, "cmd ..." back), with readings computed from
// the stage position.
using static SelleLin.Bench.Program;

namespace SelleLin.Bench
{
    /// <summary>
    /// The sensor. Every reply starts with the command name, because clsDMS.TxRxCLI matches the first
    /// token. Commands: stop, getConfig, setConfig, getCal, setCal (all points at once, or line by line
    /// with "setCal" prompts), T (one reading), T stream 1|0, sa; anything else is echoed.
    /// </summary>
    public class clsBenchSensor
    {
        #region ########-signal model-########
        public const double A = 50000.0;        //peak signal
        public const double D0 = 12.7;          //mm, distance of the peak

        /// <summary>The response curve: rises to A at D0, then falls.</summary>
        public static double Curve(double mm) => mm <= 0 ? 0 : A * (mm / D0) * Math.Exp(1 - mm / D0);

        /// <summary>The distance on the near (rising, near) or far (falling) side that gives signal s.</summary>
        public static double Inverse(double s, bool near)
        {
            if (s >= A) { return D0; }
            double lo = near ? 0 : D0, hi = near ? D0 : 2000;
            for (int i = 0; i < 60; i++)
            {
                double mid = (lo + hi) / 2;
                if ((Curve(mid) < s) == near) { lo = mid; } else { hi = mid; }
            }
            return (lo + hi) / 2;
        }

        public static int Snr(double s) => (int)Math.Round(s / 100);
        #endregion

        #region ########-state-########
        public class clsBenchCal
        {
            public int Channel = 1;
            public int Gain = 4;
            public int RCgain = 1;
            public string Descr = "";
            public List<(double mm, double sig, int snr)> Pnts = new List<(double, double, int)>();
        }

        public const int CalTableMax = 4;

        readonly object lk = new object();
        readonly clsBenchPort port;
        readonly clsBenchStage stage;
        readonly Random rnd = new Random();

        /// <summary>The config in the order getConfig reports it.</summary>
        readonly List<KeyValuePair<string, string>> cfg = new List<KeyValuePair<string, string>>
        {
            new("serial", "1042"), new("calTableMax", CalTableMax.ToString()), new("calTable", "1"), new("calTableAvail", "1 2 3 4"),
            new("uom", "mm"), new("gain", "4"), new("RCDcode", "R"), new("RCflag", "0"), new("Dpeak", "1"),
            new("tareN", "0"), new("tareF", "0"), new("opticPwr", "100"), new("setTemp", "40"), new("avg", "8"),
        };
        readonly clsBenchCal[] cals = new clsBenchCal[CalTableMax + 1];     //slots 1..CalTableMax; null is empty

        bool streaming;             //under lk, so no reading follows the "stop" reply
        int sampleCnt;
        clsBenchCal pending;        //line-by-line setCal in progress
        int pendingSlot;
        string pendingUom = "mm";

        public clsBenchSensor(clsBenchPort port, clsBenchStage stage)
        {
            this.port = port;
            this.stage = stage;
            // Slot 1: the curve itself at 31 points, every 0.5 mm on the near side (0.5..12 mm, where
            // sigToDist's linear interpolation is then within about 0.01 mm), sparser on the far side.
            clsBenchCal cal = new clsBenchCal() { Descr = "bench" };
            IEnumerable<double> dists = Enumerable.Range(1, 24).Select(i => i * 0.5).Concat(new[] { 13.0, 16, 20, 25, 30, 35, 40 });
            foreach (double mm in dists)
            {
                double s = Math.Round(Curve(mm), 3);
                cal.Pnts.Add((mm, s, Snr(s)));
            }
            cals[1] = cal;
        }

        string Cfg(string key) { lock (lk) { return cfg.First(x => x.Key == key).Value; } }
        void SetCfg(string key, string val) { lock (lk) { int i = cfg.FindIndex(x => x.Key == key); cfg[i] = new(key, val); } }
        static string Quote(string v) => (v == "" || v.Contains(" ")) ? "\"" + v + "\"" : v;
        #endregion

        #region ########-units-########
        /// <summary>Reads a unit as the program writes it (mm, µm or "?m" after ASCII, mI, in), as the
        /// name it parses back (mm, um, mI, inch); "" when unknown.</summary>
        public static string UomName(string s)
        {
            s = s.Trim().ToLowerInvariant();
            if (s.EndsWith("mm")) { return "mm"; }
            if (s.EndsWith("micron") || s.EndsWith("um") || s.EndsWith("µm") || s == "?m") { return "um"; }
            if (s.EndsWith("mi") || s.EndsWith("mil") || s.EndsWith("minch") || s.EndsWith("milliinch")) { return "mI"; }
            if (s == "in" || s.EndsWith("inch")) { return "inch"; }
            return "";
        }
        static double PerMm(string uom) => uom switch { "um" => 1000.0, "mI" => 1 / 0.0254, "inch" => 1 / 25.4, _ => 1.0 };
        public static double ToMm(double v, string uom) => v / PerMm(uom);
        public static double FromMm(double mm, string uom) => mm * PerMm(uom);
        #endregion

        #region ########-commands-########
        /// <summary>Handles one line from the program.</summary>
        public void Cmd(string line)
        {
            if (pending != null)
            {
                if (!line.StartsWith("/") && CalPointLine(line)) { return; }
                pending = null;     //anything else ends the line-by-line upload without storing it
            }
            if (line.StartsWith("/")) { line = line.Substring(1); }
            List<string> f = lineSplit(line);
            if (f.Count == 0) { return; }

            switch (f[0])
            {
                case "stop":
                    lock (lk) { streaming = false; port.WriteLn("stop"); }
                    break;
                case "getConfig":
                    lock (lk) { port.WriteLn("getConfig " + string.Join(" ", cfg.Select(x => x.Key + " " + Quote(x.Value)))); }
                    break;
                case "setConfig":
                    if (f.Count >= 3) { SetConfig(f[1], f[2]); }
                    port.WriteLn(string.Join(" ", f.Select(Quote)));
                    break;
                case "getCal":
                    port.WriteLn(GetCal(keyToInt("calTable", f)));
                    break;
                case "setCal":
                    SetCal(f);
                    break;
                case "T":
                    if (f.Count >= 3 && f[1] == "stream")
                    {
                        lock (lk) { port.WriteLn(string.Join(" ", f)); streaming = f[2] != "0"; }
                    }
                    else { port.WriteLn(Reading()); }
                    break;
                case "sa":
                    port.WriteLn("sa");
                    break;
                default:
                    port.WriteLn(line);
                    break;
            }
        }

        static int keyToInt(string key, List<string> f)
        {
            int i = f.IndexOf(key);
            return (i >= 0 && i + 1 < f.Count && int.TryParse(f[i + 1], out int v)) ? v : 0;
        }

        /// <summary>Applies a known key whose value fits; read-only and unknown keys are left alone.</summary>
        void SetConfig(string key, string val)
        {
            bool isInt = int.TryParse(val, out int i);
            bool isDbl = TryNum(val, out double d);
            switch (key)
            {
                case "serial": case "gain": case "opticPwr": case "setTemp":
                    if (isInt) { SetCfg(key, i.ToString()); }
                    break;
                case "calTable":
                    if (isInt && i >= 1 && i <= CalTableMax) { SetCfg(key, i.ToString()); }
                    break;
                case "avg":
                    if (isInt && i >= 1 && i <= 128 && (i & (i - 1)) == 0) { SetCfg(key, i.ToString()); }
                    break;
                case "Dpeak": case "tareN": case "tareF":
                    if (isDbl) { SetCfg(key, Num(d)); }
                    break;
                case "RCflag":
                    SetCfg(key, (val == "1" || val.ToLowerInvariant() == "true") ? "1" : "0");
                    break;
                case "RCDcode":
                    SetCfg(key, val);
                    break;
                case "uom":
                    string u = UomName(val);
                    if (u != "") { SetCfg(key, u); }
                    break;
            }
        }

        /// <summary>"getCal calTable n channel c gain g RCgain r descr "x" points "d s n ...""; only
        /// "getCal calTable n" for an empty slot. Distances in the config's unit.</summary>
        string GetCal(int slot)
        {
            string rtn = "getCal calTable " + slot;
            clsBenchCal cal = (slot >= 1 && slot <= CalTableMax) ? cals[slot] : null;
            if (cal == null) { return rtn; }
            string uom = Cfg("uom");
            string pnts = string.Join(" ", cal.Pnts.Select(p => Num(FromMm(p.mm, uom)) + " " + Num(p.sig, "0.###") + " " + p.snr));
            return rtn + $" channel {cal.Channel} gain {cal.Gain} RCgain {cal.RCgain} descr \"{cal.Descr}\" points \"{pnts}\"";
        }

        /// <summary>
        /// A header with points stores the table at once and answers "setCal calTable n". A header
        /// without points answers "setCal calTable n" and a "setCal" prompt; then come point lines
        /// (CalPointLine) until "-1 -1 0".
        /// </summary>
        void SetCal(List<string> f)
        {
            clsBenchCal cal = new clsBenchCal();
            int slot = 0;
            string uom = Cfg("uom");
            string points = null;
            for (int i = 1; i + 1 < f.Count; i += 2)
            {
                switch (f[i])
                {
                    case "channel": int.TryParse(f[i + 1], out cal.Channel); break;
                    case "calTable": int.TryParse(f[i + 1], out slot); break;
                    case "gain": int.TryParse(f[i + 1], out cal.Gain); break;
                    case "RCgain": int.TryParse(f[i + 1], out cal.RCgain); break;
                    case "descr": cal.Descr = f[i + 1]; break;
                    case "uom": string u = UomName(f[i + 1]); if (u != "") { uom = u; } break;
                    case "points": points = f[i + 1]; break;
                }
            }
            if (slot < 1 || slot > CalTableMax) { port.WriteLn("setCal error calTable"); return; }

            if (points != null)
            {
                List<string> p = lineSplit(points);
                for (int i = 0; i + 2 < p.Count; i += 3)
                {
                    if (!TryNum(p[i], out double d) || !TryNum(p[i + 1], out double s) || !int.TryParse(p[i + 2], out int n)) { port.WriteLn("setCal error points"); return; }
                    cal.Pnts.Add((ToMm(d, uom), s, n));
                }
                cals[slot] = cal;
                port.WriteLn("setCal calTable " + slot);
                return;
            }

            pending = cal;
            pendingSlot = slot;
            pendingUom = uom;
            port.WriteLn("setCal calTable " + slot);
            port.WriteLn("setCal");
        }

        /// <summary>One "d s n" line of a line-by-line upload: stored and answered "setCal"; "-1 -1 0"
        /// stores the table and answers "setCal done". False when the line is not a point.</summary>
        bool CalPointLine(string line)
        {
            List<string> p = lineSplit(line);
            if (p.Count != 3 || !TryNum(p[0], out double d) || !TryNum(p[1], out double s) || !int.TryParse(p[2], out int n)) { return false; }
            if (d == -1 && s == -1)
            {
                cals[pendingSlot] = pending;
                pending = null;
                port.WriteLn("setCal done");
                return true;
            }
            pending.Pnts.Add((ToMm(d, pendingUom), s, n));
            port.WriteLn("setCal");
            return true;
        }
        #endregion

        #region ########-readings-########
        /// <summary>
        /// One "T ..." line: the target is the stage position; distances in the config's unit. The
        /// sensor turns once every 500 readings (angleX).
        /// </summary>
        string Reading()
        {
            lock (lk) { return ReadingLocked(); }
        }
        string ReadingLocked()
        {
            double mm = stage.Pos;
            double s = Curve(mm) * (1 + 0.0002 * (2 * rnd.NextDouble() - 1));
            string uom = Cfg("uom");
            int.TryParse(Cfg("setTemp"), out int setTemp);
            int.TryParse(Cfg("avg"), out int avg);
            double temp = setTemp + 0.05 * (2 * rnd.NextDouble() - 1);
            return $"T signal {Num(s, "0.######")} snr {Snr(s)} snr100 {Num(100 * s / A, "0.##")} temp {Num(temp, "0.00")}"
                 + $" distn {Num(FromMm(Inverse(s, true), uom))} distf {Num(FromMm(Inverse(s, false), uom))}"
                 + $" num {++sampleCnt} den {avg} rssi 0 batChg 0 angleX {Num(sampleCnt * 0.72 % 360, "0.##")} angleY 0 gX 0 gY 0 gZ 0";
        }

        /// <summary>
        /// Streams a reading every 20 ms while "T stream 1" is on. Readings are dropped while the
        /// program does not read (a closed port), as a USB device's would be.
        /// </summary>
        public void StreamLoop()
        {
            while (true)
            {
                Thread.Sleep(20);
                lock (lk) { if (streaming && port.TxPending < 20) { port.WriteLn(Reading(), false); } }
            }
        }
        #endregion
    }
}
