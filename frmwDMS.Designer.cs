namespace SelleLin
{
    partial class frmwDMS
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the window: Part 1 creates every control, starts chart and layout setup, and
        /// fills the tab control and the Connect (WiFi) and Admin pages; Parts 2 and 3 configure
        /// the other pages; Part 4 adds the top-level controls and resumes layout, so it runs last.
        /// </summary>
        private void InitializeComponent()
        {
            InitializeComponentPart1();
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
        }

        private void InitializeComponentPart1()
        {
            this.tabcMain = new System.Windows.Forms.TabControl();
            this.tabWiFi = new System.Windows.Forms.TabPage();
            this.btnWiFi_Scan = new System.Windows.Forms.Button();
            this.lblWifi_SSID = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.txtWifi_SnR1 = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.txtWifi_SnR2 = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.txtWifi_SnR3 = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.txtWifi_SnR4 = new System.Windows.Forms.TextBox();
            this.btnWifi_SensorStart = new System.Windows.Forms.Button();
            this.txtWifi_Found = new System.Windows.Forms.TextBox();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.tabAdmin = new System.Windows.Forms.TabPage();
            this.btnAdmin_UsbScan = new System.Windows.Forms.Button();
            this.chtAdmin_cal = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.cmbAdmin_cals = new System.Windows.Forms.ComboBox();
            this.lblAdmin_temp = new System.Windows.Forms.Label();
            this.lblAdmin_signal = new System.Windows.Forms.Label();
            this.lblAdmin_snr = new System.Windows.Forms.Label();
            this.lblAdmin_snr100 = new System.Windows.Forms.Label();
            this.lblAdmin_distfC = new System.Windows.Forms.Label();
            this.lblAdmin_snrp = new System.Windows.Forms.Label();
            this.lblAdmin_num = new System.Windows.Forms.Label();
            this.lblAdmin_den = new System.Windows.Forms.Label();
            this.lblAdmin_gX = new System.Windows.Forms.Label();
            this.lblAdmin_gY = new System.Windows.Forms.Label();
            this.lblAdmin_rssi = new System.Windows.Forms.Label();
            this.lblAdmin_distn = new System.Windows.Forms.Label();
            this.lblAdmin_distf = new System.Windows.Forms.Label();
            this.lblAdmin_batChg = new System.Windows.Forms.Label();
            this.lblAdmin_angleX = new System.Windows.Forms.Label();
            this.lblAdmin_angleY = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.btnAdmin_UsbConnect = new System.Windows.Forms.Button();
            this.cmbAdmin_rowSelect = new System.Windows.Forms.ComboBox();
            this.cmbAdmin_com = new System.Windows.Forms.ComboBox();
            this.lblAdmin_distnC = new System.Windows.Forms.Label();
            this.lblAdmin_gZ = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tabDisplay = new System.Windows.Forms.TabPage();
            this.tblDisplay = new System.Windows.Forms.TableLayoutPanel();
            this.lblDisplay_rssi4 = new System.Windows.Forms.Label();
            this.lblDisplay_rssi3 = new System.Windows.Forms.Label();
            this.lblDisplay_rssi2 = new System.Windows.Forms.Label();
            this.lblDisplay_rssi1 = new System.Windows.Forms.Label();
            this.lblDisplay_rssi0 = new System.Windows.Forms.Label();
            this.lblDisplay_batChg4 = new System.Windows.Forms.Label();
            this.lblDisplay_batChg0 = new System.Windows.Forms.Label();
            this.lblDisplay_batChg3 = new System.Windows.Forms.Label();
            this.lblDisplay_batChg2 = new System.Windows.Forms.Label();
            this.lblDisplay_batChg1 = new System.Windows.Forms.Label();
            this.lblDisplay_tareN4 = new System.Windows.Forms.Label();
            this.lblDisplay_tareN2 = new System.Windows.Forms.Label();
            this.lblDisplay_tareN3 = new System.Windows.Forms.Label();
            this.lblDisplay_tareN1 = new System.Windows.Forms.Label();
            this.lblDisplay_angleX4 = new System.Windows.Forms.Label();
            this.lblDisplay_angleX3 = new System.Windows.Forms.Label();
            this.lblDisplay_angleX2 = new System.Windows.Forms.Label();
            this.lblDisplay_angleX1 = new System.Windows.Forms.Label();
            this.lblDisplay_distnC4 = new System.Windows.Forms.Label();
            this.lblDisplay_distnC3 = new System.Windows.Forms.Label();
            this.lblDisplay_distnC2 = new System.Windows.Forms.Label();
            this.lblDisplay_tareN0 = new System.Windows.Forms.Label();
            this.lblDisplay_angleX0 = new System.Windows.Forms.Label();
            this.lblDisplay_distnC0 = new System.Windows.Forms.Label();
            this.lblDisplay_distnC1 = new System.Windows.Forms.Label();
            this.tabGraph = new System.Windows.Forms.TabPage();
            this.btnGraph_clear = new System.Windows.Forms.Button();
            this.lblGraph_tareN3 = new System.Windows.Forms.Label();
            this.lblGraph_angleX3 = new System.Windows.Forms.Label();
            this.lblGraph_tareN4 = new System.Windows.Forms.Label();
            this.lblGraph_angleX4 = new System.Windows.Forms.Label();
            this.lblGraph_tareN2 = new System.Windows.Forms.Label();
            this.lblGraph_angleX1 = new System.Windows.Forms.Label();
            this.lblGraph_angleX2 = new System.Windows.Forms.Label();
            this.lblGraph_tareN1 = new System.Windows.Forms.Label();
            this.chkGraph_R4 = new System.Windows.Forms.CheckBox();
            this.chkGraph_R3 = new System.Windows.Forms.CheckBox();
            this.chkGraph_R2 = new System.Windows.Forms.CheckBox();
            this.chkGraph_R1 = new System.Windows.Forms.CheckBox();
            this.chtCMS = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabConfig = new System.Windows.Forms.TabPage();
            this.btnConfig_LoadDefaults = new System.Windows.Forms.Button();
            this.cmbConfig_uom = new System.Windows.Forms.ComboBox();
            this.chkConfig_AddTS = new System.Windows.Forms.CheckBox();
            this.label48 = new System.Windows.Forms.Label();
            this.chkConfig_AutoStart = new System.Windows.Forms.CheckBox();
            this.label47 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.cmbConfig_cals4 = new System.Windows.Forms.ComboBox();
            this.cmbConfig_cals3 = new System.Windows.Forms.ComboBox();
            this.cmbConfig_cals2 = new System.Windows.Forms.ComboBox();
            this.label43 = new System.Windows.Forms.Label();
            this.cmbConfig_cals1 = new System.Windows.Forms.ComboBox();
            this.txtConfig_SaveDataFile = new System.Windows.Forms.TextBox();
            this.btnConfig_SaveDefaults = new System.Windows.Forms.Button();
            this.chkConfig_FilterDataToFile = new System.Windows.Forms.CheckBox();
            this.lblConfig_FileNameBrowse = new System.Windows.Forms.Label();
            this.tabTest = new System.Windows.Forms.TabPage();
            this.btnTest_TxIP = new System.Windows.Forms.Button();
            this.btnTest_Broadcast = new System.Windows.Forms.Button();
            this.txtTest_Broadcast = new System.Windows.Forms.TextBox();
            this.txtTest_TxIP = new System.Windows.Forms.TextBox();
            this.tabFactoryConfig = new System.Windows.Forms.TabPage();
            this.btnFcTerm4 = new System.Windows.Forms.Button();
            this.txtFcTerm4 = new System.Windows.Forms.TextBox();
            this.btnFc_Reset = new System.Windows.Forms.Button();
            this.btnFc_EspBL = new System.Windows.Forms.Button();
            this.btnFcConnect = new System.Windows.Forms.Button();
            this.cmbFcCom = new System.Windows.Forms.ComboBox();
            this.btnFcComScan = new System.Windows.Forms.Button();
            this.txtAPscan = new System.Windows.Forms.TextBox();
            this.btnComWiFiAPscan = new System.Windows.Forms.Button();
            this.btnFcTerm3 = new System.Windows.Forms.Button();
            this.txtFcTerm3 = new System.Windows.Forms.TextBox();
            this.btnFcTerm2 = new System.Windows.Forms.Button();
            this.txtFcTerm2 = new System.Windows.Forms.TextBox();
            this.btnFcTerm0 = new System.Windows.Forms.Button();
            this.btnFcTerm1 = new System.Windows.Forms.Button();
            this.txtFcTerm1 = new System.Windows.Forms.TextBox();
            this.txtFcTerm0 = new System.Windows.Forms.TextBox();
            this.btnFcClearTerm = new System.Windows.Forms.Button();
            this.txtFcTerm = new System.Windows.Forms.TextBox();
            this.tabF_Cal = new System.Windows.Forms.TabPage();
            this.btnFcal_ConfirmDisplay = new System.Windows.Forms.Button();
            this.btnFcal_Send = new System.Windows.Forms.Button();
            this.btnFcal_CalDisplay = new System.Windows.Forms.Button();
            this.tabFcal_debug = new System.Windows.Forms.TabControl();
            this.tabFcalD_Cal = new System.Windows.Forms.TabPage();
            this.txtFcal_calData = new System.Windows.Forms.TextBox();
            this.tabFcalD_Confirm = new System.Windows.Forms.TabPage();
            this.txtFcal_err = new System.Windows.Forms.TextBox();
            this.tabFcalD_Mod = new System.Windows.Forms.TabPage();
            this.btnFcal_transfer = new System.Windows.Forms.Button();
            this.cmbFcal_cals = new System.Windows.Forms.ComboBox();
            this.tabFcal_move = new System.Windows.Forms.TabPage();
            this.btnFcal_stageMove = new System.Windows.Forms.Button();
            this.txtFcal_stageMove = new System.Windows.Forms.TextBox();
            this.chkFcal_ConfirmReverse = new System.Windows.Forms.CheckBox();
            this.chkFcal_DautoPeak = new System.Windows.Forms.CheckBox();
            this.label51 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.txtFcal_rangeFarCnt = new System.Windows.Forms.TextBox();
            this.txtFcal_rangeFar = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cmbFcal_model = new System.Windows.Forms.ComboBox();
            this.btnFcal_MS = new System.Windows.Forms.Button();
            this.cmbFcal_stageType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFcal_ConfirmMinMax = new System.Windows.Forms.TextBox();
            this.btnFcal_TW = new System.Windows.Forms.Button();
            this.btnFcal_DA = new System.Windows.Forms.Button();
            this.btnFcal_Cal = new System.Windows.Forms.Button();
            this.txtFcal_status = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbFcal_stage = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtFcal_delay = new System.Windows.Forms.TextBox();
            this.txtFcal_Descr = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbFcal_calsDisplay = new System.Windows.Forms.ComboBox();
            this.txtFcal_rangeNearCnt = new System.Windows.Forms.TextBox();
            this.txtFcal_rangeNear = new System.Windows.Forms.TextBox();
            this.chtFCal = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblPCrssi = new System.Windows.Forms.Label();
            this.chkSaveData = new System.Windows.Forms.CheckBox();
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.btnMain_Config = new System.Windows.Forms.Button();
            this.btnMain_Connect = new System.Windows.Forms.Button();
            this.btnMain_Display = new System.Windows.Forms.Button();
            this.btnMain_Graph = new System.Windows.Forms.Button();
            this.btnMain_Exit = new System.Windows.Forms.Button();
            this.btnMain_Admin = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chtAdmin_cal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtCMS)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chtFCal)).BeginInit();
            this.tabcMain.SuspendLayout();
            this.tabWiFi.SuspendLayout();
            this.tabAdmin.SuspendLayout();
            this.tabConfig.SuspendLayout();
            this.tabDisplay.SuspendLayout();
            this.tblDisplay.SuspendLayout();
            this.tabGraph.SuspendLayout();
            this.tabTest.SuspendLayout();
            this.tabFactoryConfig.SuspendLayout();
            this.tabF_Cal.SuspendLayout();
            this.tabFcal_debug.SuspendLayout();
            this.tabFcalD_Cal.SuspendLayout();
            this.tabFcalD_Confirm.SuspendLayout();
            this.tabFcalD_Mod.SuspendLayout();
            this.tabFcal_move.SuspendLayout();
            this.tblMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabcMain
            // 
            this.tabcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabcMain.Controls.Add(this.tabWiFi);
            this.tabcMain.Controls.Add(this.tabAdmin);
            this.tabcMain.Controls.Add(this.tabDisplay);
            this.tabcMain.Controls.Add(this.tabGraph);
            this.tabcMain.Controls.Add(this.tabConfig);
            this.tabcMain.Controls.Add(this.tabTest);
            this.tabcMain.Controls.Add(this.tabFactoryConfig);
            this.tabcMain.Controls.Add(this.tabF_Cal);
            this.tabcMain.Location = new System.Drawing.Point(9, 68);
            this.tabcMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabcMain.Name = "tabcMain";
            this.tabcMain.SelectedIndex = 0;
            this.tabcMain.Size = new System.Drawing.Size(1205, 675);
            this.tabcMain.TabIndex = 0;
            // 
            // tabWiFi
            // 
            this.tabWiFi.Controls.Add(this.btnWiFi_Scan);
            this.tabWiFi.Controls.Add(this.lblWifi_SSID);
            this.tabWiFi.Controls.Add(this.label38);
            this.tabWiFi.Controls.Add(this.txtWifi_SnR1);
            this.tabWiFi.Controls.Add(this.label39);
            this.tabWiFi.Controls.Add(this.txtWifi_SnR2);
            this.tabWiFi.Controls.Add(this.label40);
            this.tabWiFi.Controls.Add(this.txtWifi_SnR3);
            this.tabWiFi.Controls.Add(this.label41);
            this.tabWiFi.Controls.Add(this.txtWifi_SnR4);
            this.tabWiFi.Controls.Add(this.btnWifi_SensorStart);
            this.tabWiFi.Controls.Add(this.txtWifi_Found);
            this.tabWiFi.Controls.Add(this.txtLog);
            this.tabWiFi.Location = new System.Drawing.Point(4, 29);
            this.tabWiFi.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabWiFi.Name = "tabWiFi";
            this.tabWiFi.Size = new System.Drawing.Size(1192, 674);
            this.tabWiFi.TabIndex = 2;
            this.tabWiFi.Text = "Connect";
            this.tabWiFi.UseVisualStyleBackColor = true;
            // 
            // btnWiFi_Scan
            // 
            this.btnWiFi_Scan.Font = new System.Drawing.Font("Consolas", 12F);
            this.btnWiFi_Scan.Location = new System.Drawing.Point(37, 29);
            this.btnWiFi_Scan.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWiFi_Scan.Name = "btnWiFi_Scan";
            this.btnWiFi_Scan.Size = new System.Drawing.Size(288, 50);
            this.btnWiFi_Scan.TabIndex = 0;
            this.btnWiFi_Scan.Text = "WiFi Scan";
            this.btnWiFi_Scan.UseVisualStyleBackColor = true;
            this.btnWiFi_Scan.Click += new System.EventHandler(this.btnWiFi_Scan_Click);
            // 
            // lblWifi_SSID
            // 
            this.lblWifi_SSID.BackColor = System.Drawing.Color.White;
            this.lblWifi_SSID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblWifi_SSID.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblWifi_SSID.Font = new System.Drawing.Font("Consolas", 12F);
            this.lblWifi_SSID.Location = new System.Drawing.Point(350, 29);
            this.lblWifi_SSID.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblWifi_SSID.Name = "lblWifi_SSID";
            this.lblWifi_SSID.Size = new System.Drawing.Size(800, 50);
            this.lblWifi_SSID.TabIndex = 1;
            this.lblWifi_SSID.Text = "SSID: -    IP: -";
            this.lblWifi_SSID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label38
            // 
            this.label38.BackColor = System.Drawing.Color.Transparent;
            this.label38.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label38.Font = new System.Drawing.Font("Consolas", 12F);
            this.label38.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label38.Location = new System.Drawing.Point(33, 107);
            this.label38.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(160, 31);
            this.label38.TabIndex = 2;
            this.label38.Text = "Row 1 serial";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWifi_SnR1
            // 
            this.txtWifi_SnR1.Font = new System.Drawing.Font("Consolas", 12F);
            this.txtWifi_SnR1.Location = new System.Drawing.Point(205, 107);
            this.txtWifi_SnR1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtWifi_SnR1.Name = "txtWifi_SnR1";
            this.txtWifi_SnR1.Size = new System.Drawing.Size(120, 31);
            this.txtWifi_SnR1.TabIndex = 3;
            // 
            // label39
            // 
            this.label39.BackColor = System.Drawing.Color.Transparent;
            this.label39.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label39.Font = new System.Drawing.Font("Consolas", 12F);
            this.label39.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label39.Location = new System.Drawing.Point(33, 148);
            this.label39.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(160, 31);
            this.label39.TabIndex = 4;
            this.label39.Text = "Row 2 serial";
            this.label39.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWifi_SnR2
            // 
            this.txtWifi_SnR2.Font = new System.Drawing.Font("Consolas", 12F);
            this.txtWifi_SnR2.Location = new System.Drawing.Point(205, 148);
            this.txtWifi_SnR2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtWifi_SnR2.Name = "txtWifi_SnR2";
            this.txtWifi_SnR2.Size = new System.Drawing.Size(120, 31);
            this.txtWifi_SnR2.TabIndex = 5;
            // 
            // label40
            // 
            this.label40.BackColor = System.Drawing.Color.Transparent;
            this.label40.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label40.Font = new System.Drawing.Font("Consolas", 12F);
            this.label40.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label40.Location = new System.Drawing.Point(33, 189);
            this.label40.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(160, 31);
            this.label40.TabIndex = 6;
            this.label40.Text = "Row 3 serial";
            this.label40.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWifi_SnR3
            // 
            this.txtWifi_SnR3.Font = new System.Drawing.Font("Consolas", 12F);
            this.txtWifi_SnR3.Location = new System.Drawing.Point(205, 189);
            this.txtWifi_SnR3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtWifi_SnR3.Name = "txtWifi_SnR3";
            this.txtWifi_SnR3.Size = new System.Drawing.Size(120, 31);
            this.txtWifi_SnR3.TabIndex = 7;
            // 
            // label41
            // 
            this.label41.BackColor = System.Drawing.Color.Transparent;
            this.label41.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label41.Font = new System.Drawing.Font("Consolas", 12F);
            this.label41.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label41.Location = new System.Drawing.Point(33, 230);
            this.label41.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(160, 31);
            this.label41.TabIndex = 8;
            this.label41.Text = "Row 4 serial";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWifi_SnR4
            // 
            this.txtWifi_SnR4.Font = new System.Drawing.Font("Consolas", 12F);
            this.txtWifi_SnR4.Location = new System.Drawing.Point(205, 230);
            this.txtWifi_SnR4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtWifi_SnR4.Name = "txtWifi_SnR4";
            this.txtWifi_SnR4.Size = new System.Drawing.Size(120, 31);
            this.txtWifi_SnR4.TabIndex = 9;
            // 
            // btnWifi_SensorStart
            // 
            this.btnWifi_SensorStart.Font = new System.Drawing.Font("Consolas", 12F);
            this.btnWifi_SensorStart.Location = new System.Drawing.Point(37, 276);
            this.btnWifi_SensorStart.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnWifi_SensorStart.Name = "btnWifi_SensorStart";
            this.btnWifi_SensorStart.Size = new System.Drawing.Size(288, 64);
            this.btnWifi_SensorStart.TabIndex = 10;
            this.btnWifi_SensorStart.Text = "Connect Sensors";
            this.btnWifi_SensorStart.UseVisualStyleBackColor = true;
            this.btnWifi_SensorStart.Click += new System.EventHandler(this.btnWifi_SensorStart_Click);
            // 
            // txtWifi_Found
            // 
            this.txtWifi_Found.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWifi_Found.BackColor = System.Drawing.Color.White;
            this.txtWifi_Found.Font = new System.Drawing.Font("Consolas", 9.75F);
            this.txtWifi_Found.Location = new System.Drawing.Point(350, 107);
            this.txtWifi_Found.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtWifi_Found.Multiline = true;
            this.txtWifi_Found.Name = "txtWifi_Found";
            this.txtWifi_Found.ReadOnly = true;
            this.txtWifi_Found.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtWifi_Found.Size = new System.Drawing.Size(800, 233);
            this.txtWifi_Found.TabIndex = 11;
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.BackColor = System.Drawing.Color.White;
            this.txtLog.Font = new System.Drawing.Font("Consolas", 9F);
            this.txtLog.Location = new System.Drawing.Point(37, 362);
            this.txtLog.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(1113, 290);
            this.txtLog.TabIndex = 12;
            // 
            // tabAdmin
            // 
            this.tabAdmin.Controls.Add(this.cmbAdmin_rowSelect);
            this.tabAdmin.Controls.Add(this.cmbAdmin_com);
            this.tabAdmin.Controls.Add(this.btnAdmin_UsbConnect);
            this.tabAdmin.Controls.Add(this.btnAdmin_UsbScan);
            this.tabAdmin.Controls.Add(this.chtAdmin_cal);
            this.tabAdmin.Controls.Add(this.label6);
            this.tabAdmin.Controls.Add(this.lblAdmin_temp);
            this.tabAdmin.Controls.Add(this.label9);
            this.tabAdmin.Controls.Add(this.lblAdmin_signal);
            this.tabAdmin.Controls.Add(this.label8);
            this.tabAdmin.Controls.Add(this.lblAdmin_snr);
            this.tabAdmin.Controls.Add(this.label14);
            this.tabAdmin.Controls.Add(this.lblAdmin_snr100);
            this.tabAdmin.Controls.Add(this.label7);
            this.tabAdmin.Controls.Add(this.lblAdmin_distnC);
            this.tabAdmin.Controls.Add(this.label13);
            this.tabAdmin.Controls.Add(this.lblAdmin_distfC);
            this.tabAdmin.Controls.Add(this.label15);
            this.tabAdmin.Controls.Add(this.lblAdmin_snrp);
            this.tabAdmin.Controls.Add(this.label25);
            this.tabAdmin.Controls.Add(this.lblAdmin_num);
            this.tabAdmin.Controls.Add(this.label24);
            this.tabAdmin.Controls.Add(this.lblAdmin_den);
            this.tabAdmin.Controls.Add(this.lblAdmin_gX);
            this.tabAdmin.Controls.Add(this.label16);
            this.tabAdmin.Controls.Add(this.lblAdmin_gY);
            this.tabAdmin.Controls.Add(this.label33);
            this.tabAdmin.Controls.Add(this.lblAdmin_gZ);
            this.tabAdmin.Controls.Add(this.label32);
            this.tabAdmin.Controls.Add(this.lblAdmin_rssi);
            this.tabAdmin.Controls.Add(this.label37);
            this.tabAdmin.Controls.Add(this.lblAdmin_distn);
            this.tabAdmin.Controls.Add(this.label21);
            this.tabAdmin.Controls.Add(this.lblAdmin_distf);
            this.tabAdmin.Controls.Add(this.label20);
            this.tabAdmin.Controls.Add(this.lblAdmin_batChg);
            this.tabAdmin.Controls.Add(this.label31);
            this.tabAdmin.Controls.Add(this.lblAdmin_angleX);
            this.tabAdmin.Controls.Add(this.label28);
            this.tabAdmin.Controls.Add(this.lblAdmin_angleY);
            this.tabAdmin.Controls.Add(this.label27);
            this.tabAdmin.Controls.Add(this.label2);
            this.tabAdmin.Controls.Add(this.cmbAdmin_cals);
            this.tabAdmin.Location = new System.Drawing.Point(4, 29);
            this.tabAdmin.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabAdmin.Name = "tabAdmin";
            this.tabAdmin.Size = new System.Drawing.Size(1192, 674);
            this.tabAdmin.TabIndex = 3;
            this.tabAdmin.Text = "Admin";
            this.tabAdmin.UseVisualStyleBackColor = true;
            // 
            // cmbAdmin_rowSelect
            // 
            this.cmbAdmin_rowSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbAdmin_rowSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAdmin_rowSelect.FormattingEnabled = true;
            this.cmbAdmin_rowSelect.Location = new System.Drawing.Point(520, 399);
            this.cmbAdmin_rowSelect.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.cmbAdmin_rowSelect.Name = "cmbAdmin_rowSelect";
            this.cmbAdmin_rowSelect.Size = new System.Drawing.Size(120, 28);
            this.cmbAdmin_rowSelect.TabIndex = 64;
            // 
            // cmbAdmin_com
            // 
            this.cmbAdmin_com.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbAdmin_com.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAdmin_com.FormattingEnabled = true;
            this.cmbAdmin_com.Location = new System.Drawing.Point(646, 399);
            this.cmbAdmin_com.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.cmbAdmin_com.Name = "cmbAdmin_com";
            this.cmbAdmin_com.Size = new System.Drawing.Size(229, 28);
            this.cmbAdmin_com.TabIndex = 65;
            // 
            // btnAdmin_UsbConnect
            // 
            this.btnAdmin_UsbConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdmin_UsbConnect.Location = new System.Drawing.Point(1020, 395);
            this.btnAdmin_UsbConnect.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.btnAdmin_UsbConnect.Name = "btnAdmin_UsbConnect";
            this.btnAdmin_UsbConnect.Size = new System.Drawing.Size(133, 35);
            this.btnAdmin_UsbConnect.TabIndex = 66;
            this.btnAdmin_UsbConnect.Text = "USB Connect";
            this.btnAdmin_UsbConnect.UseVisualStyleBackColor = true;
            this.btnAdmin_UsbConnect.Click += new System.EventHandler(this.btnAdmin_UsbConnect_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label6.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label6.Location = new System.Drawing.Point(37, 74);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(129, 22);
            this.label6.TabIndex = 6;
            this.label6.Text = "Temp";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAdmin_distnC
            // 
            this.lblAdmin_distnC.BackColor = System.Drawing.Color.White;
            this.lblAdmin_distnC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAdmin_distnC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblAdmin_distnC.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdmin_distnC.Location = new System.Drawing.Point(174, 214);
            this.lblAdmin_distnC.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAdmin_distnC.Name = "lblAdmin_distnC";
            this.lblAdmin_distnC.Size = new System.Drawing.Size(107, 36);
            this.lblAdmin_distnC.TabIndex = 4;
            this.lblAdmin_distnC.Text = "label1";
            this.lblAdmin_distnC.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label13.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label13.Location = new System.Drawing.Point(37, 258);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(129, 22);
            this.label13.TabIndex = 30;
            this.label13.Text = "DistancefC";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAdmin_gZ
            // 
            this.lblAdmin_gZ.BackColor = System.Drawing.Color.White;
            this.lblAdmin_gZ.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAdmin_gZ.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblAdmin_gZ.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdmin_gZ.Location = new System.Drawing.Point(289, 139);
            this.lblAdmin_gZ.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblAdmin_gZ.Name = "lblAdmin_gZ";
            this.lblAdmin_gZ.Size = new System.Drawing.Size(107, 36);
            this.lblAdmin_gZ.TabIndex = 33;
            this.lblAdmin_gZ.Text = "label1";
            this.lblAdmin_gZ.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label16
            // 
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label16.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label16.Location = new System.Drawing.Point(405, 74);
            this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(81, 22);
            this.label16.TabIndex = 16;
            this.label16.Text = "gX";
            // (label16.TextAlign is set at the head of InitializeComponentPart2.)
        }

        #endregion

        private System.Windows.Forms.TabControl tabcMain;
        private System.Windows.Forms.TabPage tabWiFi;
        private System.Windows.Forms.Button btnWiFi_Scan;
        private System.Windows.Forms.Label lblWifi_SSID;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox txtWifi_SnR1;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox txtWifi_SnR2;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox txtWifi_SnR3;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox txtWifi_SnR4;
        private System.Windows.Forms.Button btnWifi_SensorStart;
        private System.Windows.Forms.TextBox txtWifi_Found;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.TabPage tabAdmin;
        private System.Windows.Forms.Button btnAdmin_UsbScan;
        private System.Windows.Forms.DataVisualization.Charting.Chart chtAdmin_cal;
        private System.Windows.Forms.ComboBox cmbAdmin_cals;
        private System.Windows.Forms.Label lblAdmin_temp;
        private System.Windows.Forms.Label lblAdmin_signal;
        private System.Windows.Forms.Label lblAdmin_snr;
        private System.Windows.Forms.Label lblAdmin_snr100;
        private System.Windows.Forms.Label lblAdmin_distfC;
        private System.Windows.Forms.Label lblAdmin_snrp;
        private System.Windows.Forms.Label lblAdmin_num;
        private System.Windows.Forms.Label lblAdmin_den;
        private System.Windows.Forms.Label lblAdmin_gX;
        private System.Windows.Forms.Label lblAdmin_gY;
        private System.Windows.Forms.Label lblAdmin_rssi;
        private System.Windows.Forms.Label lblAdmin_distn;
        private System.Windows.Forms.Label lblAdmin_distf;
        private System.Windows.Forms.Label lblAdmin_batChg;
        private System.Windows.Forms.Label lblAdmin_angleX;
        private System.Windows.Forms.Label lblAdmin_angleY;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnAdmin_UsbConnect;
        private System.Windows.Forms.ComboBox cmbAdmin_rowSelect;
        private System.Windows.Forms.ComboBox cmbAdmin_com;
        private System.Windows.Forms.Label lblAdmin_distnC;
        private System.Windows.Forms.Label lblAdmin_gZ;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TabPage tabDisplay;
        private System.Windows.Forms.TableLayoutPanel tblDisplay;
        private System.Windows.Forms.Label lblDisplay_rssi4;
        private System.Windows.Forms.Label lblDisplay_rssi3;
        private System.Windows.Forms.Label lblDisplay_rssi2;
        private System.Windows.Forms.Label lblDisplay_rssi1;
        private System.Windows.Forms.Label lblDisplay_rssi0;
        private System.Windows.Forms.Label lblDisplay_batChg4;
        private System.Windows.Forms.Label lblDisplay_batChg0;
        private System.Windows.Forms.Label lblDisplay_batChg3;
        private System.Windows.Forms.Label lblDisplay_batChg2;
        private System.Windows.Forms.Label lblDisplay_batChg1;
        private System.Windows.Forms.Label lblDisplay_tareN4;
        private System.Windows.Forms.Label lblDisplay_tareN2;
        private System.Windows.Forms.Label lblDisplay_tareN3;
        private System.Windows.Forms.Label lblDisplay_tareN1;
        private System.Windows.Forms.Label lblDisplay_angleX4;
        private System.Windows.Forms.Label lblDisplay_angleX3;
        private System.Windows.Forms.Label lblDisplay_angleX2;
        private System.Windows.Forms.Label lblDisplay_angleX1;
        private System.Windows.Forms.Label lblDisplay_distnC4;
        private System.Windows.Forms.Label lblDisplay_distnC3;
        private System.Windows.Forms.Label lblDisplay_distnC2;
        private System.Windows.Forms.Label lblDisplay_tareN0;
        private System.Windows.Forms.Label lblDisplay_angleX0;
        private System.Windows.Forms.Label lblDisplay_distnC0;
        private System.Windows.Forms.Label lblDisplay_distnC1;
        private System.Windows.Forms.TabPage tabGraph;
        private System.Windows.Forms.Button btnGraph_clear;
        private System.Windows.Forms.Label lblGraph_tareN3;
        private System.Windows.Forms.Label lblGraph_angleX3;
        private System.Windows.Forms.Label lblGraph_tareN4;
        private System.Windows.Forms.Label lblGraph_angleX4;
        private System.Windows.Forms.Label lblGraph_tareN2;
        private System.Windows.Forms.Label lblGraph_angleX1;
        private System.Windows.Forms.Label lblGraph_angleX2;
        private System.Windows.Forms.Label lblGraph_tareN1;
        private System.Windows.Forms.CheckBox chkGraph_R4;
        private System.Windows.Forms.CheckBox chkGraph_R3;
        private System.Windows.Forms.CheckBox chkGraph_R2;
        private System.Windows.Forms.CheckBox chkGraph_R1;
        private System.Windows.Forms.DataVisualization.Charting.Chart chtCMS;
        private System.Windows.Forms.TabPage tabConfig;
        private System.Windows.Forms.Button btnConfig_LoadDefaults;
        private System.Windows.Forms.ComboBox cmbConfig_uom;
        private System.Windows.Forms.CheckBox chkConfig_AddTS;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.CheckBox chkConfig_AutoStart;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.ComboBox cmbConfig_cals4;
        private System.Windows.Forms.ComboBox cmbConfig_cals3;
        private System.Windows.Forms.ComboBox cmbConfig_cals2;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.ComboBox cmbConfig_cals1;
        private System.Windows.Forms.TextBox txtConfig_SaveDataFile;
        private System.Windows.Forms.Button btnConfig_SaveDefaults;
        private System.Windows.Forms.CheckBox chkConfig_FilterDataToFile;
        private System.Windows.Forms.Label lblConfig_FileNameBrowse;
        private System.Windows.Forms.TabPage tabTest;
        private System.Windows.Forms.Button btnTest_TxIP;
        private System.Windows.Forms.Button btnTest_Broadcast;
        private System.Windows.Forms.TextBox txtTest_Broadcast;
        private System.Windows.Forms.TextBox txtTest_TxIP;
        private System.Windows.Forms.TabPage tabFactoryConfig;
        private System.Windows.Forms.Button btnFcTerm4;
        private System.Windows.Forms.TextBox txtFcTerm4;
        private System.Windows.Forms.Button btnFc_Reset;
        private System.Windows.Forms.Button btnFc_EspBL;
        private System.Windows.Forms.Button btnFcConnect;
        private System.Windows.Forms.ComboBox cmbFcCom;
        private System.Windows.Forms.Button btnFcComScan;
        private System.Windows.Forms.TextBox txtAPscan;
        private System.Windows.Forms.Button btnComWiFiAPscan;
        private System.Windows.Forms.Button btnFcTerm3;
        private System.Windows.Forms.TextBox txtFcTerm3;
        private System.Windows.Forms.Button btnFcTerm2;
        private System.Windows.Forms.TextBox txtFcTerm2;
        private System.Windows.Forms.Button btnFcTerm0;
        private System.Windows.Forms.Button btnFcTerm1;
        private System.Windows.Forms.TextBox txtFcTerm1;
        private System.Windows.Forms.TextBox txtFcTerm0;
        private System.Windows.Forms.Button btnFcClearTerm;
        private System.Windows.Forms.TextBox txtFcTerm;
        private System.Windows.Forms.TabPage tabF_Cal;
        private System.Windows.Forms.Button btnFcal_ConfirmDisplay;
        private System.Windows.Forms.Button btnFcal_Send;
        private System.Windows.Forms.Button btnFcal_CalDisplay;
        private System.Windows.Forms.TabControl tabFcal_debug;
        private System.Windows.Forms.TabPage tabFcalD_Cal;
        private System.Windows.Forms.TextBox txtFcal_calData;
        private System.Windows.Forms.TabPage tabFcalD_Confirm;
        private System.Windows.Forms.TextBox txtFcal_err;
        private System.Windows.Forms.TabPage tabFcalD_Mod;
        private System.Windows.Forms.Button btnFcal_transfer;
        private System.Windows.Forms.ComboBox cmbFcal_cals;
        private System.Windows.Forms.TabPage tabFcal_move;
        private System.Windows.Forms.Button btnFcal_stageMove;
        private System.Windows.Forms.TextBox txtFcal_stageMove;
        private System.Windows.Forms.CheckBox chkFcal_ConfirmReverse;
        private System.Windows.Forms.CheckBox chkFcal_DautoPeak;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.TextBox txtFcal_rangeFarCnt;
        private System.Windows.Forms.TextBox txtFcal_rangeFar;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox cmbFcal_model;
        private System.Windows.Forms.Button btnFcal_MS;
        private System.Windows.Forms.ComboBox cmbFcal_stageType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtFcal_ConfirmMinMax;
        private System.Windows.Forms.Button btnFcal_TW;
        private System.Windows.Forms.Button btnFcal_DA;
        private System.Windows.Forms.Button btnFcal_Cal;
        private System.Windows.Forms.TextBox txtFcal_status;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.ComboBox cmbFcal_stage;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtFcal_delay;
        private System.Windows.Forms.TextBox txtFcal_Descr;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbFcal_calsDisplay;
        private System.Windows.Forms.TextBox txtFcal_rangeNearCnt;
        private System.Windows.Forms.TextBox txtFcal_rangeNear;
        private System.Windows.Forms.DataVisualization.Charting.Chart chtFCal;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblPCrssi;
        private System.Windows.Forms.CheckBox chkSaveData;
        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.Button btnMain_Config;
        private System.Windows.Forms.Button btnMain_Connect;
        private System.Windows.Forms.Button btnMain_Display;
        private System.Windows.Forms.Button btnMain_Graph;
        private System.Windows.Forms.Button btnMain_Exit;
        private System.Windows.Forms.Button btnMain_Admin;
    }
}
