/*
 * Cleanup and wait helpers for the form's long-running sensor, Wi-Fi and stage operations. Each
 * handler optionally shows a message, closes the relevant links, resets the button that started
 * the operation and returns the given value unchanged. The burn-in handlers stop and ping every
 * sensor before closing the sensor links. The sampling helper polls a sensor's sync counter and
 * sample queue.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelleLin {
  public partial class frmwDMS : Form {
    /// <summary>
    /// ctx is passed by ref, and its index goes straight into dmsA, so it must be in range. A null
    /// entry or a null Com skips the close.
    /// </summary>
    int dmsClose_Handler([Optional] [DefaultParameterValue("")] string msg, [Optional] [DefaultParameterValue(-1)] int rtn, ref clsDmsCloseCtx ctx) {
      if (msg != "") {
        MessageBox.Show(msg);
      }
      dmsA[ctx.dmsIndex]?.Com?.Close();
      X_tagBtn.X_Reset(ctx.btn);
      return rtn;
    }

    int wifiDisconnect_Handler([Optional] [DefaultParameterValue("")] string msg, [Optional] [DefaultParameterValue(-1)] int rtn, ref clsWifiDisconnectCtx ctx) {
      if (msg != "") {
        MessageBox.Show(msg);
      }
      // Leaving run stops the Wi-Fi loop before the controls are reset; the state is then off so
      // a later connect can start a new loop.
      clsCom.WifiLoopState = Util.E_loopState.off;
      X_tagLbl.X_Reset(lblPCrssi);
      X_tagBtn.X_Reset(ctx.btn);
      WiFiConnected = false;
      clsCom.WifiLoopState = Util.E_loopState.off;
      return rtn;
    }

    async Task<bool> comClose_Handler(clsCom com, Button btn, string msg = "", bool rtn = false) {
      if (msg != "") {
        MessageBox.Show(msg);
      }
      await com.Close();
      X_tagBtn.X_Reset(btn);
      return rtn;
    }

    async Task<int> btnAdmin_AllBurnIn_Stop_Handler(Button btn, string msg = "", int rtn = -1) {
      if (msg != "") {
        MessageBox.Show(msg);
      }
      // Order is stop to all sensors, then ping, then closing each non-null link.
      await clsDMS.SyncA(dmsA, clsDMS.E_SyncFunc.stop);
      await clsDMS.SyncA(dmsA, clsDMS.E_SyncFunc.ping);
      foreach (var dms in dmsA) {
        dms?.Com?.Close();
      }
      // The loop starts at 1, so the first main button keeps its current enabled state.
      for (int i = 1; i < btnMainA.Length; i++) {
        btnMainA[i].Enabled = false;
      }
      X_tagBtn.X_Reset(btn);
      return rtn;
    }

    async Task<int> btnAdmin_AllBurnIn_Start_Handler(Button btn, string msg = "", int rtn = -1) {
      if (msg != "") {
        var segs = new StringBuilder(msg + "\r\n--");
        for (int i = 0; i < dmsA.Length; i++) {
          if (dmsA[i] == null)
            continue;
          // Only the first queued error of each sensor is added as "Item1/Item2", and the rest are
          // drained. With three queued errors, one is shown and two are discarded.
          while (dmsA[i].ErrorQ.Reader.Count > 0) {
            if (dmsA[i].ErrorQ.Reader.TryRead(out var err)) {
              segs.Append($"\r\n{err.Item1}/{err.Item2}");
            }
            while (dmsA[i].ErrorQ.Reader.TryRead(out var rest))
              ;
          }
        }
        MessageBox.Show(segs.ToString());
      }
      await clsDMS.SyncA(dmsA, clsDMS.E_SyncFunc.stop);
      await clsDMS.SyncA(dmsA, clsDMS.E_SyncFunc.ping);
      foreach (var dms in dmsA) {
        dms?.Com?.Close();
      }
      btnWiFi_Scan.Enabled = true;
      btnAdmin_UsbConnect.Enabled = true;
      btnWifi_SensorStart.Enabled = false;
      btnWiFi_Scan.Focus();
      WiFiConnected = false;
      X_tagBtn.X_Reset(btn);
      // After the reset, a new Wi-Fi scan starts as if the user had clicked the scan button.
      btnWiFi_Scan.PerformClick();
      return rtn;
    }

    async Task<int> btnSensorFcal_Handler(int dmsIndex, clsStage stage, Button btn, string msg = "", int rtn = 0) {
      if (msg != "") {
        MessageBox.Show(msg);
        // The sensor, where the row holds one, is told to stop only when an error message is given,
        // and the stage link is closed either way.
        if (dmsA[dmsIndex] != null) await dmsA[dmsIndex].TxRxCLI("stop", false);
      }
      await stage.Com.Close();
      X_tagBtn.X_Reset(btn);
      FcalInProg = false;
      return rtn;
    }

    async Task<int> btnSensorTest_Handler(clsStage stage, Button btn, string msg = "", int rtn = 0) {
      if (msg != "") {
        MessageBox.Show(msg);
      }
      await stage.Com.Close();
      X_tagBtn.X_Reset(btn);
      return rtn;
    }

    /// <summary>
    /// It waits until SyncCnt exceeds its starting value plus cnt (from 10 with cnt 3, it waits for
    /// 14). It then discards stale samples and waits for the next fresh one. It polls about every
    /// millisecond, with no timeout.
    /// </summary>
    private async Task<clsT> getSensorSampleAsync(int dmsIndex, int cnt = 3) {
      var scnt = dmsA[dmsIndex].SyncCnt;
      while (dmsA[dmsIndex].SyncCnt <= scnt + cnt) {
        await Task.Delay(1);
      }
      while (dmsA[dmsIndex].qT.Reader.TryRead(out var temp))
        ;
      while (dmsA[dmsIndex].qT.Reader.Count == 0) {
        await Task.Delay(1);
      }
      // On a failed read, the message is shown and the default value is returned.
      if (!dmsA[dmsIndex].qT.Reader.TryRead(out var sensorPC)) {
        MessageBox.Show("dequeue failed");
      }
      return sensorPC;
    }
  }
}
