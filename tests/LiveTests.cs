/*
 * Drives the program's real window against the bench: each test runs inside Win.Run, finds
 * controls by their field names through F, and waits with Win.Until for the sensor's packets to
 * show on the pages. Connected wraps a job in a USB session: it picks the bench port on the Admin
 * page, connects, waits for the first reading and the active calibration table, runs the job, and
 * then closes the port again even if the job throws. The tests cover port scanning, the Admin
 * page, the Display page with the motion stage and tare, graph plotting, calibration slot
 * selection and saving data to a CSV file.
 */
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;
using static SelleLin.clsUOM;

namespace SelleLin.Tests;

/// <summary>
/// The live pages through the window, with the bench's sensor connected on the Admin page.
/// </summary>
public class LiveTests : IClassFixture<Bench>
{
    /// <summary>
    /// Labels have no PerformClick, so the protected OnClick is invoked through reflection.
    /// </summary>
    static void Click(Control c) => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)!.Invoke(c, new object[] { EventArgs.Empty });

    /// <summary>
    /// A label that holds no number gives NaN, so any tolerance check against it stays false until
    /// a number appears.
    /// </summary>
    static double Num(Label l) => double.TryParse(l.Text, out double v) ? v : double.NaN;

    /// <summary>USB connect on the bench's port, job, then a second press to close.</summary>
    static void Connected(Func<frmwDMS, clsDMS, Task> job) => Win.Run(async f =>
    {
        f.F<Button>("btnMain_Admin").PerformClick();
        ComboBox com = f.F<ComboBox>("cmbAdmin_com");
        // The index is that of the entry whose ShortName matches the bench's sensor port.
        com.SelectedIndex = com.Items.Cast<clsComConnect>().ToList().FindIndex(c => c.ShortName == Bench.SensorPort);
        Button connect = f.F<Button>("btnAdmin_UsbConnect");
        connect.PerformClick();
        // The connection counts as up once the first sensor's queue holds a reading.
        await Win.Until(() => f.F<clsDMS[]>("dmsA")[0]?.qTlast.Reader.Count > 0);
        // The Admin page shows the row's readings (the bench holds 40 degrees) and its active table.
        ComboBox cals = f.F<ComboBox>("cmbAdmin_cals");
        Chart chart = f.F<Chart>("chtAdmin_cal");
        await Win.Until(() => Math.Abs(Num(f.F<Label>("lblAdmin_temp")) - 40) < 0.1 && cals.SelectedItem?.ToString() == "1: bench (31 pnts)");
        await Win.Until(() => chart.Series.Count == 1 && chart.Series[0].Points.Count == 31);
        // The sensor's connection refers to the very combo box it was chosen from.
        Assert.Same(com, f.F<clsDMS[]>("dmsA")[0].Com.Connect.Cmb);
        // Init with only the page keeps the device linked before and refills its controls from it.
        f.F<clsDMSlinkControl>("G_link_Admin").Init(null, f.F<TabPage>("tabAdmin"));
        // After that refill the calibration list holds four tables.
        Assert.Equal(4, cals.Items.Count);
        try { await job(f, f.F<clsDMS[]>("dmsA")[0]); }
        finally
        {
            // The Admin page is shown again first so that the second press, made even when the job
            // failed, closes the port.
            f.F<Button>("btnMain_Admin").PerformClick();
            connect.PerformClick();
            // The button's text going back to "USB Connect" marks the close.
            await Win.Until(() => connect.Text == "USB Connect");
        }
        Assert.Equal(clsCom.E_OpenState.Closed, f.F<clsDMS[]>("dmsA")[0].Com.openState);
    });

    [Fact]
    public void ScanUsb_ListsTheBenchPort() => Win.Run(async f =>
    {
        f.F<Button>("btnMain_Admin").PerformClick();
        ComboBox com = f.F<ComboBox>("cmbAdmin_com");
        // The list is emptied so that only the scan can put the bench port into it.
        com.Items.Clear();
        f.F<Button>("btnAdmin_UsbScan").PerformClick();
        await Win.Until(() => com.Items.Cast<clsComConnect>().Any(c => c.ShortName == Bench.SensorPort));
    });

    [Fact]
    public void AdminPage_KeepsItsValuesWhileNoPacketArrives() => Win.Run(async f =>
    {
        clsDMSlinkControl admin = f.F<clsDMSlinkControl>("G_link_Admin");
        // A fresh sensor object that never received a packet is linked to the page.
        admin.Init(new clsDMS(), f.F<TabPage>("tabAdmin"));
        Label temp = f.F<Label>("lblAdmin_temp"), distn = f.F<Label>("lblAdmin_distn");
        (string, string) shown = (temp.Text, distn.Text);
        // An update with no packet to show must leave both labels as they were.
        await admin.update_Controls();
        Assert.Equal(shown, (temp.Text, distn.Text));
    });

    [Fact]
    public void Display_FollowsTheStageAndTareResetsTheRow() => Connected(async (f, dms) =>
    {
        f.F<Button>("btnMain_Display").PerformClick();
        Label dist = f.F<Label>("lblDisplay_distnC1"), tare = f.F<Label>("lblDisplay_tareN1");
        clsStage stage = await Bench.Stage();
        // The stage moves to 9 mm, and the displayed distance is expected to reach 9 within 0.05.
        await stage.GotoDist(new DistUOM(9, E_UOM.mm));
        await stage.Com.Close();
        await Win.Until(() => Math.Abs(Num(dist) - 9) < 0.05);

        // Tare takes the current distance of about 9 mm as tareN, after which the tared label
        // reads about 0.
        Click(tare);
        await Win.Until(() => Math.Abs(dms.C.tareN.Val - 9) < 0.05 && Math.Abs(Num(tare)) < 0.05);
    });

    [Fact]
    public void Graph_PlotsCheckedRowsAndClearEmptiesIt() => Connected(async (f, dms) =>
    {
        f.F<Button>("btnMain_Graph").PerformClick();
        f.F<CheckBox>("chkGraph_R1").Checked = true;
        Series r1 = f.F<Series[]>("G_serRx")[0];
        await Win.Until(() => r1.Points.Count > 2);
        // While the row has no new target its history repeats the last one, not an empty sample.
        int n = dms.lstThistory.Count;
        // While Offline is set the history still grows by more than two entries, and none of them
        // may have a temperature of 0.
        dms.Offline = true;
        await Win.Until(() => dms.lstThistory.Count > n + 2);
        dms.Offline = false;
        Assert.DoesNotContain(dms.lstThistory, t => t.temp == 0);
        // Clear empties both the plotted series and the sensor's history.
        f.F<Button>("btnGraph_clear").PerformClick();
        Assert.Empty(r1.Points);
        Assert.Empty(dms.lstThistory);
    });

    [Fact]
    public void Config_CalibrationSlotReachesTheSensor() => Connected(async (f, dms) =>
    {
        f.F<Button>("btnMain_Config").PerformClick();
        ComboBox cals = f.F<ComboBox>("cmbConfig_cals1");
        await Win.Until(() => cals.Items.Count == 4);
        // Combo index 1 selects table 2 on the sensor, and index 0 selects table 1.
        cals.SelectedIndex = 1;
        await Win.Until(() => dms.C.calTable.Val == 2);
        cals.SelectedIndex = 0;
        await Win.Until(() => dms.C.calTable.Val == 1);
    });

    [Fact]
    public void SaveData_WritesLinesOfTheDisplayedRow() => Connected(async (f, dms) =>
    {
        string file = Path.Combine(Path.GetTempPath(), "dataTest" + Guid.NewGuid().ToString("N") + ".csv");
        f.F<Button>("btnMain_Display").PerformClick();
        Label dist = f.F<Label>("lblDisplay_distnC1");
        await Win.Until(() => !double.IsNaN(Num(dist)));
        f.F<TextBox>("txtConfig_SaveDataFile").Text = file;
        f.F<CheckBox>("chkConfig_AddTS").Checked = false;
        f.F<CheckBox>("chkConfig_FilterDataToFile").Checked = true;
        CheckBox save = f.F<CheckBox>("chkSaveData");
        save.Checked = true;
        // Saving goes on until the log queue has written at least five lines.
        await Win.Until(() => clsLog.Qfile.SaveCnt >= 5);
        Assert.StartsWith("Save Data To File (", save.Text);
        save.Checked = false;
        string[] lines = File.ReadAllLines(file);
        Assert.StartsWith("time,serial1,distance1_mm", lines[0]);
        string[] last = lines.Last().Split(',');
        // Column 1 holds the sensor serial, and column 2 matches the displayed distance to one
        // decimal place.
        Assert.Equal("1042", last[1]);
        Assert.Equal(Num(dist), double.Parse(last[2]), 1);
        File.Delete(file);
    });
}
