/*
 * Adds, removes and checks a program in the current user's Run registry key, from which Windows
 * starts each listed value at logon; the app name is the value name and the executable path is its
 * data.
 */
using Microsoft.Win32;

namespace SelleLin;

public class StartupManager
{
    public static void AddToStartup(string appName, string executablePath)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
        {
            key.SetValue(appName, executablePath);
        }
    }

    public static void RemoveFromStartup(string appName)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", true))
        {
            // Checked first because DeleteValue without a flag throws when the value is absent.
            if (key.GetValue(appName) != null)
            {
                key.DeleteValue(appName);
            }
        }
    }

    public static bool IsInStartup(string appName)
    {
        // Opened read-only, since this method only reads.
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run", false))
        {
            return key.GetValue(appName) != null;
        }
    }
}
