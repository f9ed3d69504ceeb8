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

    public static async Task<clsStage> Stage()
    {
        clsStage stage = new();
        Assert.True(await stage.Init(new clsComConnect() { ConnectString = StagePort, comType = ComUtil.eComTypes.RS232 }));
        return stage;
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
