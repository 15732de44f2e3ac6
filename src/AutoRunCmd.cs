using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace GenericHid
{
    /// <summary>
    /// The mouse's launch key.
    /// </summary>
    internal static class AutoRunCmd
    {
        /// <summary>
        /// Starts the program named by the AUTORUN value under the settings key that GetLanguage
        /// reads; with no such value nothing happens.
        /// </summary>
        public static void autorunEXE()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(FrmMain.SettingsKey))
                {
                    object path = key.GetValue("AUTORUN");
                    if (path != null)
                    {
                        Process.Start(path.ToString());
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
