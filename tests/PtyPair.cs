using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace SelleLin.Tests;

/// <summary>
/// A socat pseudo-terminal pair: the program opens Port (/dev/ttyUSB*), the test plays the device
/// on the other end.
/// </summary>
public class PtyPair : IDisposable
{
    readonly Process socat;
    // Separate streams: Mono's FileStream resends buffered read bytes when one stream both reads
    // and writes a terminal.
    readonly FileStream device, deviceIn;
    public string Port { get; }

    /// <summary>libc access(): it follows links (Mono's File.Exists does not), so -1 for a dangling one.</summary>
    [DllImport("libc")] static extern int access(string path, int mode);

    public PtyPair(string port)
    {
        Port = port;
        string devPath = "/tmp/" + Path.GetFileName(port) + ".dev";
        // A link left by an aborted run is removed only when it is dangling, as bench.sh does; a live
        // one belongs to a process this test did not start.
        foreach (string p in new[] { port, devPath })
        {
            if (access(p, 0) == 0) throw new InvalidOperationException($"{p} is held by a live process");
            File.Delete(p);
        }
        socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={port} pty,raw,echo=0,link={devPath}") { UseShellExecute = false })!;
        for (int i = 0; i < 100 && !(File.Exists(port) && File.Exists(devPath)); i++) { Thread.Sleep(50); }
        device = new FileStream(devPath, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
        deviceIn = new FileStream(devPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
    }

    public void DeviceWrite(string text)
    {
        byte[] b = Encoding.ASCII.GetBytes(text);
        device.Write(b, 0, b.Length);
        device.Flush();
    }

    /// <summary>Reads what the program sent up to and including the first LF, or "" after 3 s.</summary>
    public string DeviceReadLine()
    {
        var read = Task.Run(() =>
        {
            StringBuilder sb = new();
            int b;
            while ((b = deviceIn.ReadByte()) >= 0) { sb.Append((char)b); if (b == '\n') break; }
            return sb.ToString();
        });
        return read.Wait(3000) ? read.Result : "";
    }

    public void Dispose()
    {
        // SIGTERM lets socat remove its links.
        Process.Start("kill", socat.Id.ToString())!.WaitForExit();
        socat.WaitForExit(2000);
        device.Dispose();
        deviceIn.Dispose();
    }
}
