// Stands in for the sensor and the calibration stage hardware: the distance sensor (line CLI,
// clsDMS) and the motion stage (ASCII commands, clsStage), each on the device side of its own socat
// pty pair. The sensor's readings come from a simulated target whose distance is the stage position.
// Usage: mono Bench.exe <sensor pty> <stage pty>   (bench.sh start makes the pairs and runs this)
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace SelleLin.Bench
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Bench.exe <sensor pty> <stage pty>");
                return 2;
            }
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            clsBenchStage stage = new clsBenchStage();
            clsBenchPort sensorPort = new clsBenchPort("sensor", args[0]);
            clsBenchPort stagePort = new clsBenchPort("stage", args[1]);
            clsBenchSensor sensor = new clsBenchSensor(sensorPort, stage);

            new Thread(() => { stagePort.Run(line => { string r = stage.Cmd(line); if (r != "") { stagePort.WriteLn(r); } }); Environment.Exit(1); }) { IsBackground = true }.Start();
            new Thread(sensor.StreamLoop) { IsBackground = true }.Start();

            Console.WriteLine($"bench ready: sensor {args[0]}, stage {args[1]}");
            sensorPort.Run(sensor.Cmd);
            Environment.Exit(1);
            return 1;
        }

        /// <summary>
        /// Splits a CLI line as the program's Util.lineSplit does: blanks separate, a double-quoted
        /// group is one token without its quotes (even when empty), a quote left open runs to the end.
        /// </summary>
        public static List<string> lineSplit(string line)
        {
            List<string> lst = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool inQuote = false, quoted = false;
            foreach (char ch in line ?? "")
            {
                if (ch == '"') { inQuote = !inQuote; quoted = true; }
                else if (!inQuote && char.IsWhiteSpace(ch))
                {
                    if (sb.Length > 0 || quoted) { lst.Add(sb.ToString()); }
                    sb.Clear();
                    quoted = false;
                }
                else { sb.Append(ch); }
            }
            if (sb.Length > 0 || quoted) { lst.Add(sb.ToString()); }
            return lst;
        }

        public static string Num(double v, string fmt = "0.######") => v.ToString(fmt, CultureInfo.InvariantCulture);
        public static bool TryNum(string s, out double v) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
    }

    /// <summary>
    /// Line I/O on the device side of one pty: reads lines ended by CR or LF (empty lines dropped),
    /// writes lines ended by "\r\n" from a queue on its own thread, so a reader that stops reading
    /// never blocks the command handling.
    /// </summary>
    public class clsBenchPort
    {
        readonly string name;
        readonly FileStream rd;
        readonly FileStream wr;
        readonly BlockingCollection<string> qTx = new BlockingCollection<string>();

        public clsBenchPort(string name, string path)
        {
            this.name = name;
            rd = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            wr = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            new Thread(TxLoop) { IsBackground = true }.Start();
        }

        /// <summary>Lines queued but not yet written.</summary>
        public int TxPending => qTx.Count;

        /// <summary>Queues one reply line; log false keeps stream lines out of the log.</summary>
        public void WriteLn(string line, bool log = true)
        {
            if (log) { Console.WriteLine($"{name} > {line}"); }
            qTx.Add(line);
        }

        void TxLoop()
        {
            try
            {
                foreach (string line in qTx.GetConsumingEnumerable())
                {
                    byte[] b = Encoding.ASCII.GetBytes(line + "\r\n");
                    wr.Write(b, 0, b.Length);
                    wr.Flush();
                }
            }
            catch (Exception e) { Console.WriteLine($"{name}: write failed: {e.Message}"); Environment.Exit(1); }
        }

        /// <summary>Calls onLine for each line read; returns when the pty goes away.</summary>
        public void Run(Action<string> onLine)
        {
            byte[] bA = new byte[512];
            StringBuilder sb = new StringBuilder();
            try
            {
                int n;
                while ((n = rd.Read(bA, 0, bA.Length)) > 0)
                {
                    for (int i = 0; i < n; i++)
                    {
                        if (bA[i] == 0x0a || bA[i] == 0x0d)
                        {
                            if (sb.Length > 0)
                            {
                                string line = sb.ToString();
                                sb.Clear();
                                Console.WriteLine($"{name} < {line}");
                                onLine(line);
                            }
                        }
                        else { sb.Append((char)bA[i]); }
                    }
                }
            }
            catch (Exception e) { Console.WriteLine($"{name}: read failed: {e.Message}"); return; }
            Console.WriteLine($"{name}: end of input");
        }
    }

    /// <summary>
    /// The motion stage: travel 0..50 mm at 50 mm/s, starting at 5 mm. "HOME" and "MOVE &lt;mm&gt;"
    /// answer "OK" and start the move ("ERR range" outside the travel), "POS?" answers "POS &lt;mm&gt;",
    /// "DONE?" answers "DONE 1" standing still and "DONE 0" while moving; anything else "ERR cmd".
    /// </summary>
    public class clsBenchStage
    {
        public const double Travel = 50.0;
        public const double Speed = 50.0;        //mm/s

        readonly object lk = new object();
        readonly Stopwatch sw = Stopwatch.StartNew();
        double from = 5.0, to = 5.0, t0 = 0.0;   //a move from "from" to "to", started at t0 (s)

        /// <summary>The current position in mm.</summary>
        public double Pos { get { lock (lk) { return PosAt(sw.Elapsed.TotalSeconds); } } }
        public bool Moving { get { lock (lk) { return PosAt(sw.Elapsed.TotalSeconds) != to; } } }

        double PosAt(double t)
        {
            double run = Speed * (t - t0);
            if (run >= Math.Abs(to - from)) { return to; }
            return from + Math.Sign(to - from) * run;
        }

        void MoveTo(double mm)
        {
            lock (lk)
            {
                double t = sw.Elapsed.TotalSeconds;
                from = PosAt(t);
                to = mm;
                t0 = t;
            }
        }

        /// <summary>The reply to one command line; "" for a blank line.</summary>
        public string Cmd(string line)
        {
            string[] f = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (f.Length == 0) { return ""; }
            switch (f[0].ToUpperInvariant())
            {
                case "HOME":
                    MoveTo(0);
                    return "OK";
                case "MOVE":
                    if (f.Length < 2 || !Program.TryNum(f[1], out double mm) || !(mm >= 0 && mm <= Travel)) { return "ERR range"; }
                    MoveTo(mm);
                    return "OK";
                case "POS?":
                    return "POS " + Program.Num(Pos, "0.000000");
                case "DONE?":
                    return Moving ? "DONE 0" : "DONE 1";
                default:
                    return "ERR cmd";
            }
        }
    }
}
