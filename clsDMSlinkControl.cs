/*
 * Links a clsDMS device to WinForms controls inside a container and keeps the two in step. Init
 * stores the device and container, has both nested classes look up their controls by name parts
 * ending in Xsuffix, and loads the device configuration into the config controls. Each
 * update_Controls call first shows the newest telemetry packet in the display labels and bars. It
 * then writes the config controls' values back into the device configuration.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using static FTD2XX_NET.FTDI;
using static SelleLin.ComUtil;
using static SelleLin.Util;
using static SelleLin.X_tagBtn;
using static SelleLin.X_tagCmb;
using static SelleLin.X_tagUD;

namespace SelleLin
{
    /// <summary>
    /// One instance serves one device and one set of controls; the Xsuffix passed to Init selects
    /// which named set is used.
    /// </summary>
    public class clsDMSlinkControl
    {

        #region ########-Link/Update Container-########
        /// <summary>
        /// Display half; its control references persist between Init calls and are passed back to
        /// the lookup.
        /// </summary>
        clsTtolabel TtoLbl { get; set; } = new clsTtolabel();
        public clsConfigControl ConfigCntr { get; set; } = new clsConfigControl();
        public clsDMSlinkControl(clsDMS? dms = null, Control? container = null, string Xsuffix = "")
        {
            Init(dms, container, Xsuffix);
        }
        /// <summary>
        /// Display first, then configuration. It always returns true, so whether a packet was
        /// actually shown is not reported.
        /// </summary>
        public async Task<bool> update_Controls()
        {
            await TtoLbl.Ttocntr(DMS);
            ConfigCntr.cntrToC(DMS);
            return true;
        }
        /// <summary>
        /// A null argument keeps the device or container set earlier; nothing is linked until both
        /// have been set.
        /// </summary>
        public void Init(clsDMS? dms = null, Control? container = null, string Xsuffix = "")
        {
            if (dms != null) DMS = dms;
            if (container != null) Container = container;
            if (DMS == null || Container == null) return;
            // Controls are looked up in the stored container and filled from the stored device, so
            // a call that passes only one of them links with the one set earlier.
            TtoLbl.linkDisplayControls(Container, Xsuffix);
            ConfigCntr.linkConfigControls(Container, Xsuffix);
            ConfigCntr.init(DMS);
        }
        /// <summary>
        /// Both start as null despite the non-nullable type. Until Init sets them, update_Controls
        /// passes null to both halves, and their null branches run instead.
        /// </summary>
        clsDMS DMS { get; set; } = null!;
        Control Container { get; set; } = null!;
        #endregion

        #region ########-Ttolabel-########
        /// <summary>
        /// Holds the telemetry display controls. Any field can stay null when its control is not
        /// found, and every use checks for that.
        /// </summary>
        class clsTtolabel
        {
            public Label? temp { get; set; }
            public ProgressBar? tempPrb { get; set; }
            public Label? signal { get; set; }
            public Label? snr { get; set; }
            public Label? snr100 { get; set; }
            public ProgressBar? snr100Prb { get; set; }
            public Label? distn { get; set; }
            public Label? distnC { get; set; }
            public Label? distf { get; set; }
            public Label? distfC { get; set; }
            public Label? tareN { get; set; }
            public Label? tareF { get; set; }
            public Label? snrp { get; set; }
            public Label? num { get; set; }
            public Label? den { get; set; }
            public Label? batChg { get; set; }
            public Label? rssi { get; set; }
            public Label? angleX { get; set; }
            public Label? angleY { get; set; }
            public Label? gX { get; set; }
            public Label? gY { get; set; }
            public Label? gZ { get; set; }
            /// <summary>
            /// Each control is requested from FindCntr with a type prefix, a name part ending in
            /// Xsuffix, and a current field value as the last argument.
            /// </summary>
            public void linkDisplayControls(Control container, string Xsuffix = "")
            {
                temp = Util.FindCntr(container, "lbl", "_temp" + Xsuffix, temp) as Label;
                tempPrb = Util.FindCntr(container, "prb", "_temp" + Xsuffix, temp) as ProgressBar;
                signal = Util.FindCntr(container, "lbl", "_signal" + Xsuffix, signal) as Label;
                snr = Util.FindCntr(container, "lbl", "_snr" + Xsuffix, snr) as Label;
                snr100 = Util.FindCntr(container, "lbl", "_snr100" + Xsuffix, snr100) as Label;
                snr100Prb = Util.FindCntr(container, "prb", "_snr100" + Xsuffix, snr100) as ProgressBar;
                distn = Util.FindCntr(container, "lbl", "_distn" + Xsuffix, distn) as Label;
                distnC = Util.FindCntr(container, "lbl", "_distnC" + Xsuffix, distnC) as Label;
                distf = Util.FindCntr(container, "lbl", "_distf" + Xsuffix, distf) as Label;
                distfC = Util.FindCntr(container, "lbl", "_distfC" + Xsuffix, distfC) as Label;
                tareN = Util.FindCntr(container, "lbl", "_tareN" + Xsuffix, tareN) as Label;
                tareF = Util.FindCntr(container, "lbl", "_tareF" + Xsuffix, tareF) as Label;
                snrp = Util.FindCntr(container, "lbl", "_snrp" + Xsuffix, snrp) as Label;
                num = Util.FindCntr(container, "lbl", "_num" + Xsuffix, num) as Label;
                den = Util.FindCntr(container, "lbl", "_den" + Xsuffix, den) as Label;
                batChg = Util.FindCntr(container, "lbl", "_batChg" + Xsuffix, batChg) as Label;
                rssi = Util.FindCntr(container, "lbl", "_rssi" + Xsuffix, rssi) as Label;
                angleX = Util.FindCntr(container, "lbl", "_angleX" + Xsuffix, angleX) as Label;
                angleY = Util.FindCntr(container, "lbl", "_angleY" + Xsuffix, angleY) as Label;
                gX = Util.FindCntr(container, "lbl", "_gX" + Xsuffix, gX) as Label;
                gY = Util.FindCntr(container, "lbl", "_gY" + Xsuffix, gY) as Label;
                gZ = Util.FindCntr(container, "lbl", "_gZ" + Xsuffix, gZ) as Label;
            }
            #region ########-update-########
            /// <summary>
            /// Gets the latest DMS_T packet and updates controls
            /// </summary>
            public async Task<bool> Ttocntr(clsDMS dms)
            {
                // With no device, a cleared packet is shown against a fresh clsDMS, so the labels
                // get reset values.
                clsT t = new clsT();
                if (dms == null)
                {
                    dms = new clsDMS();
                    t.Clear();
                }
                else
                {
                    // Waits up to 500 for the newest packet without taking it from the queue, so
                    // other readers still see it; without one the labels keep what they show.
                    var peek = await dms.qTlast.Reader.X_TryPeek(500);
                    if (!peek.Item1) { return false; }
                    t = peek.Item2;
                }
                // Distances and tares are formatted in the unit of measure held in the device
                // configuration.
                clsUOM.E_UOM uom = dms.C.uom.Val;
                temp?.X_TextFast(t.temp.X_toStr(5));
                // Kept within the bar's range because setting Value outside it throws.
                if (tempPrb != null) tempPrb.Value = Math.Max(tempPrb.Minimum, Math.Min(tempPrb.Maximum, (int)t.temp));
                signal?.X_TextFast(t.signal.X_toStr(8));
                snr?.X_TextFast(t.snr.ToString());
                snr100?.X_TextFast(t.snr100.X_toStr(5));
                if (snr100Prb != null) snr100Prb.Value = Math.Min(snr100Prb.Maximum, (int)t.snr100);
                distn?.X_TextFast(t.distn.ToStr(uom, 8));
                distnC?.X_TextFast(t.distnC.ToStr(uom, 8));
                distf?.X_TextFast(t.distf.ToStr(uom, 8));
                distfC?.X_TextFast(t.distfC.ToStr(uom, 8));
                tareN?.X_TextFast(t.tareN.ToStr(uom, 8));
                tareF?.X_TextFast(t.tareF.ToStr(uom, 8));
                snrp?.X_TextFast(t.snrp.X_toStr(6));
                num?.X_TextFast(t.num.ToString());
                den?.X_TextFast(t.den.ToString());
                batChg?.X_TextFast(t.batChg.ToString());
                rssi?.X_TextFast(t.rssi.ToString());
                // Colours the RSSI label from the same reading that was just written to it.
                Util.RSSItoColor(t.rssi, rssi);
                angleX?.X_TextFast(t.angleX.X_toStr(4));
                angleY?.X_TextFast(t.angleY.X_toStr(4));
                gX?.X_TextFast(t.gX.X_toStr(8));
                gY?.X_TextFast(t.gY.X_toStr(8));
                gZ?.X_TextFast(t.gZ.X_toStr(8));
                return true;
            }
            #endregion
        }
        #endregion

        #region ########-ConfigControl-########
        /// <summary>
        /// Holds the configuration controls: init loads them from the device, and cntrToC writes
        /// them back.
        /// </summary>
        public class clsConfigControl
        {
            public ComboBox? cmbAvg { get; set; }
            public ComboBox? cmbCals { get; set; }
            public ComboBox? cmbCalsDisplay { get; set; }
            public TextBox? txtGain { get; set; }
            public TrackBar? trbGain { get; set; }
            public Label? lblDpeak { get; set; }
            public ComboBox? cmbUOM { get; set; }            
            public TextBox? txtSetTemp { get; set; }
            public TrackBar? trbSetTemp { get; set; }
            /// <summary>
            /// The explicit casts throw if a control found under one of these names is of another
            /// type.
            /// </summary>
            public void linkConfigControls(Control container, string Xsuffix = "")
            {
                cmbAvg = (ComboBox?)Util.FindCntr(container, "cmb", "_avg" + Xsuffix, null);
                cmbCals = (ComboBox?)Util.FindCntr(container, "cmb", "_cals" + Xsuffix, null);
                cmbCalsDisplay = (ComboBox?)Util.FindCntr(container, "cmb", "_calsDisplay" + Xsuffix, null);
                txtGain = (TextBox?)Util.FindCntr(container, "txt", "_gain" + Xsuffix, null);
                trbGain = (TrackBar?)Util.FindCntr(container, "trb", "_gain" + Xsuffix, null);
                lblDpeak = (Label?)Util.FindCntr(container, "lbl", "_Dpeak" + Xsuffix, null);
                cmbUOM = (ComboBox?)Util.FindCntr(container, "cmb", "_uom" + Xsuffix, null);
                txtSetTemp = (TextBox?)Util.FindCntr(container, "txt", "_setTemp" + Xsuffix, null);
                trbSetTemp = (TrackBar?)Util.FindCntr(container, "trb", "_setTemp" + Xsuffix, null);
            }
            /// <summary>
            /// With no device, the KeyDown handler is detached and every control is emptied. With a
            /// device, the controls are filled from its configuration.
            /// </summary>
            public void init(clsDMS? dms) 
            {
                if (dms == null)
                {
                    if (txtGain != null) txtGain.KeyDown -= Util.TextBox_KeyDown;
                    if (txtSetTemp != null) txtSetTemp.KeyDown -= Util.TextBox_KeyDown;
                    cmbCals?.Items.Clear();
                    cmbCalsDisplay?.Items.Clear();
                    cmbAvg?.Items.Clear();
                    if (txtGain != null) txtGain.Text = "";
                    if (trbGain != null) trbGain.Value = 0;
                    if (lblDpeak != null) lblDpeak.Text = "";
                    // Even without a device, the unit box is loaded with mm as the default, so it
                    // keeps a usable list.
                    if (cmbUOM != null) clsUOM.cmbLoad(cmbUOM, clsUOM.E_UOM.mm);
                    if (txtSetTemp != null) txtSetTemp.Text = "";
                    if (trbSetTemp != null) trbSetTemp.Value = 0;
                    return;
                }
                // Removing the handler before adding it leaves exactly one copy however often init
                // runs. The exact type check skips TextBox subclasses.
                if (txtGain!=null && txtGain.GetType() == typeof(TextBox))
                {
                    txtGain.KeyDown -= Util.TextBox_KeyDown;
                    txtGain.KeyDown += Util.TextBox_KeyDown;
                }
                if (txtSetTemp != null && txtSetTemp.GetType() == typeof(TextBox))
                {
                    txtSetTemp.KeyDown -= Util.TextBox_KeyDown;
                    txtSetTemp.KeyDown += Util.TextBox_KeyDown;
                }
                cmbCals?.X_getTagCmb();
                cmbCalsDisplay?.X_getTagCmb();
                cmbAvg?.X_getTagCmb();
                dms.CalTablesToComboBox(cmbCals);
                dms.CalTablesToComboBox(cmbCalsDisplay);
                dms.C.cmbAvgLoad(cmbAvg);
                if (txtGain != null) txtGain.Text = dms.C.gain.Val.ToString();
                // TrackBar.Value throws outside Minimum to Maximum, so the configured gain must
                // lie within the bar's range; the same holds for setTemp below.
                if (trbGain != null) trbGain.Value = dms.C.gain.Val;
                if (lblDpeak != null) lblDpeak.Text = dms.C.Dpeak.Val.X_toStr(8);
                if (cmbUOM != null)
                {
                    // The unit list is loaded before the configured unit is selected, so the
                    // selection can find a matching item.
                    clsUOM.cmbLoad(cmbUOM, clsUOM.E_UOM.mm);
                    cmbUOM.SelectedItem = dms.C.uom.Val;
                }
                if (txtSetTemp != null) txtSetTemp.Text = dms.C.setTemp.Val.ToString();
                if (trbSetTemp != null) trbSetTemp.Value = dms.C.setTemp.Val;
            }
            #region ########-CtoCntr-########
            /// <summary>
            /// Updates the _config member from the controls
            /// </summary>
            public void cntrToC(clsDMS? dms)
            {
                // With no device, the controls are emptied rather than read.
                if (dms == null)
                {
                    cmbAvg?.Items.Clear();
                    cmbCals?.Items.Clear();
                    txtGain?.Clear();
                    if (lblDpeak != null) lblDpeak.Text = "";
                    if (trbGain != null) trbGain.Value = 0;
                    txtSetTemp?.Clear();
                    if (trbSetTemp != null) trbSetTemp.Value = 0;
                    return;
                }
                //cmb
                if (cmbAvg != null && !cmbAvg.DroppedDown && cmbAvg.SelectedIndex >= 0)
                    if (cmbAvg.SelectedItem != null)
                        dms.C.avg.ValW = ((clsConfig.clsCmbAvg)cmbAvg.SelectedItem).avg;
                if (cmbCals != null && !cmbCals.DroppedDown)
                {
                    if (cmbCals.SelectedItem != null)
                    {
                        // The selected table is stored in the configuration by its Slot, not as
                        // the object.
                        clsCalTable ct = (clsCalTable)cmbCals.SelectedItem;
                        if (ct != null) dms.C.calTable.ValW = ct.Slot;
                    }
                }
                // The text box step runs before the trackbar assignment, so when both controls
                // exist the trackbar's value is assigned to gain last.
                if (txtGain != null) txtGain.X_DisplayLoop_toInt(dms.C.gain);
                if (trbGain != null) dms.C.gain.ValW = trbGain.Value;
                if (cmbUOM != null && !cmbUOM.DroppedDown)
                {
                    // The selected item is unboxed to E_UOM, so the box must hold unit values like
                    // those init loads.
                    if (cmbUOM.SelectedItem != null) dms.C.uom.ValW = (clsUOM.E_UOM)cmbUOM.SelectedItem;
                }
                // As with gain, the set-temperature text box is handled first and the trackbar
                // value is assigned after it.
                if (txtSetTemp != null) txtSetTemp.X_DisplayLoop_toInt(dms.C.setTemp);
                if (trbSetTemp != null) dms.C.setTemp.ValW = trbSetTemp.Value;                
            }
            #endregion
        }
        #endregion

    }

}
