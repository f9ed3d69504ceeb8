/*
 * Exercises the program's library code without the bench sensor: distance units and their parsing,
 * the splitting of device command lines, the config model that turns edited values into set
 * commands, JSON settings persistence, the registry startup entry, combo-box mirroring on the
 * shared UI loop thread, and the serial class against a pseudo-terminal. Several classes repoint
 * or reset static state such as INI's paths and values, the registry and the shared loop thread,
 * so the assembly attribute runs the tests one at a time.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static SelleLin.clsUOM;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelleLin.Tests;

public class UomTests
{
    [Fact]
    public void Conversions_KeepTheLeftUnit()
    {
        // 2 inch times 25.4 gives 50.8 mm, checked to nine decimal places.
        Assert.Equal(50.8, new DistUOM(2, E_UOM.inch).ToDbl(E_UOM.mm), 9);
        // Half an mI comes out at 0.0127 mm, so one mI is 0.0254 mm, a thousandth of an inch.
        Assert.Equal(0.0127, new DistUOM(0.5, E_UOM.mI).ToDbl(E_UOM.mm), 9);
        // The sum takes the left operand's unit: 0.5 inch becomes 12.7 mm and adds to 1 mm, giving
        // 13.7 mm.
        DistUOM sum = new DistUOM(1, E_UOM.mm) + new DistUOM(0.5, E_UOM.inch);
        Assert.Equal(E_UOM.mm, sum.UOM);
        Assert.Equal(13.7, sum.Scalar, 9);
        // The comparison converts across units: 1 inch is 25.4 mm, which is more than 25 mm.
        Assert.True(new DistUOM(1, E_UOM.inch) > new DistUOM(25, E_UOM.mm));
        // The expected text is eight characters long with the last digit rounded up, not cut.
        Assert.Equal("12.34568", new DistUOM(12.345678, E_UOM.mm).ToStr(E_UOM.mm, 8));
    }

    [Fact]
    public void DistUOMstr_ReadsNumberAndUnit()
    {
        // A unit written in the text wins over the default given as the second argument.
        DistUOM d = DistUOMstr("12.5 mm", E_UOM.mI);
        Assert.Equal((12.5, E_UOM.mm), (d.Scalar, d.UOM));
        Assert.Equal(-12.5, DistUOMstr("-12.5 mm", E_UOM.mI).Scalar);
        // The long spelling "milliinch" parses to mI.
        Assert.Equal(E_UOM.mI, DistUOMstr("500 milliinch", E_UOM.mm).UOM);
        Assert.Equal(E_UOM.inch, DistUOMstr("2 inch", E_UOM.mm).UOM);
        // With no unit in the text the default unit is used as it is.
        d = DistUOMstr("7", E_UOM.micron);
        Assert.Equal((7.0, E_UOM.micron), (d.Scalar, d.UOM));
    }
}

public class UtilTests
{
    [Fact]
    public void LineSplit_KeepsQuotedGroups()
    {
        // Quoted groups stay one item with the quotes removed; a quote left open takes the rest of
        // the line, leading space included.
        Assert.Equal(new[] { "setCal", "descr", "my cal", "points", " 1 2 3" },
            Util.lineSplit("setCal descr \"my cal\" points \" 1 2 3"));
        // Runs of spaces and spaces at either end give no items, while a pair of quotes gives an
        // empty item.
        Assert.Equal(new[] { "descr", "", "gain", "4" }, Util.lineSplit("  descr \"\"   gain 4 "));
        // keyToValInt returns the integer that follows the key in the split list.
        Assert.Equal(1042, Util.keyToValInt("serial", Util.lineSplit("getConfig gain 3 serial 1042")));
        // A key that is absent yields 0.
        Assert.Equal(0, Util.keyToValInt("serial", Util.lineSplit("getConfig gain 3")));
    }

    [Fact]
    public void InRange_EitherOrder()
    {
        // The bounds may come in either order; 5 counts as inside both 10..1 and 1..10.
        Assert.True(Util.InRange(5, 10, 1));
        Assert.True(Util.InRange(5, 1, 10));
        Assert.False(Util.InRange(11, 10, 1));
    }
}

public class ConfigTests
{
    [Fact]
    public void PendingWrites_BuildSetCommandsUntilReadBack()
    {
        // listToConfig returns 0 for a parsed getConfig reply, 1 for a line that is no getConfig
        // reply and 2 for a value that fails to parse.
        clsConfig C = new();
        Assert.Equal(0, C.listToConfig(Util.lineSplit("getConfig serial 7 gain 3 uom mm calTableAvail \"1 2\" Dpeak 1.5"), true));
        // Each key fills its typed field: integers, the unit enum, the quoted string as one value
        // and a double.
        Assert.Equal((7, 3, E_UOM.mm, "1 2", 1.5), (C.serial.Val, C.gain.Val, C.uom.Val, C.calTableAvail.Val, C.Dpeak.Val));
        // Writing the value just read back creates no pending write.
        C.gain.ValW = 3;
        C.setTemp.ValW = 40;        // not reported by the device: never sent
        Assert.False(C.configWrPending());
        C.gain.ValW = 5;
        // Only the changed field reported by the device goes into the set command.
        Assert.Equal(new[] { "setConfig gain 5" }, C.strBldSetCmd());
        // Once the device reports the written value, nothing is left pending.
        Assert.Equal(0, C.listToConfig(Util.lineSplit("getConfig serial 7 gain 5"), true));
        Assert.False(C.configWrPending());
        // uom was absent from the latest reply, so it no longer counts as available.
        Assert.False(C.uom.Avail);
        Assert.Equal(1, C.listToConfig(Util.lineSplit("T signal 1"), true));
        Assert.Equal(2, C.listToConfig(Util.lineSplit("getConfig gain x"), true));
    }
}

public class IniTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own directory, and Dispose
    /// deletes it.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), "iniTest" + Guid.NewGuid().ToString("N"));
    public IniTests()
    {
        // The static paths and values are pointed at the temporary directory and reset, so no test
        // sees settings left by another.
        INI.path_LocalAppsWelralor = dir;
        INI.INIfileName = Path.Combine(dir, "settings.ini");
        INI.Vals = new INI.clsINIvals();
    }
    public void Dispose() { if (Directory.Exists(dir)) Directory.Delete(dir, true); }

    [Fact]
    public void GetINI_ReplacesACorruptFile()
    {
        Directory.CreateDirectory(dir);
        // The file holds text that is not valid JSON.
        File.WriteAllText(INI.INIfileName, "{ not json");
        INI.Vals.DMScom = "COM7";
        // The in-memory values survive reading the corrupt file, and getINI writes them over it,
        // as the next two checks show.
        INI.getINI();
        Assert.Equal("COM7", INI.Vals.DMScom);
        Assert.Equal("COM7", INI.LoadFromJsonFile().DMScom);
    }

    [Fact]
    public void SaveToJsonFile_LoadFromJsonFile_RoundTrip()
    {
        Directory.CreateDirectory(dir);
        string file = Path.Combine(dir, "copy.json");
        INI.clsINIvals vals = new() { DMScom = "ttyUSB40" };
        vals.F.stageType = clsStage.E_stageType.NEAT;
        // The round trip also covers the nested F object's enum field.
        INI.SaveToJsonFile(vals, file);
        INI.clsINIvals back = INI.LoadFromJsonFile(file);
        Assert.Equal(("ttyUSB40", clsStage.E_stageType.NEAT), (back.DMScom, back.F.stageType));
    }
}

public class FormHelperTests
{
    [Fact]
    public void StartupManager_AddCheckRemove()
    {
        // Windows always has the Run key; Mono's registry starts without it.
        Registry.CurrentUser.CreateSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run")!.Dispose();
        StartupManager.AddToStartup("startupTest", "/usr/bin/example");
        Assert.True(StartupManager.IsInStartup("startupTest"));
        StartupManager.RemoveFromStartup("startupTest");
        Assert.False(StartupManager.IsInStartup("startupTest"));
        // A second removal of a name that is gone has to pass without an exception.
        StartupManager.RemoveFromStartup("startupTest");
    }

    [Fact]
    public void Mirror_KeepsCombosInStep() => Ui.Run(async () =>
    {
        ComboBox a = new(), b = new();
        foreach (ComboBox c in new[] { a, b }) c.Items.AddRange(new object[] { "x", "y", "z" });
        // Selecting an index in either box moves the other box to the same index.
        new clsMirror().setupComboBoxSync(a, b);
        a.SelectedIndex = 2;
        Assert.Equal(2, b.SelectedIndex);
        b.SelectedIndex = 1;
        Assert.Equal(1, a.SelectedIndex);
    });
}

public class SerialTests : IClassFixture<SerialTests.Pty>
{
    /// <summary>
    /// One pty pair on /dev/ttyUSB50 serves every test in this class through the class fixture.
    /// </summary>
    public class Pty : PtyPair { public Pty() : base("/dev/ttyUSB50") { } }
    readonly Pty pty;
    public SerialTests(Pty pty) { this.pty = pty; }

    [Fact]
    public async Task ClsCom_WritesLinesAndSplitsRepliesAtCrLf()
    {
        clsCom com = new(new clsComConnect() { ConnectString = pty.Port, comType = ComUtil.eComTypes.RS232 });
        Assert.True(await com.Open());
        // WriteLn returns 0 once the write succeeds and appends a single LF.
        Assert.Equal(0, com.WriteLn("/getConfig"));
        Assert.Equal("/getConfig\n", pty.DeviceReadLine());
        // CRLF, lone CR and lone LF each end one line, and CRLF gives no empty line between A and
        // B.
        pty.DeviceWrite("A\r\nB\rC\n");
        Assert.Equal(new[] { "A", "B", "C" }, new[] { await com.ReadLn(), await com.ReadLn(), await com.ReadLn() });
        // With nothing left to read, ReadLn returns an empty string.
        Assert.Equal("", await com.ReadLn());
        await com.Close();
        Assert.Equal(clsCom.E_OpenState.Closed, com.openState);
        // After Close, WriteLn reports failure with 1.
        Assert.Equal(1, com.WriteLn("late"));
    }
}
