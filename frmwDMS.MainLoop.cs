/*
 * Runs the polling loop behind the start button until that button is marked canceled or every
 * sensor is gone or offline. Each pass syncs all entries of dmsA, peeks each sensor's newest
 * sample into lastTA, optionally queues data to the save file, then serves only the tab page now
 * selected. A page runs its Init code when it is first shown, tracked through lastPage, while most
 * redraws wait for the 200 ms display flag. Every exit goes through endMain, with -1 for a lost
 * group and 0 for a cancel.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using static SelleLin.clsT;

namespace SelleLin
{
    public partial class frmwDMS : Form
    {
        #region --------------- mainLoop() ---------------
        private async Task<int> mainLoop(string ProgTitle, Button btn)
        {
            // Starts at index 1, so btnMainA[0] keeps its current Enabled state.
            for (int i = 1; i < btnMainA.Length; i++) { btnMainA[i].Enabled = true; }//All pages

            int iMain = 0;
            // Local wrapper so each exit path hands the same button to the stop handler; msg
            // defaults to empty and rtn to -1.
            Task<int> endMain(string msg = "", int rtn = -1) => btnAdmin_AllBurnIn_Stop_Handler(btn, msg, rtn);

            X_tagBtn.X_BackColor(btn, Util.Colors.Green);
            int lastRow = -1;
            cmbAdmin_rowSelect.SelectedIndex = 0;
            var sw_display = Stopwatch.StartNew();
            TabPage lastPage = null;
            var sw_samples = Stopwatch.StartNew();
            clsLog.Qfile.FirstFileSend = true;

            await Task.Delay(100);
            bool bDisplayChange;
            clsT[] lastTA = new clsT[dmsA.Length];
            // Called with true before the loop, while the check inside the loop passes false;
            // after the loop the same true form decides which log line is written.
            X_tagBtn.X_Canceled(btn, true); //clear
            while (true)
            {
                //test for cancel
                if (X_tagBtn.X_Canceled(btn, false)) break;

                //----------------- dmsA[]sync()  -----------------------------
                clsDMS.SyncRtn[] syncRtn;
                // Entries of the result may be null, so each one is checked before it is read.
                syncRtn = await clsDMS.SyncA(dmsA, clsDMS.E_SyncFunc.sync);
                foreach (clsDMS.SyncRtn sr in syncRtn)
                {
                    // Setting lastPage to null makes the page-change test fail on this pass, so
                    // the visible page runs its Init block again with the reloaded calibrations.
                    if (sr != null && sr.CalsReloaded) lastPage = null; //CalsReloated; force update
                }
                //--------------------------------------------------------------

                //--------------------resync  lastTA  if necessary-----------------
                //lastTA isn't queued so it won't get resync if necessary; check here
                for (int i = 0; i < dmsA.Length; i++)
                {
                    if (dmsA[i] == null) lastTA[i].Clear();
                    // Without a new target the row keeps its last one, not an empty sample.
                    else
                    {
                        // Item1 reports whether a sample was available; lastTA[i] is replaced only
                        // then.
                        var peek = await X_util.X_TryPeek(dmsA[i].qTlast.Reader);  //qT.History is default;  qT.Last only used to lock down
                        if (peek.Item1) lastTA[i] = peek.Item2;
                    }
                }
                //-----------------------------------------------------

                //-------------------check Main connection loss-------------------
                bool bAnyA = false; bool bConnectedA = false;
                // A sensor counts as connected if its link is not WIFI, or if it is WIFI and
                // IPdata.Online is true; for example, one serial sensor and one offline WIFI
                // sensor still keep the loop running.
                for (int i = 0; i < dmsA.Length; i++)
                {
                    if (dmsA[i] != null) 
                    {
                        bAnyA = true; 
                        if ((dmsA[i].Com.Connect.comType != ComUtil.eComTypes.WIFI) || dmsA[i].Com.Connect.IPdata.Online) bConnectedA = true;
                    }  
                    
                }
                // An array with no non-null entry ends the loop at once with -1.
                if (!bAnyA) { return await endMain("sensor group is null", -1); }

                if (!bConnectedA) { return await endMain("sensor group connection lost", -1); }
                //-----------------------------------------------------------

                //save data to file
                if (chkSaveData.Checked)
                {
                    // The queue is reset with the file name and timestamp option only when the
                    // change flag is set while the box is checked, not on every pass.
                    if (X_tagChk.X_getValChanged(chkSaveData, true))
                    {
                        clsLog.Qfile.ResetQ(txtConfig_SaveDataFile.Text, chkConfig_AddTS.Checked);
                    }
                    // The checkbox text shows the running SaveCnt after its on-text.
                    chkSaveData.Text = X_tagChk.X_getTagChk(chkSaveData).TextOn + $" ({clsLog.Qfile.SaveCnt})";
                    await clsLog.Qfile.TargetToQ(dmsA, clsLog.E_SaveFormat.CSV, chkConfig_FilterDataToFile.Checked);
                }

                bDisplayChange = false;
                // The loop itself runs as fast as SyncA returns, and this flag lets a redraw
                // through at most about every 200 ms; with 50 ms passes roughly every fifth pass
                // redraws.
                if (sw_display.ElapsedMilliseconds > 200)
                {
                    bDisplayChange = true;
                    sw_display.Restart();
                }
                else bDisplayChange = false;


                if (bDisplayChange)
                {
                    int iCnt = 0;
                    // Sums the current reader counts of all non-null sensors; sw_samples is never
                    // restarted, so the divisor is the time since the loop began.
                    foreach (clsDMS dms in dmsA) { if (dms != null) iCnt += dms.qT.Reader.Count; }
                    double secs = sw_samples.ElapsedMilliseconds / 1000.0;
                    // iMain cycles through 1 to 99 and then 0, for example 99 becomes 100 % 100 =
                    // 0; the text reads dmsA[0] to dmsA[3], so dmsA needs at least four slots.
                    X_tagBtn.X_TextFast(lblStatus, $"Read Cnt:{(iMain = (++iMain % 100))}\r\n" +
                        $"R1:{dmsA[0]?.qT.Reader.Count}:{dmsA[0]?.TfailCnt} R2:{dmsA[1]?.qT.Reader.Count}:{dmsA[1]?.TfailCnt} " +
                        $"R3:{dmsA[2]?.qT.Reader.Count}:{dmsA[2]?.TfailCnt} R4:{dmsA[3]?.qT.Reader.Count}:{dmsA[3]?.TfailCnt}" +
                        $" s/s:{(iCnt / secs):0.0}\r\n");
                }

                //----- Page: tabAdmin --------------------------------------------------------
                if (tabcMain.SelectedTab == tabAdmin)
                {
                    // Re-initializes when the row combo moved or the page has just been entered;
                    // lastRow is shared with tabF_Cal, which forces it to 0.
                    if (lastRow != cmbAdmin_rowSelect.SelectedIndex || !ReferenceEquals(lastPage, tabcMain.SelectedTab))
                    {
                        lastRow = cmbAdmin_rowSelect.SelectedIndex;
                        G_link_Admin.Init(dmsA[lastRow], tabAdmin);
                        X_tagCht.X_getTagCht(chtAdmin_cal).DisplayCal(dmsA[lastRow], 0);
                    }
                    if (bDisplayChange)
                    {
                        G_link_Admin.update_Controls();
                        // The calibration chart is redrawn for the chosen entry only when the
                        // combo's change flag is set, and only on display passes.
                        if (X_tagCmb.X_Changed(cmbAdmin_cals, true))
                        {
                            X_tagCht.X_getTagCht(chtAdmin_cal).DisplayCal(dmsA[lastRow], cmbAdmin_cals);
                        }
                    }
                }

                //----- Page : tabF_Cal -----------------------
                if (tabcMain.SelectedTab == tabF_Cal)
                {
                    // This page always works on dmsA[0], so lastRow is forced to 0 and any other
                    // value triggers Init.
                    if (lastRow != 0 || !ReferenceEquals(lastPage, tabcMain.SelectedTab))
                    {
                        lastRow = 0;   //only row1 supported
                        G_link_Fcal.Init(dmsA[lastRow], tabF_Cal);
                        // The transfer button is reset on each Init so an old state does not carry
                        // into the new page visit.
                        X_tagBtn.X_Reset(btnFcal_transfer);
                    }
                    if (bDisplayChange)
                    {
                        G_link_Fcal.update_Controls();

                        //Admin Window may be doing a transfer to dmsA[0]
                        if (dmsA[lastRow].CalNew.sending == true) btnFcal_Send.BackColor = Util.Colors.Yellow;
                        else btnFcal_Send.BackColor = X_tagBtn.X_getTagBtn(btnFcal_Send).BackColorDef;

                        //update sample window
                        if (!FcalInProg) 
                        {
                            // While no calibration is in progress, every refresh adds the latest
                            // sample to lstThistory.
                            clsT last = (await X_util.X_TryPeek(dmsA[lastRow].qTlast.Reader)).Item2;
                            // lstThistory only grows here; nothing in this method removes entries
                            // from it.
                            dmsA[lastRow].lstThistory.Add(last);
                            X_tagCht.X_getTagCht(chtFCal).DisplayHistory(dmsA[lastRow]);
                        }
                    }

                    // Passing true to X_Clicked is used for every one-shot button here, so each
                    // click is handled in one pass.
                    if (X_tagBtn.X_Clicked(btnFcal_transfer, true))
                    {
                        //transfer calcheck window calvalues to testcheck[lastRow].currentCal
                        //this will transfer when tareN received
                        clsDMS dms = dmsA[lastRow];
                        // The table is looked up by the sensor's current calTable value; the combo
                        // index is stored as a slot one higher, so index 0 becomes slot 1.
                        dms.CalTables.TryGetValue(dms.C.calTable.Val, out clsCalTable cal);

                        cal.Descr = txtFcal_Descr.Text;
                        cal.Slot = cmbFcal_calsDisplay.SelectedIndex + 1;
                        dms.CalNew.Cal = cal;  //update CalNew
                        dms.CalNew.send = true; //send on TARE of new weight
                    }

                    // Unlike transfer, Send edits the calibration already held in CalNew and sets
                    // send without replacing it.
                    if (X_tagBtn.X_Clicked(btnFcal_Send, true))
                    {
                        clsDMS.clsCalNew calNew = dmsA[lastRow].CalNew;
                        calNew.Cal.Descr = txtFcal_Descr.Text;
                        calNew.Cal.Slot = cmbFcal_calsDisplay.SelectedIndex + 1;
                        calNew.send = true;
                    }
                }

                //---- Config ---------------
                if (tabcMain.SelectedTab == tabConfig)
                {
                    // Config links are initialized only for non-null sensors, once per page visit.
                    if (!ReferenceEquals(lastPage, tabcMain.SelectedTab))
                    {
                        for (int i = 0; i < dmsA.Length; i++)
                        {
                            if (dmsA[i] != null) G_link_ConfigA[i].Init(dmsA[i], tabConfig, $"{i+1}");
                        }
                    }
                    for (int i = 0; i < dmsA.Length; i++)
                    {
                        // Controls refresh only where the sync result at the same index is
                        // non-null, which assumes syncRtn lines up with dmsA.
                        if (dmsA[i] != null && syncRtn[i] != null) G_link_ConfigA[i].update_Controls();
                    }
                }

                //---- Display  -----------
                if (tabcMain.SelectedTab == tabDisplay)
                {
                    if (!ReferenceEquals(lastPage, tabcMain.SelectedTab))
                    {
                        // Unlike the other pages, Init runs for every slot, including null
                        // sensors.
                        for (int i = 0; i < dmsA.Length; i++) G_link_displayA[i].Init(dmsA[i], tblDisplay, $"{i+1}");
                    }
                    // The shared tare label is read once before the loop, so one click resets
                    // every non-null sensor; each row label resets only its own sensor.
                    bool lbTareClicked = X_tagLbl.X_getLblBtnClicked(lblDisplay_tareN0, true);
                    for (int i = 0; i < lblDisplay_tareN_A.Length; i++)
                    {
                        if ((lbTareClicked || X_tagLbl.X_getLblBtnClicked(lblDisplay_tareN_A[i], true)) && dmsA[i] != null) dmsA[i].tareReset();
                    }

                    if (bDisplayChange)
                    {
                        // Layout is suspended while all rows update so the table lays out once per
                        // refresh.
                        tblDisplay.SuspendLayout();
                        for(int i = 0; i < G_link_displayA.Length; i++) G_link_displayA[i].update_Controls();
                        tblDisplay.ResumeLayout();
                    }
                }

                //----- Graphs  -----------
                if (tabcMain.SelectedTab == tabGraph)
                {
                    if (!ReferenceEquals(lastPage, tabcMain.SelectedTab))
                    {
                        for (int i = 0; i < dmsA.Length; i++)
                        {
                            if (dmsA[i] != null)
                            {
                                G_link_GraphA[i].Init(dmsA[i], tabGraph, $"{i+1}");
                                // Series points are cleared on entry so a new visit does not show
                                // points left from an earlier one.
                                G_serRx[i].Points.Clear();
                            }
                        }
                    }
                    // Graph controls update on every pass, not only on display passes.
                    for (int i=0; i < G_link_GraphA.Length; i++) G_link_GraphA[i].update_Controls();

                    if (bDisplayChange)
                    {
                        for (int i= 0; i < G_serRx.Length; i++)
                        {
                            // Each series is emptied and rebuilt from the full history, so a point
                            // appears once per refresh rather than being added again.
                            G_serRx[i]?.Points?.Clear();
                            // lastTA[i] is appended even when no new sample arrived, repeating the
                            // previous point.
                            if (dmsA[i] != null) dmsA[i].lstThistory.Add(lastTA[i]);   //the history the graph plots
                            if (chkGraph_RA[i].Checked)
                            {
                                if (dmsA[i] != null)
                                {
                                    // X is angleX and Y is tareN in mm, drawn on a fixed 0 to 360
                                    // by -10 to 10 grid with 45-degree steps.
                                    foreach (clsT t in dmsA[i].lstThistory) G_serRx[i]?.Points?.AddXY(t.angleX, t.tareN.ToDbl(clsUOM.E_UOM.mm));
                                }
                            }
                        }

                        // The chart is cleared and all series are added back in index order, then
                        // fixed axes are applied.
                        X_tagCht.X_getTagCht(chtCMS).ClearChart();
                        for(int i= 0; i < G_serRx.Length; i++) X_tagCht.X_getTagCht(chtCMS).AddSeries(G_serRx[i]);
                        X_tagCht.X_getTagCht(chtCMS).AxisRange(0, 360, -10, 10);
                        X_tagCht.X_getTagCht(chtCMS).AxisInterval(45);
                    }
                }
                // Recorded at the end of each pass so the next pass can tell a page change from
                // staying on the same page.
                lastPage = tabcMain.SelectedTab;
            }//while()

            //test for exit due to error
            if (X_tagBtn.X_Canceled(btn, true)) txtLog.AppendText($"main canceled\r\n");
            else txtLog.AppendText($"main exit--not canceled\r\n");
            // Reached only through the cancel break, so this path returns 0 while the connection
            // exits return -1.
            return await endMain("", 0);
        }
        #endregion

    }
}
