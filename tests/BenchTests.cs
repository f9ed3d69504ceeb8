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
    static readonly string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/bench/bench.sh"));

    public Bench() { Assert.Equal(0, Script("start")); }
    public void Dispose() { Script("stop"); }

    static int Script(string verb)
    {
        ProcessStartInfo psi = new("bash", $"{script} {verb}") { UseShellExecute = false };
        psi.EnvironmentVariables["BENCH_SENSOR_PORT"] = SensorPort;
        psi.EnvironmentVariables["BENCH_STAGE_PORT"] = StagePort;
        psi.EnvironmentVariables["BENCH_DIR"] = "/tmp/benchtest";
        Process p = Process.Start(psi)!;
        p.WaitForExit();
        return p.ExitCode;
    }

    public static clsDMS Sensor() => new(new clsComConnect() { Name = "bench", ConnectString = SensorPort, comType = ComUtil.eComTypes.RS232 }) { MsgBoxError = false };

    public static async Task<clsStage> Stage()
    {
        clsStage stage = new();
        Assert.True(await stage.Init(new clsComConnect() { ConnectString = StagePort, comType = ComUtil.eComTypes.RS232 }));
        return stage;
    }

    /// <summary>Syncs until a fresh target is queued and returns it.</summary>
    public static async Task<clsT> Target(clsDMS dms)
    {
        while (dms.qT.Reader.TryRead(out _)) { }
        for (int i = 0; i < 20; i++)
        {
            Assert.False((await dms.Sync()).Err);
            if (dms.qT.Reader.TryRead(out clsT t)) return t;
        }
        throw new Exception("no target");
    }
}

public class BenchTests : IClassFixture<Bench>
{
    [Fact]
    public async Task Sync_ReadsConfigTablesAndTheStageDistance()
    {
        clsStage stage = await Bench.Stage();
        Assert.True(await stage.GotoDist(new DistUOM(8, E_UOM.mm)));
        Assert.Equal(8.0, (await stage.ReadDist()).ToDbl(E_UOM.mm), 3);
        await stage.Com.Close();

        clsDMS dms = Bench.Sensor();
        Assert.False((await dms.Sync(ForceInit: true)).Err);
        Assert.Equal((1042, 4, E_UOM.mm), (dms.C.serial.Val, dms.C.calTableMax.Val, dms.C.uom.Val));
        Assert.True(dms.calsInitialized && dms.CalTables[1].Pnts.Count > 3);
        clsT t = await Bench.Target(dms);
        Assert.Equal(8.0, t.distnC.ToDbl(E_UOM.mm), 1);
        Assert.Equal(t.distnC.ToDbl(E_UOM.mm) - dms.C.tareN.Val, t.tareN.ToDbl(E_UOM.mm), 6);
        Assert.False((await dms.Stop()).Err);
        Assert.False(dms.streamOn);
        await dms.Com.Close();
    }

    [Fact]
    public async Task SetConfigAndTareReset_AreWrittenToTheSensor()
    {
        clsDMS dms = Bench.Sensor();
        await Bench.Target(dms);
        dms.C.avg.ValW = 16;
        Assert.False((await dms.Sync()).Err);
        Assert.Equal(16, dms.C.avg.Val);
        Assert.False(dms.C.configWrPending());

        dms.tareReset();
        await Bench.Target(dms);
        clsT t = await Bench.Target(dms);
        Assert.NotEqual(0, dms.C.tareN.Val);
        Assert.Equal(0, t.tareN.ToDbl(E_UOM.mm), 1);
        await dms.Com.Close();
    }

    [Fact]
    public async Task SetCal_UploadsATableThatGetCalReturns()
    {
        clsDMS dms = Bench.Sensor();
        await Bench.Target(dms);
        clsCalTable cal = new() { Slot = 3, Gain = 4, Descr = "upload test" };
        foreach (clsCalPnt p in dms.CalTables[1].Pnts.Take(10)) cal.AddPnt(p);
        dms.CalNew.Cal = cal;
        dms.CalNew.send = true;
        await Bench.Target(dms);
        Assert.False(dms.CalNew.sending);
        clsCalTable back = dms.CalTables[3];
        Assert.Equal(("upload test", 10), (back.Descr, back.Pnts.Count));
        Assert.Equal(cal.Pnts[9].Distance.ToDbl(), back.Pnts[9].Distance.ToDbl(), 4);
        Assert.Equal(cal.Pnts[9].signal, back.Pnts[9].signal, 4);
        await dms.Com.Close();
    }
}

public class DmsErrorTests : IClassFixture<DmsErrorTests.Pty>
{
    public class Pty : PtyPair { public Pty() : base("/dev/ttyUSB52") { } }
    readonly Pty pty;
    public DmsErrorTests(Pty pty) { this.pty = pty; }

    [Fact]
    public async Task TxRxCLI_NoReplyRetriesThenErr()
    {
        clsDMS dms = new(new clsComConnect() { ConnectString = pty.Port, comType = ComUtil.eComTypes.RS232 });
        Assert.True(await dms.Com.Open());
        Assert.True((await dms.TxRxCLI("getConfig")).Err);
        Assert.Equal("/getConfig\n", pty.DeviceReadLine());
        Assert.Equal("/stop\n", pty.DeviceReadLine());
        Assert.Equal("/getConfig\n", pty.DeviceReadLine());
        await dms.Com.Close();
    }

    [Fact]
    public void LstToCalTble_MalformedCodes()
    {
        Assert.Equal(4, clsDMS.LstToCalTble(Util.lineSplit("getCal calTable x"), E_UOM.mm, out _));
        Assert.Equal(5, clsDMS.LstToCalTble(Util.lineSplit("getCal calTable 1 descr \"\""), E_UOM.mm, out _));
        Assert.Equal(8, clsDMS.LstToCalTble(Util.lineSplit("getCal calTable 1 points \"1 2 3 4\""), E_UOM.mm, out _));
        Assert.Equal(0, clsDMS.LstToCalTble(Util.lineSplit("getCal calTable 2 descr \"a b\" points \"1 2 3 4 5 6\""), E_UOM.mI, out clsCalTable cal));
        Assert.Equal((2, "a b", 2, E_UOM.mI), (cal.Slot, cal.Descr, cal.Pnts.Count, cal.Pnts[1].Distance.UOM));
    }
}
