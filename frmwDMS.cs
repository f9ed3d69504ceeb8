/*
 * Runs the sensor program's main window. It loads the INI settings into the controls and writes
 * them back, and switches tab pages from the menu buttons. Several buttons start async loops that
 * run until the same button is pressed again: USB connect, WiFi scan and the factory terminal. A
 * press while X_InProg reports the button busy returns at once, and the running loop sees the
 * press through the button's tag (X_Canceled, X_Clicked). The row array dmsA is shared by the
 * connect, graph and calibration code, and row 1 is index 0. Port lists are filled by ComUtil's
 * scan and then set to the INI's ports.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace SelleLin
{
    public partial class frmwDMS : Form
    {
        #region --------------- fields ---------------
        clsDMS[] dmsA = new clsDMS[4];                                  //the rows; null where no sensor is connected
        Button[] btnMainA;                                              //menu buttons; [1..] only while sensors run
        /// <summary>
        /// One graph checkbox per row, in the same index order as dmsA.
        /// </summary>
        CheckBox[] chkGraph_RA;
        /// <summary>
        /// Tare labels of rows 1 to 4; lblDisplay_tareN0 is kept apart and only joins them when the
        /// constructor fetches the tags.
        /// </summary>
        Label[] lblDisplay_tareN_A;
        clsDMSlinkControl G_link_Admin = new clsDMSlinkControl();
        clsDMSlinkControl G_link_Fcal = new clsDMSlinkControl();
        /// <summary>
        /// Config, display and graph each get four link controls, one per row index of dmsA; admin
        /// and factory calibration get one each.
        /// </summary>
        clsDMSlinkControl[] G_link_ConfigA = { new(), new(), new(), new() };
        clsDMSlinkControl[] G_link_displayA = { new(), new(), new(), new() };
        clsDMSlinkControl[] G_link_GraphA = { new(), new(), new(), new() };
        /// <summary>
        /// Series R1 to R4 follow the row order; btnGraph_clear empties their points together with
        /// each row's history.
        /// </summary>
        Series[] G_serRx = { new("R1"), new("R2"), new("R3"), new("R4") };
        bool FcalInProg;
        bool WiFiConnected;
        /// <summary>Set by a WiFi connect: the scan press that ends it keeps the loop scanning.</summary>
        bool WiFiRescan;

        /// <summary>What dmsClose_Handler needs of the USB connect.</summary>
        struct clsDmsCloseCtx { public int dmsIndex; public Button btn; }
        /// <summary>What wifiDisconnect_Handler needs of the WiFi scan.</summary>
        struct clsWifiDisconnectCtx { public Button btn; }

        /// <summary>Calibration range presets per sensor model: near range and points, far range and points.</summary>
        static readonly (string model, string near, int nearCnt, string far, int farCnt)[] FcalModels =
        {
            ("wDMS", "500 mI", 51, "", 51),
        };
        #endregion

        public frmwDMS()
        {
            InitializeComponent();
            // Mono measures its default font smaller than the designer's 8x20 and would shrink the
            // window until the captions no longer fit; it keeps the designed layout instead. The
            // pages, drawn for a 707-high tab control, get the 32 px the menu and status rows leave short.
            SizeF cur = CurrentAutoScaleDimensions, designed = new SizeF(8F, 20F);
            // The designer's minimum is dropped first so that neither Scale nor the taller
            // ClientSize is clamped by it.
            MinimumSize = Size.Empty;
            // The type Mono.Runtime is found only under Mono. The factor is designed over current:
            // a measured 7x17 gives 8/7 by 20/17, which scales the form back up to the designed
            // size.
            if (Type.GetType("Mono.Runtime") != null && cur != designed) { Scale(new SizeF(designed.Width / cur.Width, designed.Height / cur.Height)); }
            ClientSize = new Size(ClientSize.Width, ClientSize.Height + 32);
            // The minimum is set again only after resizing, and it includes the same 32 px added
            // to the height.
            MinimumSize = new Size(1250, 850 + 32);
            // Index 0 is Connect; Display and Graph follow at [1..].
            btnMainA = new[] { btnMain_Connect, btnMain_Display, btnMain_Graph };
            chkGraph_RA = new[] { chkGraph_R1, chkGraph_R2, chkGraph_R3, chkGraph_R4 };
            lblDisplay_tareN_A = new[] { lblDisplay_tareN1, lblDisplay_tareN2, lblDisplay_tareN3, lblDisplay_tareN4 };
            // The polled controls get their tags now, so their defaults are those of the designer
            // and no click is missed.
            foreach (Button b in new[] { btnFcal_Send, btnFcal_transfer, btnFcTerm0, btnFcTerm1, btnFcTerm2, btnFcTerm3, btnFcTerm4, btnFc_EspBL, btnFc_Reset }) b.X_getTagBtn();
            foreach (Label l in lblDisplay_tareN_A.Append(lblDisplay_tareN0).Append(lblPCrssi)) l.X_getTagLbl();
            chkSaveData.X_getTagChk();
            cmbAdmin_cals.X_getTagCmb();
        }

        #region --------------- start, INI ---------------
        /// <summary>
        /// The order matters here. The INI is read before any control is filled, and the UOM list
        /// and model names are loaded before INItoControls selects from them. The port boxes are
        /// registered with ComUtil before the scan fills them, and PortsFromINI runs again
        /// afterwards because the call inside INItoControls came before any port was found.
        /// </summary>
        private async void frmDMS_Load(object sender, EventArgs e)
        {
            INI.getINI();
            clsUOM.cmbLoad(cmbConfig_uom, INI.Vals.UOM);
            cmbFcal_stageType.DataSource = Enum.GetValues(typeof(clsStage.E_stageType));
            cmbFcal_model.Items.AddRange(FcalModels.Select(m => (object)m.model).ToArray());
            INItoControls();
            ComUtil.AddCmbBox(cmbAdmin_com);
            ComUtil.AddCmbBox(cmbFcCom);
            ComUtil.AddCmbBox(cmbFcal_stage);
            await ComUtil.FindComsAsync();
            PortsFromINI();
        }

        void INItoControls()
        {
            INI.clsWDMS w = INI.Vals.wDMS;
            txtConfig_SaveDataFile.Text = w.saveDataFile;
            chkConfig_AddTS.Checked = w.dataFileDateAppend;
            chkConfig_FilterDataToFile.Checked = w.OutOfRangeDiscard;
            chkSaveData.Checked = w.saveData;
            txtWifi_SnR1.Text = w.row1Serial.ToString();
            txtWifi_SnR2.Text = w.row2Serial.ToString();
            txtWifi_SnR3.Text = w.row3Serial.ToString();
            txtWifi_SnR4.Text = w.row4Serial.ToString();
            cmbConfig_uom.SelectedItem = INI.Vals.UOM;
            cmbFcal_stageType.SelectedItem = INI.Vals.F.stageType;
            // After Load Defaults the ports are already scanned, so this call can select the
            // reloaded port names at once.
            PortsFromINI();
        }

        /// <summary>Selects the ports the INI names, where the scan found them.</summary>
        void PortsFromINI()
        {
            void sel(ComboBox cmb, string port)
            {
                // Matches on ShortName. When the port was not found, i is -1 and the box keeps its
                // current selection.
                int i = cmb.Items.Cast<clsComConnect>().ToList().FindIndex(x => x.ShortName == port);
                if (i >= 0) { cmb.SelectedIndex = i; }
            }
            sel(cmbAdmin_com, INI.Vals.DMScom);
            // The terminal defaults to the same port as the admin connection.
            sel(cmbFcCom, INI.Vals.DMScom);
            sel(cmbFcal_stage, INI.Vals.F.stageCom);
        }

        void ControlsToINI()
        {
            INI.clsWDMS w = INI.Vals.wDMS;
            w.saveDataFile = txtConfig_SaveDataFile.Text;
            w.dataFileDateAppend = chkConfig_AddTS.Checked;
            w.OutOfRangeDiscard = chkConfig_FilterDataToFile.Checked;
            w.saveData = chkSaveData.Checked;
            w.row1Serial = txtWifi_SnR1.X_toInt();
            w.row2Serial = txtWifi_SnR2.X_toInt();
            w.row3Serial = txtWifi_SnR3.X_toInt();
            w.row4Serial = txtWifi_SnR4.X_toInt();
            INI.Vals.UOM = clsUOM.cmbRead(cmbConfig_uom);
            // With nothing selected, the stored stage type is kept as it was.
            if (cmbFcal_stageType.SelectedItem != null) { INI.Vals.F.stageType = (clsStage.E_stageType)cmbFcal_stageType.SelectedItem; }
            // A port name is stored only when a port is selected; otherwise the INI keeps its old
            // name.
            if (cmbAdmin_com.SelectedItem is clsComConnect dmsCom) { INI.Vals.DMScom = dmsCom.ShortName; }
            if (cmbFcal_stage.SelectedItem is clsComConnect stageCom) { INI.Vals.F.stageCom = stageCom.ShortName; }
        }

        private void btnSaveDefaults_Click(object sender, EventArgs e)
        {
            // Controls are copied into INI.Vals first, because setINI writes the values held
            // there.
            ControlsToINI();
            INI.setINI();
        }

        private void btnConfig_LoadDefaults_Click(object sender, EventArgs e)
        {
            // The whole settings object is replaced, so any control edits not yet saved are
            // overwritten by INItoControls.
            INI.Vals = INI.LoadFromJsonFile();
            INItoControls();
        }

        private void lblConfig_FileNameBrowse_Click(object sender, EventArgs e)
        {
            // The name is fixed while data is being saved (label48).
            if (chkSaveData.Checked) { return; }
            using SaveFileDialog dlg = new SaveFileDialog() { FileName = txtConfig_SaveDataFile.Text, Filter = "data files|*.txt;*.csv|all files|*.*" };
            // A cancelled dialog leaves the file name unchanged.
            if (dlg.ShowDialog(this) == DialogResult.OK) { txtConfig_SaveDataFile.Text = dlg.FileName; }
        }

        private void chkSaveData_CheckedChanged(object sender, EventArgs e)
        {
            X_tagChk.clsChkTag tag = chkSaveData.X_getTagChk();
            // The on and off captions come from the checkbox's tag, which the constructor fetched
            // while the designer text was still in place.
            chkSaveData.Text = chkSaveData.Checked ? tag.TextOn : tag.TextOff;
            // The file name cannot be edited while saving is on, matching the early return in the
            // browse handler.
            txtConfig_SaveDataFile.ReadOnly = chkSaveData.Checked;
            // Unlike the other settings, this one goes into INI.Vals at once and does not wait for
            // ControlsToINI.
            INI.Vals.wDMS.saveData = chkSaveData.Checked;
        }
        #endregion

        #region --------------- menu, pages ---------------
        /// <summary>
        /// One handler serves every menu button by comparing sender. Exit returns after Close so no
        /// page switch follows.
        /// </summary>
        private void btnMain_Menu_Click(object sender, EventArgs e)
        {
            if (sender == btnMain_Exit) { Close(); return; }
            if (sender == btnMain_Connect) { tabcMain.SelectedTab = tabWiFi; }
            if (sender == btnMain_Display) { tabcMain.SelectedTab = tabDisplay; }
            if (sender == btnMain_Graph) { tabcMain.SelectedTab = tabGraph; }
            if (sender == btnMain_Config) { tabcMain.SelectedTab = tabConfig; }
            if (sender == btnMain_Admin) { tabcMain.SelectedTab = tabAdmin; }
        }

        private async void btnComScan_Click(object sender, EventArgs e)
        {
            await ComUtil.FindComsAsync();
            // The rescan refills the port lists, so the INI ports are selected again.
            PortsFromINI();
        }

        private void btnGraph_clear_Click(object sender, EventArgs e)
        {
            // Rows with no sensor are null and are skipped.
            foreach (clsDMS dms in dmsA) { dms?.lstThistory.Clear(); }
            foreach (Series s in G_serRx) { s.Points.Clear(); }
        }
        #endregion

        #region --------------- USB connect ---------------
        /// <summary>
        /// Connects the sensor on the Admin page's port as row 1 and runs the live pages; a second
        /// press ends them and closes the port.
        /// </summary>
        private async void btnAdmin_UsbConnect_Click(object sender, EventArgs e)
        {
            Button btn = btnAdmin_UsbConnect;
            // A second press during the run lands here, and mainLoop ends through the button's
            // tag.
            if (X_tagBtn.X_InProg(btn)) { return; }
            // The context names row index 0 for the close handler.
            clsDmsCloseCtx ctx = new clsDmsCloseCtx() { dmsIndex = 0, btn = btn };
            btn.X_BackColor(Util.Colors.Yellow);
            // WiFi scanning is disabled for the whole USB session and enabled again on each exit
            // path below.
            btnWiFi_Scan.Enabled = false;
            // With no port selected, the close handler is called with -1 and an empty message to
            // reset the button.
            if (ComUtil.cmbRead(cmbAdmin_com) == null) { btnWiFi_Scan.Enabled = true; dmsClose_Handler("", -1, ref ctx); return; }
            // A new array drops any rows a WiFi connect left behind, so only row 1 exists.
            dmsA = new clsDMS[4];
            dmsA[0] = new clsDMS(cmbAdmin_com);
            if ((await dmsA[0].Sync(ForceInit: true)).Err)
            {
                btnWiFi_Scan.Enabled = true;
                // The close handler runs while dmsA[0] is still set; the row is cleared only
                // afterwards.
                dmsClose_Handler("USB connect failed: " + dmsA[0].Com.Connect.Name, -1, ref ctx);
                dmsA[0] = null;
                return;
            }
            dmsA[0].MsgBoxError = false;
            cmbAdmin_rowSelect.Items.Clear();
            // The combo's tag is fetched after clearing, before the single "row 1" entry is added.
            cmbAdmin_rowSelect.X_getTagCmb();
            cmbAdmin_rowSelect.Items.Add("row 1");
            btn.Text = "USB Connection\r\n(Press to Close)";
            // mainLoop's return code goes unchanged to the close handler.
            int rtn = await mainLoop("USB", btn);
            btnWiFi_Scan.Enabled = true;
            dmsClose_Handler("", rtn, ref ctx);
        }
        #endregion

        #region --------------- WiFi ---------------
        /// <summary>
        /// Runs the WiFi discovery loop and lists what it finds; a second press stops it.
        /// </summary>
        private async void btnWiFi_Scan_Click(object sender, EventArgs e)
        {
            Button btn = btnWiFi_Scan;
            // The rescan flag is read and reset together, so it affects only this one press.
            bool rescan = WiFiRescan, running = X_tagBtn.X_InProg(btn);
            WiFiRescan = false;
            // A plain second press only sets the loop state to off; the first call's await then
            // returns and runs wifiDisconnect_Handler.
            if (running && !rescan) { clsCom.WifiLoopState = Util.E_loopState.off; return; }
            clsWifiDisconnectCtx ctx = new clsWifiDisconnectCtx() { btn = btn };
            btn.X_BackColor(Util.Colors.Green);
            btn.Text = "Scanning\r\n(Press to Stop)";
            // The press that ends a WiFi connect (btnAdmin_AllBurnIn_Start_Handler) finds the loop running: it scans on,
            // and Connect Sensors is enabled again as uiUpdate sets it.
            if (running) { btn.X_Canceled(true); btnWifi_SensorStart.Enabled = !clsCom.dicWiFiRx.IsEmpty; return; }
            // Passed to UdpQ_TxRx_loop as its callback, which refreshes the found list, SSID, IP
            // and PC signal.
            void uiUpdate()
            {
                txtWifi_Found.Text = string.Join("\r\n", clsCom.dicWiFiRx.Values.Select(x => x.ToString()));
                lblWifi_SSID.Text = $"SSID: {clsCom.SSID}   IP: {clsCom.ipLocal}";
                lblPCrssi.Text = $"PC RSSI: {ComUtil.SigStrengthUpdate(clsCom.SSID)}%";
                btnWifi_SensorStart.Enabled = !clsCom.dicWiFiRx.IsEmpty;
            }
            bool ok = await clsCom.UdpQ_TxRx_loop(uiUpdate);
            // A loop that succeeded is reported as 0, a failed one as -1.
            wifiDisconnect_Handler("", ok ? 0 : -1, ref ctx);
        }

        private async void btnWifi_SensorStart_Click(object sender, EventArgs e)
        {
            await WifiStart_Click(btnWifi_SensorStart);
        }

        /// <summary>
        /// The IP of the first connected WiFi row, else of the first sensor the scan found.
        /// </summary>
        System.Net.IPAddress? TestIP()
        {
            // x?. skips empty rows; the first row whose connection has IP data wins.
            clsDMS? dms = dmsA.FirstOrDefault(x => x?.Com.Connect.IPdata != null);
            // With no WiFi row, the first scan result is used; null when the scan found nothing,
            // which the caller reports.
            return dms?.Com.Connect.IPdata.IP ?? clsCom.dicWiFiRx.Values.FirstOrDefault()?.IP;
        }

        private void btnTest_TxIP_Click(object sender, EventArgs e)
        {
            System.Net.IPAddress? ip = TestIP();
            if (ip == null) { MessageBox.Show("no WiFi sensor found"); return; }
            clsCom.WifiTx.Writer.TryWrite(new Packet(txtTest_TxIP.Text, ip));
        }

        private void txtTest_Broadcast_Click(object sender, EventArgs e)
        {
            // Sent to the broadcast address, so any sensor on the subnet can receive it.
            clsCom.WifiTx.Writer.TryWrite(new Packet(txtTest_Broadcast.Text, clsCom.ipBroadcast));
        }

        private void btnComWiFiAPscan_Click(object sender, EventArgs e)
        {
            ComUtil.wifiAddrRtn a = ComUtil.wifiAddr();
            StringBuilder sb = new StringBuilder($"connected: {a.strSSID} {a.strBSSID}\r\n");
            // Each access point gives one tab-separated line, with signal as a percentage.
            foreach (var (ssid, bssid, signal) in a.lstSSID) { sb.Append($"{ssid}\t{bssid}\t{signal}%\r\n"); }
            txtAPscan.Text = sb.ToString();
        }
        #endregion

        #region --------------- factory terminal ---------------
        /// <summary>
        /// A terminal to the port chosen in cmbFcCom: replies are shown, the Send buttons send their
        /// boxes' text, BootLoader and Reset pulse the lines; a second press closes.
        /// </summary>
        private async void btnFcConnect_Click(object sender, EventArgs e)
        {
            Button btn = btnFcConnect;
            if (X_tagBtn.X_InProg(btn)) { return; }
            clsCom fc = new clsCom();
            // A failed open still goes through the close handler so the button is reset.
            if (!await fc.Open(cmbFcCom)) { await comClose_Handler(fc, btn); return; }
            btn.X_BackColor(Util.Colors.Green);
            btn.Text = "Connected\r\n(Press to Close)";
            Button[] sendA = { btnFcTerm0, btnFcTerm1, btnFcTerm2, btnFcTerm3, btnFcTerm4 };
            TextBox[] textA = { txtFcTerm0, txtFcTerm1, txtFcTerm2, txtFcTerm3, txtFcTerm4 };
            // Each send button's click state is read once and discarded, so presses made before
            // connecting are not acted on.
            foreach (Button b in sendA.Append(btnFc_EspBL).Append(btnFc_Reset)) { X_tagBtn.X_Clicked(b, true); }
            // The loop ends on a second press or when the port no longer reports Open.
            while (!btn.X_Canceled(true) && fc.openState == clsCom.E_OpenState.Open)
            {
                // Drains every queued reply on each pass before handling the buttons.
                while (fc.qRX.Reader.TryRead(out string? line)) { txtFcTerm.AppendText(line + "\r\n"); }
                for (int i = 0; i < sendA.Length; i++) { if (X_tagBtn.X_Clicked(sendA[i], true)) { fc.WriteLn(textA[i].Text); } }
                if (X_tagBtn.X_Clicked(btnFc_EspBL, true)) { fc.Esp32BL(); }
                if (X_tagBtn.X_Clicked(btnFc_Reset, true)) { fc.Esp32Reset(); }
                // The 10 ms wait returns control to the UI thread between polls.
                await Task.Delay(10);
            }
            await comClose_Handler(fc, btn);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtFcTerm.Clear();
        }
        #endregion

        #region --------------- factory calibration ---------------
        private async void btnFcal_stageMove_Click(object sender, EventArgs e)
        {
            Button btn = btnFcal_stageMove;
            if (X_tagBtn.X_InProg(btn)) { return; }
            btn.X_BackColor(Util.Colors.Yellow);
            clsStage stage = new clsStage();
            // Each failure passes its message to the handler, which also ends the run.
            if (!await stage.Init(cmbFcal_stage)) { await btnSensorTest_Handler(stage, btn, "Stage not found"); return; }
            if (!txtFcal_stageMove.X_hasNum()) { await btnSensorTest_Handler(stage, btn, "stage move error"); return; }
            // The entered distance is converted to mI units for GotoDist, whatever unit was typed.
            if (!await stage.GotoDist(txtFcal_stageMove.X_to_dUOM(_uom: clsUOM.E_UOM.mI))) { await btnSensorTest_Handler(stage, btn, "stage move failed"); return; }
            clsUOM.E_UOM uom = clsUOM.cmbRead(cmbConfig_uom);
            // The stage's position is read back and shown in the unit chosen on the Config page.
            txtFcal_status.Text = $"stage: {(await stage.ReadDist()).ToString(uom)}";
            await btnSensorTest_Handler(stage, btn);
        }

        private async void btnFcal_Cal_Click(object sender, EventArgs e)
        {
            // Starts calibration on row index 0 in the Config page's unit.
            await FcalStart_Click(btnFcal_Cal, 0, clsUOM.cmbRead(cmbConfig_uom));
        }

        private void cmbFcal_modelSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when no model is selected.
            if (cmbFcal_model.SelectedIndex < 0) { return; }
            // Items were added in FcalModels order at load, so the index picks the matching entry;
            // "wDMS" gives near "500 mI" with 51 points and far 51 points.
            var m = FcalModels[cmbFcal_model.SelectedIndex];
            txtFcal_rangeNear.Text = m.near;
            txtFcal_rangeNearCnt.Text = m.nearCnt.ToString();
            txtFcal_rangeFar.Text = m.far;
            txtFcal_rangeFarCnt.Text = m.farCnt.ToString();
        }

        /// <summary>
        /// MS, DA and TW start the description with their initials and the date.
        /// </summary>
        private void btnFcal_MS_Click(object sender, EventArgs e) { txtFcal_Descr.Text = $"{((Button)sender).Text} {DateTime.Now:yyyy-MM-dd}"; }
        /// <summary>
        /// Shares the handler; the text comes from the sender's own caption.
        /// </summary>
        private void btnFcal_DA_Click(object sender, EventArgs e) { btnFcal_MS_Click(sender, e); }
        private void btnFcal_TW_Click(object sender, EventArgs e) { btnFcal_MS_Click(sender, e); }

        private void btnFcal_CalDisplay_Click(object sender, EventArgs e)
        {
            // The chart's tag draws row 1's calibrations chosen in cmbFcal_calsDisplay.
            chtFCal.X_getTagCht().DisplayCal(dmsA[0], cmbFcal_calsDisplay);
        }

        private void btnFcal_ConfirmDisplay_Click(object sender, EventArgs e)
        {
            // Nothing is drawn without a USB row.
            if (dmsA[0] == null) { return; }
            // The min-max box is read in the Config unit, with "min-max error" as its error text.
            chtFCal.X_getTagCht().DisplayConfirm(dmsA[0], txtFcal_ConfirmMinMax.X_to_dUOM("min-max error", cmbConfig_uom), clsUOM.cmbRead(cmbConfig_uom));
        }

        private void txtFcal_ConfirmMinMax_Leave(object sender, EventArgs e) { btnFcal_ConfirmDisplay_Click(sender, e); }

        private void txt_KeyDown_Enter(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter) { return; }
            // Suppressing the key press keeps the Enter from reaching the text box.
            e.SuppressKeyPress = true;
            btnFcal_ConfirmDisplay_Click(sender, e);
        }
        #endregion
    }
}
