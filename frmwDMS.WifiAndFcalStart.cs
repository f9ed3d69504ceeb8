/*
 * Two button handlers: one connects up to four WiFi sensors by serial number, syncs them and then
 * stays inside the live display loop; the other runs a stage-driven calibration for one sensor and
 * then a confirm pass over the same distances. The calibration pass records the signal at each
 * stage position and, unless RCflag is set, divides all signals by a peak value. The confirm pass
 * converts fresh samples back to distance with the new table and logs the error against the stage.
 * Both handlers share the dmsA array, and every exit goes through a local endStart or endFcal that
 * passes the message and return code to a common finishing handler. FcalStart_Click needs the
 * chosen dmsA slot to exist with its connection open.
 */
using System;
using System.Linq;
using System.Runtime;
using System.Threading.Tasks;
using System.Windows.Forms;


using static SelleLin.clsDMS;
using static SelleLin.clsUOM;
using static SelleLin.Util;

namespace SelleLin
{
    public partial class frmwDMS : Form
    {
        /// <summary>
        /// Returns 0 without doing anything when the button is already in progress; otherwise the
        /// result comes from endStart, either -1 on an early failure or mainLoop's return value.
        /// </summary>
        private async Task<int> WifiStart_Click(Button btn) {

            // WiFiConnected is set before any check, so it is already true when the early failure
            // exits below run.
            if ( X_tagBtn.X_InProg(btn) )  return 0;   WiFiConnected          = true;    btn.X_BackColor(Colors.Yellow);

            // Scan and USB connect are disabled for the whole run, and their state is left to the
            // finishing handler.
            btnWiFi_Scan.Enabled  =  btnAdmin_UsbConnect.Enabled = false;   WiFiRescan = true;

            // Nothing is opened unless the WiFi scan loop is running, and the exit code is then
            // -1.
            if ( clsCom.WifiLoopState != E_loopState.run )                      { return await endStart("WiFi Scan not running",  -1); }

            // A C# local function can be called above its declaration, so the early return above
            // already routes through this wrapper.
            Task<int> endStart(string msg = "", int rtn = -1) => btnAdmin_AllBurnIn_Start_Handler(btn, msg, rtn);

            // The text box order fixes the slot order: txtWifi_SnR1 feeds dmsA[0], which is "row
            // 1" in the selector filled below.
            TextBox[]     textA = {txtWifi_SnR1,txtWifi_SnR2,txtWifi_SnR3,txtWifi_SnR4};

            // The previous sensor array is replaced on every start, not extended.
            dmsA = new  clsDMS[4];  

            // Each slot gets its own WIFI connection object, so the four sensors share no
            // connection state.
            for (int i=0; i<dmsA.Length; i++) { clsComConnect  dmsCom = new ();  dmsCom.comType = ComUtil.eComTypes.WIFI;

                                               // The serial number text is read as an integer and
                                               // looked up as IP data through clsCom.
                                               dmsCom.IPdata = clsCom.SerialToIPdata(textA[i].X_toInt()); 
             
                                               dmsA[i] = new clsDMS(dmsCom);

                                               // Errors from these sensors are not shown as message
                                               // boxes, and standby is turned off.
                                               dmsA[i].MsgBoxError = false;  dmsA[i].Standby = false; 

                                               // A serial number with no IP data leaves its slot
                                               // null; if all four end up null, the start is
                                               // stopped.
                                               if (dmsA[i]?.Com.Connect.IPdata == default) dmsA[i] = null;  
                                             
                                             } if ( dmsA.All(e => e == default) )  { return await endStart("no WiFi sensors found",  -1); }

            //-------------------------------------------

            clsDMS.SyncRtn[]  syncRtn =  await  SyncA(dmsA,  E_SyncFunc.sync);

            // syncRtn runs parallel to dmsA, and a nonzero status on any non-null slot aborts the
            // whole start.
            for (int i=0; i<dmsA.Length; i++) if(dmsA[i] != null) if (syncRtn[i].Status != 0) {  return await endStart("Module connect failed (init)",  -1); }

            //--------------------------------------------------------
        
            cmbAdmin_rowSelect.Items.Clear();    cmbAdmin_rowSelect.X_getTagCmb();

                                                                                    //-----

                                                cmbAdmin_rowSelect.Items.Add("row 1");   cmbAdmin_rowSelect.Items.Add("row 2"); 

                                                 // All four rows are always added, even for slots
                                                 // that were left null.
                                                 cmbAdmin_rowSelect.Items.Add("row 3");   cmbAdmin_rowSelect.Items.Add("row 4"); 

            // The text change tells the user that a second press closes the connection.
            btnWifi_SensorStart.Text = "Connection\r\n (Press to Close)";
                
            // Display is enabled before the PerformClick below, because WinForms ignores
            // PerformClick on a button that cannot be selected.
            btnWiFi_Scan.Text = "Running...";    btnMain_Display.Enabled = true;  
        
            // mainLoop is awaited here, so this handler stays active until the live loop ends, and
            // its return value is passed on.
            btnMain_Display.PerformClick();       int  mainRtn = await mainLoop("WiFi", btn);      return await endStart("",  mainRtn);
        
        }
        //---------------------------------------------

        private async Task<int>  FcalStart_Click(Button btn, int dmsIndex, clsUOM.E_UOM uom)  {
            
            // Returns 1 when already in progress; each run gets a fresh clsStage that is handed to
            // endFcal for cleanup.
            if ( X_tagBtn.X_InProg(btn) )  return 1;   FcalInProg = true;  clsStage   stage = new ();
            // Each call to getSample asks for 3 samples from the chosen sensor.
            Task<int> endFcal(string msg = "", int rtn = 0) => btnSensorFcal_Handler(dmsIndex, stage, btn, msg, rtn);   Task<clsT> getSample(int cnt) => getSensorSampleAsync(dmsIndex, cnt);
            //------------------
            if (dmsA[dmsIndex]  is not {Com.openState : clsCom.E_OpenState.Open } ) {  return await endFcal("Open DMS first"); } btn.X_BackColor(Colors.Yellow);

            // The stage is chosen through the cmbFcal_stage selection; if it cannot be
            // initialized, nothing else runs.
            if ( ! await   stage.Init(cmbFcal_stage) )  {  return await endFcal("Stage not found"); }

            // The sensor's existing calibrations are drawn before the new run starts.
            chtFCal.X_getTagCht().DisplayCal(dmsA[dmsIndex], cmbFcal_calsDisplay);
            //-------------------------------------
            
            var calNew = dmsA[dmsIndex].CalNew;
            
            // The near count falls back to 51 points when its text cannot be read; the far range
            // is always read in mI when it has no unit, whatever unit is chosen in the config.
            calNew.lstDist = calArrayUOM( txtFcal_rangeNear.X_to_dUOM("near range error", cmbConfig_uom),  txtFcal_rangeNearCnt.X_toInt("pnt cnt error", 51),
                                          
                                          txtFcal_rangeFar.X_to_dUOM(_uom : E_UOM.mI),                   txtFcal_rangeFarCnt.X_toInt()                        );  
                                
            // An empty distance table stops the run; lstConfirmErr gets a new empty list here and
            // is cleared again before the confirm pass.
            if (calNew.lstDist.Count == default) { return await endFcal("check cal table values"); }   calNew.lstConfirmErr = [];
            
            //--------------------------
            
            if ( ! await stage.Home(true) )  { return await endFcal(); }
            
            // Cancel is still possible after homing, before any point is recorded.
            if (MessageBox.Show("Start Cal","", MessageBoxButtons.OKCancel) == DialogResult.Cancel) { return await endFcal(); }

            // The slot is taken from the calibration selected now, and it is stored on the new
            // table only after both passes succeed.
            btn.X_BackColor(Colors.Green);   int  slot = ((clsCalTable)cmbFcal_calsDisplay.SelectedItem).Slot;

            // Old points and the old log text are cleared, so the table holds only this run.
            calNew.Cal.Pnts.Clear(); txtFcal_calData.Clear();   
            
            //----------------------
            
            for (int i = 0;  i < calNew.lstDist.Count; i++)  {  if ( btn.X_Canceled(true) )    { return await endFcal(); }

                                                                // The stage is sent to the planned distance, but the
                                                                // point stores the read-back position taken below.
                                                                await stage.GotoDist(calNew.lstDist[i]);

                                                                // The settle delay is typed in seconds; for example,
                                                                // 0.5 becomes 500 ms.
                                                                await Task.Delay((int)(txtFcal_delay.X_toDbl() * 1000));

                                                                var sample = await getSample(3);

                                                                // Reading the position after sampling records where
                                                                // the stage actually is.
                                                                clsUOM.DistUOM  dist    = await stage.ReadDist();
                                                                
                                                                clsCalPnt       calPnt  = new();               calPnt.Distance = dist;

                                                                // Raw signal is stored here; it is normalized after
                                                                // the loop unless RCflag is set.
                                                                calPnt.signal  = sample.signal;  calPnt.snr = sample.snr;  

                                                                calNew.Cal.AddPnt(calPnt);

                                                                //-----                                               

                                                                txtFcal_calData.AppendText   
                                                                                    (
                                                                                        calPnt.Distance.ToDbl().X_toStr(8) + "\t" + calPnt.signal.X_toStr(8) + "\t" 
                                                                                        
                                                                                        + calPnt.snr +  "\r\n"
                                                                                    ); 
                                                                // The status line shows the planned distance next to
                                                                // the measured one so that positioning errors can be
                                                                // seen.
                                                                txtFcal_status.Text =   $"pnt:{i} lstd:{ calNew.lstDist[i].Scalar.X_toStr(8)}" 
                                                                    
                                                                                        + $" dist:{ calPnt.Distance.Scalar.X_toStr(8)}"
                                                                                            + $" sig:{ sample.signal.X_toStr(8)}" 
                                                                                                + $" snr:{sample.snr}" + $" temp:{sample.temp}";

                // The chart is redrawn after each point so the curve grows live.
                chtFCal.X_getTagCht().DisplayCal(calNew.Cal,  uom);
                    
            }   //    for each cal distance  (start to finish)
            //--------------------------------
            
            if ( ! dmsA[dmsIndex].C.RCflag.Val ) {       double  scale         = dmsA[dmsIndex].C.Dpeak.Val;
                                                        
                                                        // If every recorded signal is zero or negative,
                                                        // scale stays 0 and Dpeak is not written; a
                                                        // divisor of 0 stops the cal below.
                                                        if (chkFcal_DautoPeak.Checked) { scale   = 0;
                                                       
                                                                        // Picks the largest signal; for example, signals
                                                                        // 0.2, 0.8 and 0.5 give a scale of 0.8.
                                                                        foreach(var pnt in calNew.Cal.Pnts)   { if  (pnt.signal > scale  ) scale = pnt.signal; }

                                                                    if (scale > 0) dmsA[dmsIndex].C.Dpeak.ValW = scale;
                                                        }
                                    // This check also covers a Dpeak of 0 read from the sensor
                                    // when auto peak is off.
                                    if (scale == 0) { return await endFcal("Dpeak error"); }
                                    // With scale 0.8, signals 0.2 and 0.8 become 0.25 and 1.0;
                                    // each point is written back by index.
                                    for (int i = 0;  i < calNew.Cal.Pnts.Count; i++)  { var pnt = calNew.Cal.Pnts[i]; pnt.signal /= scale;

                                                        calNew.Cal.Pnts[i]   = pnt;
                                                      }  
                
            }
            //-----------------------------
            
            calNew.Cal.Descr                  =   txtFcal_Descr.Text;
            
            // The confirm lists are emptied so that they line up index for index with lstDist.
            calNew.Cal.Slot  =  slot;    calNew.lstConfirm.Clear();   
            
            calNew.lstConfirmErr.Clear(); txtFcal_err.Clear();  

            
            // Reversing lets the confirm pass run in the opposite direction; for example, 10, 20,
            // 30 is visited as 30, 20, 10.
            if ( chkFcal_ConfirmReverse.Checked )   calNew.lstDist.Reverse();
            //---------------------
            
            for (int i = 0;  i < calNew.lstDist.Count; i++)  {  

                                                                // In this pass a cancel returns 1, while the
                                                                // calibration pass returns endFcal's default of 0.
                                                                if ( btn.X_Canceled(true) )  { return await endFcal("",1); }   
                                                                    
                                                                // Unlike the first pass, a failed move here stops
                                                                // the run.
                                                                if (!await stage.GotoDist(calNew.lstDist[i]))  { return await endFcal("stage failed",1); }
                                                                                                                                        
                                                                await Task.Delay((int)(txtFcal_delay.X_toDbl() * 1000));

                                                                clsT  temp = await getSample(3);
                                                                                                
                                                                DistUOM  setDist = await stage.ReadDist();
                                                                
                                                                // temp is passed by ref so sigToDist can fill distnC
                                                                // and distfC from the new table.
                                                                dmsA[dmsIndex].sigToDist(ref temp, calNew.Cal);
        
                                                                // sigToDist fills both a near and a far distance for
                                                                // the same signal; the error for this point is taken
                                                                // as the one of the two differences from the stage
                                                                // position that is smaller in size.
                                                                DistUOM  errF  = setDist - temp.distfC;    DistUOM  errN  =  setDist - temp.distnC; 
                                                                    
                                                                // Example: stage 100, near 98, far 140 gives errN 2
                                                                // and errF -40, so err is 2; the log line always
                                                                // shows the near distance.
                                                                DistUOM  err           =  (errN.Abs() < errF.Abs()) ? errN : errF;                                  txtFcal_err.AppendText 
        
                                                                                            (
                                                                                                setDist.ToStr(uom)  +  " : "+ temp.distnC.ToStr(uom) + " : " +  err.ToStr(uom)    +   "\r\n"
                                                                                            ); 
                                                                
                                                                // lstConfirm and lstConfirmErr grow together, one
                                                                // entry per visited distance.
                                                                calNew.lstConfirm.Add(temp);    calNew.lstConfirmErr.Add(err);

                                                                //------
                                                                txtFcal_status.Text =  $"pnt:{i}  dist:{temp.calDist}" + $" sig:{temp.signal.X_toStr(8)}"  + $" snr:{temp.snr}" + $" temp:{temp.temp}";
        
        
                                                                // The chart range is read again on each point, so an
                                                                // edit takes effect during the run.
                                                                DistUOM    yMinMax  =  txtFcal_ConfirmMinMax.X_to_dUOM("min-max error", cmbConfig_uom);
                                                                
                                                                // The chart is given the sensor itself; calNew is
                                                                // that sensor's CalNew, so the confirm data just
                                                                // added is there.
                                                                chtFCal.X_getTagCht().DisplayConfirm(dmsA[dmsIndex], yMinMax, uom);
                                                                
                                                              }  //  for each confirm distance  (start to finish)
                                                              //---------------
                
            if (calNew.lstDist.First() >  calNew.lstDist.Last())  {  calNew.lstDist.Reverse();

                                                                     // All three lists are reversed together so the
                                                                     // indices stay matched; for example, 30, 20, 10
                                                                     // becomes 10, 20, 30, and a table entered in
                                                                     // descending order also ends up ascending.
                                                                     calNew.lstConfirm.Reverse();      ;   calNew.lstConfirmErr.Reverse();
                                                                                                
            }
            //---------------   
            
            return await endFcal();
            
        }   //   private async Task<int>  FcalStart_Click() 
        //---------------------------------------

    }  //   public partial class frmwDMS : Form

}      //   namespace SelleLin
