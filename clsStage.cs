using System.Diagnostics;
using System.Globalization;
using static SelleLin.clsUOM;

namespace SelleLin;

/// <summary>
/// Motion stage on a serial link, driven by a plain ASCII command set, one line each way:
/// "HOME" and "MOVE &lt;mm&gt;" answer "OK" (or "ERR ..."), "POS?" answers "POS &lt;mm&gt;",
/// "DONE?" answers "DONE 1" when the stage stands still and "DONE 0" while it moves.
/// </summary>
public class clsStage : Stage_old {

    public override string StageType() { return "ASCII"; }

    /// <summary>
    /// Opens the link and checks that a stage answers a position query; otherwise it closes again.
    /// </summary>
    public override async Task<bool> Init(clsComConnect com) {
        ComCon = com;
        Com = new clsCom(com);
        if (!await Com.Open()) { return false; }
        if (!(await Query("POS?")).StartsWith("POS ")) { await Com.Close(); return false; }
        return true;
    }

    public override async Task<bool> HomeX() {
        if (await Query("HOME") != "OK") { return false; }
        return await Wait(60000);
    }

    /// <summary>
    /// Polls until the stage reports that it stands still; false when maxWait_ms passes first.
    /// </summary>
    public override async Task<bool> Wait(int maxWait_ms) {
        Stopwatch sw = Stopwatch.StartNew();
        while (sw.ElapsedMilliseconds < maxWait_ms) {
            if (await Query("DONE?") == "DONE 1") { return true; }
            await Task.Delay(20);
        }
        return false;
    }

    public override async Task<bool> GotoDist(double dist, clsUOM.E_UOM uom) {
        string mm = UOMconvert(dist, uom, E_UOM.mm).ToString("0.######", CultureInfo.InvariantCulture);
        if (await Query("MOVE " + mm) != "OK") { return false; }
        return await Wait(60000);
    }

    /// <summary>
    /// The stage position in mm; NaN when the stage does not answer.
    /// </summary>
    public override async Task<clsUOM.DistUOM> ReadDist() {
        string rtn = await Query("POS?");
        if (!rtn.StartsWith("POS ") || !double.TryParse(rtn.Substring(4), NumberStyles.Float, CultureInfo.InvariantCulture, out double mm)) {
            mm = double.NaN;
        }
        return new DistUOM(mm, E_UOM.mm);
    }

    async Task<string> Query(string cmd) {
        Com.RXclear();
        if (Com.WriteLn(cmd) != 0) { return ""; }
        return await Com.ReadLn();
    }
}
