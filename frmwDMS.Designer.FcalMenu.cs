/*
 * Sets up the calibration tabs, the main menu bar and form properties, then resumes layout and
 * ends chart initialisation.
 */
using System;
using System.Windows.Forms;

namespace SelleLin {
    public partial class frmwDMS : Form {
        /// <summary>
        /// Closing calls resume layout in the listed containers, children before the form.
        /// </summary>
        private void InitializeComponentPart4() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmwDMS));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();

            btnFcal_CalDisplay.Click += new EventHandler(btnFcal_CalDisplay_Click);

            //////////////////////////////////////////////////////////
            // 
            // tabFcal_debug
            // 
            this.tabFcal_debug.Location = new System.Drawing.Point(856, 351);
            this.tabFcal_debug.Name = "tabFcal_debug";
            this.tabFcal_debug.SelectedIndex = 0;
            this.tabFcal_debug.Size = new System.Drawing.Size(333, 316);
            this.tabFcal_debug.TabIndex = 105;
            this.tabFcal_debug.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabFcal_debug.Controls.Add(this.tabFcalD_Cal);
            this.tabFcal_debug.Controls.Add(this.tabFcalD_Confirm);
            this.tabFcal_debug.Controls.Add(this.tabFcalD_Mod);
            this.tabFcal_debug.Controls.Add(this.tabFcal_move);
            // 
            // tabFcalD_Cal
            // 
            this.tabFcalD_Cal.Controls.Add(this.txtFcal_calData);
            this.tabFcalD_Cal.Location = new System.Drawing.Point(4, 29);
            this.tabFcalD_Cal.Name = "tabFcalD_Cal";
            this.tabFcalD_Cal.Padding = new System.Windows.Forms.Padding(3);
            this.tabFcalD_Cal.Size = new System.Drawing.Size(325, 283);
            this.tabFcalD_Cal.TabIndex = 1;
            this.tabFcalD_Cal.Text = "Cal";
            this.tabFcalD_Cal.UseVisualStyleBackColor = true;
            // 
            // txtFcal_calData
            // 
            this.txtFcal_calData.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFcal_calData.Location = new System.Drawing.Point(6, 7);
            this.txtFcal_calData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFcal_calData.Multiline = true;
            this.txtFcal_calData.Name = "txtFcal_calData";
            this.txtFcal_calData.ScrollBars = ScrollBars.Vertical;
            this.txtFcal_calData.Size = new System.Drawing.Size(313, 269);
            this.txtFcal_calData.TabIndex = 85;
            // 
            // tabFcalD_Confirm
            // 
            this.tabFcalD_Confirm.Controls.Add(this.txtFcal_err);
            this.tabFcalD_Confirm.Location = new System.Drawing.Point(4, 29);
            this.tabFcalD_Confirm.Name = "tabFcalD_Confirm";
            this.tabFcalD_Confirm.Padding = new System.Windows.Forms.Padding(3);
            this.tabFcalD_Confirm.Size = new System.Drawing.Size(325, 283);
            this.tabFcalD_Confirm.TabIndex = 0;
            this.tabFcalD_Confirm.Text = "Confirm";
            this.tabFcalD_Confirm.UseVisualStyleBackColor = true;
            // 
            // txtFcal_err
            // 
            this.txtFcal_err.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFcal_err.Location = new System.Drawing.Point(6, 3);
            this.txtFcal_err.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFcal_err.Multiline = true;
            this.txtFcal_err.Name = "txtFcal_err";
            this.txtFcal_err.ScrollBars = ScrollBars.Vertical;
            this.txtFcal_err.Size = new System.Drawing.Size(313, 276);
            this.txtFcal_err.TabIndex = 84;
            // 
            // tabFcalD_Mod
            // 
            this.tabFcalD_Mod.Controls.Add(this.btnFcal_transfer);
            this.tabFcalD_Mod.Controls.Add(this.cmbFcal_cals);
            this.tabFcalD_Mod.Location = new System.Drawing.Point(4, 29);
            this.tabFcalD_Mod.Name = "tabFcalD_Mod";
            this.tabFcalD_Mod.Size = new System.Drawing.Size(325, 283);
            this.tabFcalD_Mod.TabIndex = 2;
            this.tabFcalD_Mod.Text = "Mod";
            this.tabFcalD_Mod.UseVisualStyleBackColor = true;
            // 
            // btnFcal_transfer
            // 
            this.btnFcal_transfer.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnFcal_transfer.Location = new System.Drawing.Point(38, 36);
            this.btnFcal_transfer.Name = "btnFcal_transfer";
            this.btnFcal_transfer.Size = new System.Drawing.Size(94, 29);
            this.btnFcal_transfer.TabIndex = 88;
            this.btnFcal_transfer.Text = "Transfer";
            this.btnFcal_transfer.UseVisualStyleBackColor = true;
            // 
            // cmbFcal_cals
            // 
            this.cmbFcal_cals.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmbFcal_cals.FormattingEnabled = true;
            this.cmbFcal_cals.Location = new System.Drawing.Point(38, 73);
            this.cmbFcal_cals.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.cmbFcal_cals.Name = "cmbFcal_cals";
            this.cmbFcal_cals.Size = new System.Drawing.Size(229, 28);
            this.cmbFcal_cals.TabIndex = 87;
            // 
            // tabFcal_move
            // 
            this.tabFcal_move.Controls.Add(this.btnFcal_stageMove);
            this.tabFcal_move.Controls.Add(this.txtFcal_stageMove);
            this.tabFcal_move.Location = new System.Drawing.Point(4, 29);
            this.tabFcal_move.Name = "tabFcal_move";
            this.tabFcal_move.Size = new System.Drawing.Size(325, 283);
            this.tabFcal_move.TabIndex = 3;
            this.tabFcal_move.Text = "Move";
            this.tabFcal_move.UseVisualStyleBackColor = true;
            // 
            // btnFcal_stageMove
            // 
            this.btnFcal_stageMove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnFcal_stageMove.Location = new System.Drawing.Point(62, 154);
            this.btnFcal_stageMove.Name = "btnFcal_stageMove";
            this.btnFcal_stageMove.Size = new System.Drawing.Size(130, 29);
            this.btnFcal_stageMove.TabIndex = 103;
            this.btnFcal_stageMove.Text = "Stage Move";
            this.btnFcal_stageMove.UseVisualStyleBackColor = true;
            this.btnFcal_stageMove.Click += new EventHandler(btnFcal_stageMove_Click);
            // 
            // txtFcal_stageMove
            // 
            this.txtFcal_stageMove.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtFcal_stageMove.Location = new System.Drawing.Point(67, 110);
            this.txtFcal_stageMove.Name = "txtFcal_stageMove";
            this.txtFcal_stageMove.Size = new System.Drawing.Size(125, 27);
            this.txtFcal_stageMove.TabIndex = 104;
            this.txtFcal_stageMove.Text = "0 mI";

            //////////////////////////////////////////////////////////
            // 
            // chkFcal_ConfirmReverse
            // 
            this.chkFcal_ConfirmReverse.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkFcal_ConfirmReverse.Appearance = Appearance.Button;
            this.chkFcal_ConfirmReverse.AutoSize = true;
            this.chkFcal_ConfirmReverse.Location = new System.Drawing.Point(409, 487);
            this.chkFcal_ConfirmReverse.Name = "chkFcal_ConfirmReverse";
            this.chkFcal_ConfirmReverse.Size = new System.Drawing.Size(127, 30);
            this.chkFcal_ConfirmReverse.TabIndex = 102;
            this.chkFcal_ConfirmReverse.Text = "Confirm Reverse";
            this.chkFcal_ConfirmReverse.UseVisualStyleBackColor = true;
            // 
            // chkFcal_DautoPeak
            // 
            this.chkFcal_DautoPeak.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkFcal_DautoPeak.Appearance = Appearance.Button;
            this.chkFcal_DautoPeak.AutoSize = true;
            this.chkFcal_DautoPeak.Location = new System.Drawing.Point(413, 451);
            this.chkFcal_DautoPeak.Name = "chkFcal_DautoPeak";
            this.chkFcal_DautoPeak.Size = new System.Drawing.Size(100, 30);
            this.chkFcal_DautoPeak.TabIndex = 101;
            this.chkFcal_DautoPeak.Text = "D auto peak";
            this.chkFcal_DautoPeak.UseVisualStyleBackColor = true;
            // 
            // label51
            // 
            this.label51.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label51.BackColor = System.Drawing.Color.Transparent;
            this.label51.FlatStyle = FlatStyle.Flat;
            this.label51.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label51.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label51.Location = new System.Drawing.Point(220, 473);
            this.label51.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(159, 22);
            this.label51.TabIndex = 100;
            this.label51.Text = "Far";
            this.label51.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label50
            // 
            this.label50.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label50.BackColor = System.Drawing.Color.Transparent;
            this.label50.FlatStyle = FlatStyle.Flat;
            this.label50.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label50.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label50.Location = new System.Drawing.Point(220, 438);
            this.label50.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(159, 22);
            this.label50.TabIndex = 99;
            this.label50.Text = "Near";
            this.label50.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFcal_rangeFarCnt
            // 
            this.txtFcal_rangeFarCnt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtFcal_rangeFarCnt.Location = new System.Drawing.Point(150, 471);
            this.txtFcal_rangeFarCnt.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFcal_rangeFarCnt.Name = "txtFcal_rangeFarCnt";
            this.txtFcal_rangeFarCnt.Size = new System.Drawing.Size(63, 27);
            this.txtFcal_rangeFarCnt.TabIndex = 98;
            this.txtFcal_rangeFarCnt.Text = "51";
            // 
            // txtFcal_rangeFar
            // 
            this.txtFcal_rangeFar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtFcal_rangeFar.Location = new System.Drawing.Point(81, 471);
            this.txtFcal_rangeFar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFcal_rangeFar.Name = "txtFcal_rangeFar";
            this.txtFcal_rangeFar.Size = new System.Drawing.Size(63, 27);
            this.txtFcal_rangeFar.TabIndex = 97;
            // 
            // label49
            // 
            this.label49.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label49.BackColor = System.Drawing.Color.Transparent;
            this.label49.FlatStyle = FlatStyle.Flat;
            this.label49.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label49.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label49.Location = new System.Drawing.Point(4, 476);
            this.label49.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(70, 22);
            this.label49.TabIndex = 96;
            this.label49.Text = "RC-z2";
            this.label49.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.FlatStyle = FlatStyle.Flat;
            this.label18.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label18.Location = new System.Drawing.Point(4, 441);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(70, 22);
            this.label18.TabIndex = 95;
            this.label18.Text = "RC-z1";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.FlatStyle = FlatStyle.Flat;
            this.label11.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label11.Location = new System.Drawing.Point(16, 350);
            this.label11.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(159, 22);
            this.label11.TabIndex = 94;
            this.label11.Text = "Cal Model";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbFcal_model
            // 
            this.cmbFcal_model.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmbFcal_model.FormattingEnabled = true;
            this.cmbFcal_model.Location = new System.Drawing.Point(16, 377);
            this.cmbFcal_model.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.cmbFcal_model.Name = "cmbFcal_model";
            this.cmbFcal_model.Size = new System.Drawing.Size(229, 28);
            this.cmbFcal_model.TabIndex = 93;
            this.cmbFcal_model.SelectedIndexChanged += new System.EventHandler(this.cmbFcal_modelSelect_SelectedIndexChanged);
            // 
            // btnFcal_MS
            // 
            this.btnFcal_MS.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnFcal_MS.Location = new System.Drawing.Point(16, 587);
            this.btnFcal_MS.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFcal_MS.Name = "btnFcal_MS";
            this.btnFcal_MS.Size = new System.Drawing.Size(69, 31);
            this.btnFcal_MS.TabIndex = 92;
            this.btnFcal_MS.Text = "MS";
            this.btnFcal_MS.UseVisualStyleBackColor = true;
            this.btnFcal_MS.Click += new System.EventHandler(this.btnFcal_MS_Click);
            // 
            // cmbFcal_stageType
            // 
            this.cmbFcal_stageType.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmbFcal_stageType.FormattingEnabled = true;
            this.cmbFcal_stageType.Location = new System.Drawing.Point(413, 377);
            this.cmbFcal_stageType.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.cmbFcal_stageType.Name = "cmbFcal_stageType";
            this.cmbFcal_stageType.Size = new System.Drawing.Size(237, 28);
            this.cmbFcal_stageType.TabIndex = 91;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.FlatStyle = FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label1.Location = new System.Drawing.Point(483, 351);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(159, 22);
            this.label1.TabIndex = 90;
            this.label1.Text = "Confirm min/max";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFcal_ConfirmMinMax
            // 
            this.txtFcal_ConfirmMinMax.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtFcal_ConfirmMinMax.Location = new System.Drawing.Point(413, 349);
            this.txtFcal_ConfirmMinMax.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFcal_ConfirmMinMax.Name = "txtFcal_ConfirmMinMax";
            this.txtFcal_ConfirmMinMax.Size = new System.Drawing.Size(63, 27);
            this.txtFcal_ConfirmMinMax.TabIndex = 89;
            this.txtFcal_ConfirmMinMax.Text = "0.1 mI";
            this.txtFcal_ConfirmMinMax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txt_KeyDown_Enter);
            this.txtFcal_ConfirmMinMax.Leave += new System.EventHandler(this.txtFcal_ConfirmMinMax_Leave);
            // 
            // btnFcal_TW
            // 
            this.btnFcal_TW.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnFcal_TW.Location = new System.Drawing.Point(166, 587);
            this.btnFcal_TW.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFcal_TW.Name = "btnFcal_TW";
            this.btnFcal_TW.Size = new System.Drawing.Size(69, 31);
            this.btnFcal_TW.TabIndex = 86;
            this.btnFcal_TW.Text = "TW";
            this.btnFcal_TW.UseVisualStyleBackColor = true;
            this.btnFcal_TW.Click += new System.EventHandler(this.btnFcal_TW_Click);
            // 
            // btnFcal_DA
            // 
            this.btnFcal_DA.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnFcal_DA.Location = new System.Drawing.Point(91, 587);
            this.btnFcal_DA.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFcal_DA.Name = "btnFcal_DA";
            this.btnFcal_DA.Size = new System.Drawing.Size(69, 31);
            this.btnFcal_DA.TabIndex = 85;
            this.btnFcal_DA.Text = "DA";
            this.btnFcal_DA.UseVisualStyleBackColor = true;
            this.btnFcal_DA.Click += new System.EventHandler(this.btnFcal_DA_Click);
            // 
            // btnFcal_Cal
            // 
            this.btnFcal_Cal.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnFcal_Cal.Location = new System.Drawing.Point(403, 534);
            this.btnFcal_Cal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnFcal_Cal.Name = "btnFcal_Cal";
            this.btnFcal_Cal.Size = new System.Drawing.Size(133, 65);
            this.btnFcal_Cal.TabIndex = 81;
            this.btnFcal_Cal.Text = "Cal";
            this.btnFcal_Cal.UseVisualStyleBackColor = true;
            this.btnFcal_Cal.Click += new System.EventHandler(this.btnFcal_Cal_Click);
            // 
            // txtFcal_status
            // 
            this.txtFcal_status.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtFcal_status.Location = new System.Drawing.Point(220, 632);
            this.txtFcal_status.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFcal_status.Name = "txtFcal_status";
            this.txtFcal_status.Size = new System.Drawing.Size(617, 27);
            this.txtFcal_status.TabIndex = 80;
            // 
            // label17
            // 
            this.label17.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.FlatStyle = FlatStyle.Flat;
            this.label17.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label17.Location = new System.Drawing.Point(657, 379);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(115, 22);
            this.label17.TabIndex = 75;
            this.label17.Text = "stage";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbFcal_stage
            // 
            this.cmbFcal_stage.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmbFcal_stage.FormattingEnabled = true;
            this.cmbFcal_stage.Location = new System.Drawing.Point(413, 415);
            this.cmbFcal_stage.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.cmbFcal_stage.Name = "cmbFcal_stage";
            this.cmbFcal_stage.Size = new System.Drawing.Size(237, 28);
            this.cmbFcal_stage.TabIndex = 74;
            // 
            // label10
            // 
            this.label10.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.FlatStyle = FlatStyle.Flat;
            this.label10.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label10.Location = new System.Drawing.Point(76, 637);
            this.label10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(159, 22);
            this.label10.TabIndex = 69;
            this.label10.Text = "Delay (sec)";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtFcal_delay
            // 
            this.txtFcal_delay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtFcal_delay.Location = new System.Drawing.Point(6, 632);
            this.txtFcal_delay.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFcal_delay.Name = "txtFcal_delay";
            this.txtFcal_delay.Size = new System.Drawing.Size(63, 27);
            this.txtFcal_delay.TabIndex = 68;
            this.txtFcal_delay.Text = "0.5";
            // 
            // txtFcal_Descr
            // 
            this.txtFcal_Descr.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtFcal_Descr.Location = new System.Drawing.Point(6, 552);
            this.txtFcal_Descr.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFcal_Descr.Name = "txtFcal_Descr";
            this.txtFcal_Descr.Size = new System.Drawing.Size(229, 27);
            this.txtFcal_Descr.TabIndex = 67;
            this.txtFcal_Descr.Text = "New Description";
            // 
            // label4
            // 
            this.label4.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.FlatStyle = FlatStyle.Flat;
            this.label4.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label4.Location = new System.Drawing.Point(150, 410);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(159, 22);
            this.label4.TabIndex = 66;
            this.label4.Text = "Pnt Cnt";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            this.label3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.FlatStyle = FlatStyle.Flat;
            this.label3.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label3.Location = new System.Drawing.Point(76, 410);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(99, 22);
            this.label3.TabIndex = 65;
            this.label3.Text = "Range";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbFcal_calsDisplay
            // 
            this.cmbFcal_calsDisplay.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.cmbFcal_calsDisplay.FormattingEnabled = true;
            this.cmbFcal_calsDisplay.Location = new System.Drawing.Point(6, 513);
            this.cmbFcal_calsDisplay.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.cmbFcal_calsDisplay.Name = "cmbFcal_calsDisplay";
            this.cmbFcal_calsDisplay.Size = new System.Drawing.Size(229, 28);
            this.cmbFcal_calsDisplay.TabIndex = 8;
            // 
            // txtFcal_rangeNearCnt
            // 
            this.txtFcal_rangeNearCnt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtFcal_rangeNearCnt.Location = new System.Drawing.Point(150, 436);
            this.txtFcal_rangeNearCnt.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFcal_rangeNearCnt.Name = "txtFcal_rangeNearCnt";
            this.txtFcal_rangeNearCnt.Size = new System.Drawing.Size(63, 27);
            this.txtFcal_rangeNearCnt.TabIndex = 3;
            this.txtFcal_rangeNearCnt.Text = "51";
            // 
            // txtFcal_rangeNear
            // 
            this.txtFcal_rangeNear.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.txtFcal_rangeNear.Location = new System.Drawing.Point(81, 436);
            this.txtFcal_rangeNear.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.txtFcal_rangeNear.Name = "txtFcal_rangeNear";
            this.txtFcal_rangeNear.Size = new System.Drawing.Size(63, 27);
            this.txtFcal_rangeNear.TabIndex = 2;
            this.txtFcal_rangeNear.Text = "500 mI";
            // 
            // chtFCal
            // 
            chartArea1.Name = "ChartArea1";
            this.chtFCal.ChartAreas.Add(chartArea1);
            this.chtFCal.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.chtFCal.Location = new System.Drawing.Point(28, 48);
            this.chtFCal.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chtFCal.Name = "chtFCal";
            legend1.Name = "Legend1";
            this.chtFCal.Legends.Add(legend1);
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chtFCal.Series.Add(series1);
            this.chtFCal.Size = new System.Drawing.Size(1113, 288);
            this.chtFCal.TabIndex = 1;
            this.chtFCal.Text = "chart1";
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblStatus.AutoSize = true;
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.lblStatus.FlatStyle = FlatStyle.Flat;
            this.lblStatus.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblStatus.Location = new System.Drawing.Point(13, 744);
            this.lblStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(90, 20);
            this.lblStatus.TabIndex = 60;
            this.lblStatus.Text = "Read Cnt:";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPCrssi
            // 
            this.lblPCrssi.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lblPCrssi.AutoSize = true;
            this.lblPCrssi.BackColor = System.Drawing.Color.Transparent;
            this.lblPCrssi.FlatStyle = FlatStyle.Flat;
            this.lblPCrssi.Font = new System.Drawing.Font("Consolas", 13.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPCrssi.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblPCrssi.Location = new System.Drawing.Point(869, 751);
            this.lblPCrssi.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblPCrssi.Name = "lblPCrssi";
            this.lblPCrssi.Size = new System.Drawing.Size(168, 27);
            this.lblPCrssi.TabIndex = 61;
            this.lblPCrssi.Text = "PC RSSI: off";
            this.lblPCrssi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkSaveData
            // 
            this.chkSaveData.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.chkSaveData.Appearance = System.Windows.Forms.Appearance.Button;
            this.chkSaveData.Font = new System.Drawing.Font("Consolas", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkSaveData.Location = new System.Drawing.Point(509, 744);
            this.chkSaveData.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.chkSaveData.Name = "chkSaveData";
            this.chkSaveData.Size = new System.Drawing.Size(353, 53);
            this.chkSaveData.TabIndex = 89;
            this.chkSaveData.Text = "Save Data To File";
            this.chkSaveData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkSaveData.UseVisualStyleBackColor = true;
            this.chkSaveData.CheckedChanged += new System.EventHandler(this.chkSaveData_CheckedChanged);
            // 
            // tblMain
            // 
            this.tblMain.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.tblMain.ColumnCount = 6;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tblMain.Controls.Add(this.btnMain_Config, 3, 0);
            this.tblMain.Controls.Add(this.btnMain_Connect, 0, 0);
            this.tblMain.Controls.Add(this.btnMain_Display, 1, 0);
            this.tblMain.Controls.Add(this.btnMain_Graph, 2, 0);
            this.tblMain.Controls.Add(this.btnMain_Exit, 5, 0);
            this.tblMain.Controls.Add(this.btnMain_Admin, 4, 0);
            this.tblMain.Location = new System.Drawing.Point(9, 10);
            this.tblMain.Margin = new System.Windows.Forms.Padding(2);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 1;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Size = new System.Drawing.Size(1205, 58);
            this.tblMain.TabIndex = 90;
            // 
            // btnMain_Config
            // 
            this.btnMain_Config.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.btnMain_Config.Location = new System.Drawing.Point(725, 2);
            this.btnMain_Config.Margin = new System.Windows.Forms.Padding(2);
            this.btnMain_Config.Name = "btnMain_Config";
            this.btnMain_Config.Size = new System.Drawing.Size(116, 54);
            this.btnMain_Config.TabIndex = 91;
            this.btnMain_Config.Text = "Config";
            this.btnMain_Config.UseVisualStyleBackColor = true;
            this.btnMain_Config.Click += new System.EventHandler(this.btnMain_Menu_Click);
            // 
            // btnMain_Connect
            // 
            this.btnMain_Connect.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.btnMain_Connect.Location = new System.Drawing.Point(2, 2);
            this.btnMain_Connect.Margin = new System.Windows.Forms.Padding(2);
            this.btnMain_Connect.Name = "btnMain_Connect";
            this.btnMain_Connect.Size = new System.Drawing.Size(237, 54);
            this.btnMain_Connect.TabIndex = 75;
            this.btnMain_Connect.Text = "Connect";
            this.btnMain_Connect.UseVisualStyleBackColor = true;
            this.btnMain_Connect.Click += new System.EventHandler(this.btnMain_Menu_Click);
            // 
            // btnMain_Display
            // 
            this.btnMain_Display.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.btnMain_Display.Location = new System.Drawing.Point(243, 2);
            this.btnMain_Display.Margin = new System.Windows.Forms.Padding(2);
            this.btnMain_Display.Name = "btnMain_Display";
            this.btnMain_Display.Size = new System.Drawing.Size(237, 54);
            this.btnMain_Display.TabIndex = 76;
            this.btnMain_Display.Text = "Display";
            this.btnMain_Display.UseVisualStyleBackColor = true;
            this.btnMain_Display.Click += new System.EventHandler(this.btnMain_Menu_Click);
            // 
            // btnMain_Graph
            // 
            this.btnMain_Graph.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.btnMain_Graph.Location = new System.Drawing.Point(484, 2);
            this.btnMain_Graph.Margin = new System.Windows.Forms.Padding(2);
            this.btnMain_Graph.Name = "btnMain_Graph";
            this.btnMain_Graph.Size = new System.Drawing.Size(237, 54);
            this.btnMain_Graph.TabIndex = 77;
            this.btnMain_Graph.Text = "Graph";
            this.btnMain_Graph.UseVisualStyleBackColor = true;
            this.btnMain_Graph.Click += new System.EventHandler(this.btnMain_Menu_Click);
            // 
            // btnMain_Exit
            // 
            this.btnMain_Exit.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.btnMain_Exit.Location = new System.Drawing.Point(965, 2);
            this.btnMain_Exit.Margin = new System.Windows.Forms.Padding(2);
            this.btnMain_Exit.Name = "btnMain_Exit";
            this.btnMain_Exit.Size = new System.Drawing.Size(238, 54);
            this.btnMain_Exit.TabIndex = 74;
            this.btnMain_Exit.Text = "Exit";
            this.btnMain_Exit.UseVisualStyleBackColor = true;
            this.btnMain_Exit.Click += new System.EventHandler(this.btnMain_Menu_Click);
            // 
            // btnMain_Admin
            // 
            this.btnMain_Admin.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.btnMain_Admin.Location = new System.Drawing.Point(845, 2);
            this.btnMain_Admin.Margin = new System.Windows.Forms.Padding(2);
            this.btnMain_Admin.Name = "btnMain_Admin";
            this.btnMain_Admin.Size = new System.Drawing.Size(116, 54);
            this.btnMain_Admin.TabIndex = 78;
            this.btnMain_Admin.Text = "Admin";
            this.btnMain_Admin.UseVisualStyleBackColor = true;
            this.btnMain_Admin.Click += new System.EventHandler(this.btnMain_Menu_Click);

            //////////////////////////////////////////////////////////
            // 
            // frmwDMS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1232, 810);
            this.Controls.Add(this.tabcMain);
            this.Controls.Add(this.chkSaveData);
            this.Controls.Add(this.lblPCrssi);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.tblMain);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MinimumSize = new System.Drawing.Size(1250, 850);
            this.Name = "frmwDMS";
            this.Text = "wDMS Control 2025-05-19";
            this.Load += new EventHandler(this.frmDMS_Load);

            //////////////////////////////////////////////////////////
            //////////////////////////////////////////////////////////
            this.tabcMain.ResumeLayout(false);
            this.tabWiFi.ResumeLayout(false);
            this.tabWiFi.PerformLayout();
            this.tabAdmin.ResumeLayout(false);
            this.tabAdmin.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtAdmin_cal)).EndInit();
            this.tabConfig.ResumeLayout(false);
            this.tabConfig.PerformLayout();
            this.tabDisplay.ResumeLayout(false);
            this.tblDisplay.ResumeLayout(false);
            this.tabGraph.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chtCMS)).EndInit();
            this.tabTest.ResumeLayout(false);
            this.tabTest.PerformLayout();
            this.tabFactoryConfig.ResumeLayout(false);
            this.tabFactoryConfig.PerformLayout();
            this.tabF_Cal.ResumeLayout(false);
            this.tabF_Cal.PerformLayout();
            this.tabFcal_debug.ResumeLayout(false);
            this.tabFcalD_Cal.ResumeLayout(false);
            this.tabFcalD_Cal.PerformLayout();
            this.tabFcalD_Confirm.ResumeLayout(false);
            this.tabFcalD_Confirm.PerformLayout();
            this.tabFcalD_Mod.ResumeLayout(false);
            this.tabFcal_move.ResumeLayout(false);
            this.tabFcal_move.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chtFCal)).EndInit();
            this.tblMain.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
