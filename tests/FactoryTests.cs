/*
 * Tests the main window's factory pages against the running bench: the terminal on the sensor
 * port, a stage move, the calibration sweep and a table upload. Each window test runs inside
 * Win.Run, gets controls by field name, clicks them and polls with Win.Until for the state that a
 * finished action leaves. ConnectForCal and Disconnect bracket the calibration tests, and the
 * finally blocks release the sensor even when an assertion fails. The Bench fixture starts the
 * bench before these tests run.
 */
using System.Windows.Forms;
using Xunit;
using static SelleLin.clsUOM;

namespace SelleLin.Tests;

/// <summary>
/// The factory pages through the window against the bench: the terminal, the stage, calibration.
/// </summary>
public class FactoryTests : IClassFixture<Bench>
{
    /// <summary>
    /// Matches entries by their ShortName; if no entry matches, FindIndex gives -1, which clears
    /// the selection.
    /// </summary>
    static void Select(ComboBox cmb, string port) => cmb.SelectedIndex = cmb.Items.Cast<clsComConnect>().ToList().FindIndex(c => c.ShortName == port);

    /// <summary>Answers OK to every message box the window opens from now on.</summary>
    static void AnswerOk(frmwDMS f)
    {
        System.Windows.Forms.Timer t = new() { Interval = 50 };
        // Setting DialogResult closes each open message box; the timer fires on the UI thread,
        // which keeps pumping messages while a modal box is shown.
        t.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList()) box.DialogResult = DialogResult.OK; };
        t.Start();
        // Disposing the timer when the window closes stops it from outliving the test.
        f.FormClosed += (s, e) => t.Dispose();
    }

    [Fact]
    public void Terminal_SendsPresetsShowsRepliesClearsAndCloses() => Win.Run(async f =>
    {
        f.F<TabControl>("tabcMain").SelectedTab = f.F<TabPage>("tabFactoryConfig");
        Select(f.F<ComboBox>("cmbFcCom"), Bench.SensorPort);
        Button connect = f.F<Button>("btnFcConnect");
        TextBox term = f.F<TextBox>("txtFcTerm");
        connect.PerformClick();
        // The button's text changes once the port is open, so the preset is not sent before the
        // connection exists.
        await Win.Until(() => connect.Text != "Connect");
        f.F<Button>("btnFcTerm2").PerformClick();       // "/getConfig"
        // The bench answers getConfig with serial 1042 first, so this text shows the reply reached
        // the terminal.
        await Win.Until(() => term.Text.Contains("getConfig serial 1042"));
        f.F<Button>("btnFcClearTerm").PerformClick();
        // Clearing happens within the click, so the box is already empty here.
        Assert.Equal("", term.Text);
        connect.PerformClick();
        await Win.Until(() => connect.Text == "Connect");
    });

    [Fact]
    public void StageMove_ReachesTheTypedDistance() => Win.Run(async f =>
    {
        f.F<TabControl>("tabcMain").SelectedTab = f.F<TabPage>("tabF_Cal");
        f.F<TabControl>("tabFcal_debug").SelectedTab = f.F<TabPage>("tabFcal_move");
        Select(f.F<ComboBox>("cmbFcal_stage"), Bench.StagePort);
        f.F<TextBox>("txtFcal_stageMove").Text = "3.5 mm";
        Button move = f.F<Button>("btnFcal_stageMove");
        move.PerformClick();
        // The move counts as done when the status shows a stage line and the button is no longer
        // yellow.
        await Win.Until(() => f.F<TextBox>("txtFcal_status").Text.StartsWith("stage:") && move.BackColor != Util.Colors.Yellow);
        clsStage stage = await Bench.Stage();
        // The position is read back over a separate connection and must equal 3.5 mm to three
        // decimals.
        Assert.Equal(3.5, (await stage.ReadDist()).ToDbl(E_UOM.mm), 3);
        await stage.Com.Close();
    });

    [Fact]
    public void CalArrayUOM_NearThenFarRange()
    {
        // A near range of 10 mm in 3 points runs from 0.0127 mm to 10 mm in steps of 4.99365 mm,
        // which gives 5.00635 in between; the far range adds 2 points, 15 and 20 mm.
        Assert.Equal(new[] { 0.0127, 5.00635, 10, 15, 20 }, Util.calArrayUOM(new DistUOM(10, E_UOM.mm), 3, new DistUOM(20, E_UOM.mm), 2).Select(d => Math.Round(d.ToDbl(E_UOM.mm), 6)));
        // A far range of 0 adds no points, so only the 3 near points remain.
        Assert.Equal(3, Util.calArrayUOM(new DistUOM(10, E_UOM.mm), 3, new DistUOM(0, E_UOM.mI), 51).Count);
        // A near range of 0, or a near count of 1, gives an empty array even when a far range is
        // given.
        Assert.Empty(Util.calArrayUOM(new DistUOM(0, E_UOM.mm), 51, new DistUOM(20, E_UOM.mm), 2));
        Assert.Empty(Util.calArrayUOM(new DistUOM(10, E_UOM.mm), 1, new DistUOM(20, E_UOM.mm), 2));
    }

    /// <summary>USB connect on the bench's sensor, then the F_Cal page.</summary>
    static async Task<clsDMS> ConnectForCal(frmwDMS f)
    {
        f.F<Button>("btnMain_Admin").PerformClick();
        Select(f.F<ComboBox>("cmbAdmin_com"), Bench.SensorPort);
        f.F<Button>("btnAdmin_UsbConnect").PerformClick();
        // The connection counts as made once the first clsDMS has something queued in qTlast.
        await Win.Until(() => f.F<clsDMS[]>("dmsA")[0]?.qTlast.Reader.Count > 0);
        f.F<TabControl>("tabcMain").SelectedTab = f.F<TabPage>("tabF_Cal");
        // The page is ready once its display combo lists four slots, matching the bench's
        // calTableMax of 4.
        await Win.Until(() => f.F<ComboBox>("cmbFcal_calsDisplay").Items.Count == 4);
        return f.F<clsDMS[]>("dmsA")[0];
    }

    static async Task Disconnect(frmwDMS f)
    {
        f.F<Button>("btnMain_Admin").PerformClick();
        Button connect = f.F<Button>("btnAdmin_UsbConnect");
        connect.PerformClick();
        // Waiting for the button text keeps the next test from opening the sensor port before it
        // is closed.
        await Win.Until(() => connect.Text == "USB Connect");
    }

    [Fact]
    public void Cal_SweepsNormalisesAndConfirmsWithinTheBenchAccuracy() => Win.Run(async f =>
    {
        AnswerOk(f);
        f.F<TabControl>("tabcMain").SelectedTab = f.F<TabPage>("tabF_Cal");
        // Without a sensor the click must not start a calibration; AnswerOk closes the message box
        // it opens.
        f.F<Button>("btnFcal_Cal").PerformClick();      // no sensor yet: "Open DMS first"
        Assert.False(f.F<bool>("FcalInProg"));
        clsDMS dms = await ConnectForCal(f);
        try
        {
            Select(f.F<ComboBox>("cmbFcal_stage"), Bench.StagePort);
            // Index 1 selects slot 2 as the target, which the Slot assertion checks.
            f.F<ComboBox>("cmbFcal_calsDisplay").SelectedIndex = 1;
            // 100 mI is 2.54 mm, covered by 6 points, with no far range.
            f.F<TextBox>("txtFcal_rangeNear").Text = "100 mI";
            f.F<TextBox>("txtFcal_rangeNearCnt").Text = "6";
            f.F<TextBox>("txtFcal_rangeFar").Text = "";
            f.F<TextBox>("txtFcal_delay").Text = "0.05";
            f.F<CheckBox>("chkFcal_DautoPeak").Checked = true;
            Button cal = f.F<Button>("btnFcal_Cal");
            cal.PerformClick();
            await Win.Until(() => cal.BackColor == Util.Colors.Green, 20000);
            await Win.Until(() => !f.F<bool>("FcalInProg"), 60000);
            clsDMS.clsCalNew cn = dms.CalNew;
            Assert.Equal((6, 2, 6, 6), (cn.Cal.Pnts.Count, cn.Cal.Slot, cn.lstConfirm.Count, cn.lstConfirmErr.Count));
            // The largest signal in the stored table is 1, so the sweep's signals were normalised
            // to their maximum.
            Assert.Equal(1.0, cn.Cal.Pnts.Max(p => p.signal), 6);
            Assert.All(cn.lstConfirmErr, e => Assert.True(Math.Abs(e.ToDbl(E_UOM.mm)) < 0.01, e.ToString()));
            // With auto peak, Dpeak ends at the curve's signal at 2.54 mm, the end of the near
            // range: 50000 × 0.2 × e^0.8 ≈ 22255. The tolerance of 50 allows for the reading
            // noise.
            await Win.Until(() => Math.Abs(dms.C.Dpeak.Val - 50000 * (2.54 / 12.7) * Math.Exp(1 - 2.54 / 12.7)) < 50);
        }
        finally { await Disconnect(f); }
    }, 120000);

    [Fact]
    public void Send_UploadsTheNewTableThatTheSensorReturns() => Win.Run(async f =>
    {
        clsDMS dms = await ConnectForCal(f);
        try
        {
            clsCalTable table = new() { Gain = 4 };
            // The first 8 points of slot 1, which the bench fills with its own curve, make up the
            // table to send.
            foreach (clsCalPnt p in dms.CalTables[1].Pnts.Take(8)) table.AddPnt(p);
            dms.CalNew.Cal = table;
            f.F<TextBox>("txtFcal_Descr").Text = "sent table";
            // Index 3 sends to slot 4, which the bench leaves empty.
            f.F<ComboBox>("cmbFcal_calsDisplay").SelectedIndex = 3;
            f.F<Button>("btnFcal_Send").PerformClick();
            // The table read back from slot 4 must carry the typed description and all 8 points,
            // showing that it was both uploaded and read again.
            await Win.Until(() => dms.CalTables.TryGetValue(4, out clsCalTable? back) && back.Descr == "sent table" && back.Pnts.Count == 8);
            await Win.Until(() => f.F<ComboBox>("cmbFcal_calsDisplay").Items[3].ToString() == "4: sent table (8 pnts)");
        }
        finally { await Disconnect(f); }
    });
}
