using System.Windows.Forms;
using Xunit;

namespace SelleLin.Tests;

/// <summary>
/// One message-loop thread for every test that makes controls, as the window has one: Mono binds
/// WinForms' marshaling to the thread that made the first control.
/// </summary>
public static class Ui
{
    static readonly Lazy<Control> loop = new(() =>
    {
        Control c = null!;
        ManualResetEventSlim ready = new();
        Thread t = new(() =>
        {
            c = new Control();
            c.CreateControl();
            _ = c.Handle;
            ready.Set();
            Application.Run();
        }) { IsBackground = true };
        t.SetApartmentState(ApartmentState.STA);
        t.Start();
        ready.Wait();
        return c;
    });

    /// <summary>Runs job on the loop thread, continuations included, and waits for its end.</summary>
    public static void Run(Func<Task> job, int timeOut_ms = 30000)
    {
        TaskCompletionSource<bool> done = new();
        loop.Value.BeginInvoke(new Action(async () =>
        {
            try { await job(); done.SetResult(true); }
            catch (Exception e) { done.SetException(e); }
        }));
        Assert.True(done.Task.Wait(TimeSpan.FromMilliseconds(timeOut_ms)) || done.Task.IsFaulted, "timed out");
        done.Task.GetAwaiter().GetResult();
    }
}
