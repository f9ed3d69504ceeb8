/*
 * Opens the main window as the program does, on the UI thread with its settings in a new temp
 * folder, and checks the tab pages, the menu buttons and saving and loading the config page's
 * defaults. Win lets a test read the window's non-public fields by name and poll a condition every
 * 20 ms until a timeout. It also runs a job against a new window and then closes and disposes it,
 * even when the job fails. The job starts only after the admin port combo has been filled.
 */
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static SelleLin.clsUOM;

namespace SelleLin.Tests;

/// <summary>
/// The window as the program starts it, on the UI thread, with the INI file in a temp folder.
/// </summary>
public static class Win
{
    /// <summary>
    /// A wrong field name or type throws here, which fails the test at the lookup.
    /// </summary>
    public static T F<T>(this frmwDMS f, string name) => (T)typeof(frmwDMS).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(f)!;

    public static async Task Until(Func<bool> done, int timeOut_ms = 10000)
    {
        // The count goes in nominal 20 ms steps, not clock time, so a slow check makes the real
        // wait longer than timeOut_ms; done is tested once more after the last delay before the
        // timeout throws.
        for (int t = 0; !done(); t += 20)
        {
            if (t > timeOut_ms) throw new TimeoutException();
            await Task.Delay(20);
        }
    }

    /// <summary>Opens the window, runs job with it, then closes it.</summary>
    public static void Run(Func<frmwDMS, Task> job, int timeOut_ms = 60000) => Ui.Run(async () =>
    {
        // A new folder for each window keeps defaults saved by one test from reaching another.
        string dir = Path.Combine(Path.GetTempPath(), "winTest" + Guid.NewGuid().ToString("N"));
        INI.path_LocalAppsWelralor = dir;
        INI.INIfileName = Path.Combine(dir, "settings.ini");
        INI.Vals = new INI.clsINIvals();
        ComUtil.g_cmbBox.Clear();   // the combos of the windows before this one
        frmwDMS f = new();
        f.Show();
        try
        {
            // Waits until the port list has been filled, so a job never starts against a
            // half-built window.
            await Until(() => f.F<ComboBox>("cmbAdmin_com").Items.Count > 0);
            await job(f);
        }
        finally { f.Close(); f.Dispose(); }
    }, timeOut_ms);
}

public class FormTests
{
    [Fact]
    public void Window_OpensWithEightPagesAndTheMenuSelectsThem() => Win.Run(async f =>
    {
        TabControl tabs = f.F<TabControl>("tabcMain");
        Assert.Equal(new[] { "tabWiFi", "tabAdmin", "tabDisplay", "tabGraph", "tabConfig", "tabTest", "tabFactoryConfig", "tabF_Cal" },
            tabs.TabPages.Cast<TabPage>().Select(p => p.Name));
        foreach (var (btn, page) in new[] { ("btnMain_Display", "tabDisplay"), ("btnMain_Graph", "tabGraph"), ("btnMain_Config", "tabConfig"), ("btnMain_Admin", "tabAdmin"), ("btnMain_Connect", "tabWiFi") })
        {
            // Each menu button must switch the main tab control within its click.
            f.F<Button>(btn).PerformClick();
            Assert.Equal(page, tabs.SelectedTab.Name);
        }
        bool closed = false;
        f.FormClosed += (s, e) => closed = true;
        f.F<Button>("btnMain_Exit").PerformClick();
        // Exit must close the window during the click itself.
        Assert.True(closed);
        await Task.CompletedTask;
    });

    [Fact]
    public void SaveDefaults_LoadDefaults_RoundTripTheConfigPage() => Win.Run(async f =>
    {
        TextBox file = f.F<TextBox>("txtConfig_SaveDataFile"), sn2 = f.F<TextBox>("txtWifi_SnR2");
        CheckBox addTS = f.F<CheckBox>("chkConfig_AddTS");
        ComboBox uom = f.F<ComboBox>("cmbConfig_uom");
        f.F<Button>("btnMain_Config").PerformClick();
        file.Text = "/tmp/data.csv"; sn2.Text = "1042"; addTS.Checked = false; uom.SelectedItem = E_UOM.inch;
        f.F<Button>("btnConfig_SaveDefaults").PerformClick();
        // The saved file is read back for the data path, the serial stored as a number, and the
        // unit.
        Assert.Equal(("/tmp/data.csv", 1042, E_UOM.inch), (INI.LoadFromJsonFile().wDMS.saveDataFile, INI.LoadFromJsonFile().wDMS.row2Serial, INI.LoadFromJsonFile().UOM));

        file.Text = "other"; sn2.Text = "7"; addTS.Checked = true; uom.SelectedItem = E_UOM.mm;
        f.F<Button>("btnConfig_LoadDefaults").PerformClick();
        // Loading puts the saved values back over the changed ones; the serial returns as text,
        // and the unit is compared as the combo's selected object.
        Assert.Equal(("/tmp/data.csv", "1042", false, (object)E_UOM.inch), (file.Text, sn2.Text, addTS.Checked, uom.SelectedItem));
        await Task.CompletedTask;
    });
}
