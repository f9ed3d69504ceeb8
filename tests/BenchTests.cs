/*
 * Starts and stops the bench through its shell script, and checks how clsDMS and clsStage handle
 * errors, using a pseudo-terminal the tests play by hand. Bench is an xUnit class fixture: its
 * constructor starts the bench and asserts a zero exit code, Dispose stops it, and Stage() opens a
 * clsStage on the bench's stage port. DmsErrorTests shares one PtyPair across its facts. Each fact
 * opens the program side, then acts as the device: it reads what the program sent and writes the
 * replies the case needs, then closes. LstToCalTble_MalformedCodes needs no port and checks the
 * parser's return codes directly.
 */
using System.Diagnostics;
using Xunit;
using static SelleLin.clsUOM;

namespace SelleLin.Tests;

/// <summary>
/// The bench (stubs/bench) on its own ports: sensor on /dev/ttyUSB60, stage on /dev/ttyUSB61.
/// </summary>
public class Bench : IDisposable
{
    public const string SensorPort = "/dev/ttyUSB60", StagePort = "/dev/ttyUSB61";
    /// <summary>
    /// The script is found four directories above the test assembly's output directory, so changing
    /// where the tests build breaks this path.
    /// </summary>
    static readonly string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/bench/bench.sh"));

    /// <summary>
    /// A nonzero exit from start fails the fixture, and with it every class that uses it; the exit
    /// code of stop is not checked.
    /// </summary>
    public Bench() { Assert.Equal(0, Script("start")); }
    public void Dispose() { Script("stop"); }

    static int Script(string verb)
    {
        // The ports and a working folder reach the script as environment variables, so the bench
        // serves the same ports the tests connect to.
        ProcessStartInfo psi = new("bash", $"{script} {verb}") { UseShellExecute = false };
        psi.EnvironmentVariables["BENCH_SENSOR_PORT"] = SensorPort;
        psi.EnvironmentVariables["BENCH_STAGE_PORT"] = StagePort;
        psi.EnvironmentVariables["BENCH_DIR"] = "/tmp/benchtest";
        Process p = Process.Start(psi)!;
        p.WaitForExit();
        return p.ExitCode;
    }

    public static async Task<clsStage> Stage()
    {
        clsStage stage = new();
        // Init succeeds only if the bench started by the fixture answers on the stage port.
        Assert.True(await stage.Init(new clsComConnect() { ConnectString = StagePort, comType = ComUtil.eComTypes.RS232 }));
        return stage;
    }
}

public class DmsErrorTests : IClassFixture<DmsErrorTests.Pty>
{
    public class Pty : PtyPair { public Pty() : base("/dev/ttyUSB52") { } }
    readonly Pty pty;
    public DmsErrorTests(Pty pty) { this.pty = pty; }

    /// <summary>
    /// A new connect description on each use, all naming the fixture's port, so every fact opens
    /// the same pseudo-terminal.
    /// </summary>
    clsComConnect Link => new() { ConnectString = pty.Port, comType = ComUtil.eComTypes.RS232 };

    /// <summary>What TxRxCLI sends for getConfig when no echo comes: the command, then stop and the command twice.</summary>
    static readonly string[] Sent = { "/getConfig\n", "/stop\n", "/getConfig\n", "/stop\n", "/getConfig\n" };

    [Fact]
    public async Task TxRxCLI_NoReplyRetriesThenErr()
    {
        clsDMS dms = new(Link);
        Assert.True(await dms.Com.Open());
        Assert.True((await dms.TxRxCLI("getConfig")).Err);
        // The device side never answers, so the five lines in Sent must be all the program writes
        // before it reports the error.
        Assert.Equal(Sent, Enumerable.Range(0, 5).Select(_ => pty.DeviceReadLine()));
        await dms.Com.Close();
    }

    [Fact]
    public async Task TxRxCLI_StreamWithoutTheEchoEndsInErr()
    {
        clsDMS dms = new(Link);
        Assert.True(await dms.Com.Open());
        using CancellationTokenSource stream = new(8000);
        // Acts as a streaming sensor: a reading every 20 ms for up to 8 s, but never the getConfig
        // echo.
        Task device = Task.Run(async () => { while (!stream.IsCancellationRequested) { pty.DeviceWrite("T signal 1\n"); await Task.Delay(20); } });
        Stopwatch sw = Stopwatch.StartNew();
        bool err = (await dms.TxRxCLI("getConfig")).Err;
        long ms = sw.ElapsedMilliseconds;
        stream.Cancel();
        await device;
        await Task.Delay(100);
        await dms.Com.Close();
        Assert.Equal(Sent, Enumerable.Range(0, 5).Select(_ => pty.DeviceReadLine()));
        // The error must come within 5 s, well before the stream ends, so arriving readings must
        // not keep TxRxCLI waiting.
        Assert.True(err && ms < 5000, ms.ToString());
    }

    [Fact]
    public async Task SetCal_WithTheIPOptionClosesThePointsQuote()
    {
        clsDMS dms = new(Link);
        Assert.True(await dms.Com.Open());
        // An IP option is put in the config; the check is that the setCal points string still ends
        // with its closing quote when it is present.
        dms.C.listToConfig(Util.lineSplit("getConfig calTableMax 4 IP 192.168.4.7"), true);
        dms.CalNew.Cal = new clsCalTable() { Slot = 2, Descr = "ip" };
        foreach (int mm in new[] { 1, 2, 3 }) dms.CalNew.Cal.AddPnt(new clsCalPnt() { Distance = new DistUOM(mm, E_UOM.mm), signal = mm, snr = 1 });
        dms.CalNew.send = true;
        Task<bool> set = dms.SetCal();
        string line;
        // Echoes each command without its slash so that TxRxCLI finds its first token, until
        // setCal arrives or the read comes back empty; line keeps that setCal command for the
        // final check.
        while (!(line = pty.DeviceReadLine()).StartsWith("/setCal") && line != "") { pty.DeviceWrite(line.Trim('/', '\n') + "\n"); }
        pty.DeviceWrite("setCal calTable 2\n");
        bool ok = await set;
        await dms.Com.Close();
        Assert.True(ok);
        // The three points (1, 2 and 3 mm, signal equal to distance, snr 1) become "d s n"
        // triples, with a leading space inside the quote.
        Assert.EndsWith(" points \" 1 1 1 2 2 1 3 3 1\"\n", line);
    }

    [Fact]
    public async Task Home_FailedHomeReportsFalse()
    {
        clsStage stage = new() { Com = new clsCom(Link) };
        Assert.True(await stage.Com.Open());
        Task<bool> home = stage.Home(false);
        Assert.Equal("HOME\n", pty.DeviceReadLine());
        // An ERR reply to HOME must make Home report false.
        pty.DeviceWrite("ERR limit\n");
        bool homed = await home;
        await stage.Com.Close();
        Assert.False(homed);
    }

    [Fact]
    public void LstToCalTble_MalformedCodes()
    {
        // Expected codes: 4 for a slot that is not a number, 5 for an empty description, 8 for a
        // point list of four tokens.
        Assert.Equal(4, clsDMS.LstToCalTble(Util.lineSplit("getCal calTable x"), E_UOM.mm, out _));
        Assert.Equal(5, clsDMS.LstToCalTble(Util.lineSplit("getCal calTable 1 descr \"\""), E_UOM.mm, out _));
        Assert.Equal(8, clsDMS.LstToCalTble(Util.lineSplit("getCal calTable 1 points \"1 2 3 4\""), E_UOM.mm, out _));
        Assert.Equal(0, clsDMS.LstToCalTble(Util.lineSplit("getCal calTable 2 descr \"a b\" points \"1 2 3 4 5 6\""), E_UOM.mI, out clsCalTable cal));
        // Six tokens make two points, and their distances carry the unit passed in, mI, not mm.
        Assert.Equal((2, "a b", 2, E_UOM.mI), (cal.Slot, cal.Descr, cal.Pnts.Count, cal.Pnts[1].Distance.UOM));
    }
}
