using static SelleLin.clsUOM;

namespace SelleLin;

/// <summary>
/// Base for stage drivers: subclasses supply connection, homing, waiting and distance moves; this
/// class adds the user-prompted homing sequence and mil shortcuts.
/// </summary>
public abstract class Stage_old {

    public clsComConnect ComCon = new();
    public clsCom Com { get; set; } = new();

    public bool FullRange { get; set; } = true;

    public enum E_stageType {
        none,
        NEAT,
        AIR,
        NEWPORT
    }

    public abstract string StageType();

    public abstract Task<bool> Init(clsComConnect com);
    public async Task<bool> Init() {
        return await Init(this.ComCon);
    }

    public async Task<bool> Init(ComboBox cmbStageCom) {
        // No port selected means no connection attempt, reported as a failed init.
        if (cmbStageCom.SelectedItem == null) { return false; };
        return await Init((clsComConnect)cmbStageCom.SelectedItem);
    }

    public async Task<bool> Home(bool Warn) {
        return await Home(Warn, 0);
    }

    /// <summary>
    /// Returns false whenever the user cancels a prompt or a home fails; a MaxDist of zero or
    /// less skips the max-distance excursion and only homes.
    /// </summary>
    public async Task<bool> Home(bool Warn, double MaxDist) {

        DialogResult dlgres = DialogResult.OK;

        // move stage to home position
        if (Warn) {
            dlgres = MessageBox.Show("Stage will now move to home position.\r\nLoosen sensor tip to prevent damage.", "", MessageBoxButtons.OKCancel);
        }
        if (dlgres == DialogResult.Cancel) { return false; }

        // A failed home ends the sequence, so the stage never goes on to the max-distance step.
        if (!await this.HomeX()) { return false; }

        // move stage to max dist position
        if (MaxDist > 0) {
            dlgres = MessageBox.Show("Move to Max Distance?", "", MessageBoxButtons.YesNoCancel);
            if (dlgres == DialogResult.Cancel) { return false; }
            if (dlgres == DialogResult.Yes) {

                await GotoMills(MaxDist);
                double Dist = await ReadMils();

                // move stage to home position
                dlgres = MessageBox.Show("Stage will now move to home position.\r\nLoosen sensor tip to prevent damage.\r\nStage distance = " + Dist.ToString("###,##0.000"), "", MessageBoxButtons.OKCancel);
                if (dlgres == DialogResult.Cancel) { return false; }
                // The stage is homed again after the excursion so the sequence always ends at home
                // unless cancelled or the home fails.
                if (!await this.HomeX()) { return false; }
            }
        }
        return true;
    }

    public async Task<bool> GotoDist(DistUOM distUOM) {
        return await GotoDist(distUOM.Scalar, distUOM.UOM);
    }

    public async Task<bool> GotoMills(double mI) {
        return await GotoDist(mI, E_UOM.mI);
    }

    public async Task<double> ReadMils() {
        return (await ReadDist()).ToDbl(E_UOM.mI);
    }


    public abstract Task<bool> HomeX();
    public abstract Task<bool> Wait(int maxWait_ms);
    public abstract Task<bool> GotoDist(double dist, clsUOM.E_UOM uom);
    public abstract Task<clsUOM.DistUOM> ReadDist();
};
