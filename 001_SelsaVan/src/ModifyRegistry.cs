using System;
using Microsoft.Win32;
using SelsaVan;

// The program's settings store. Every setting lives under HKEY_CURRENT_USER\SOFTWARE\SelsaVan\Setup:
// callers append "\Setup" to SubKey before reading or writing.
namespace Utility.ModifyRegistry
{
    public class ModifyRegistry
    {
        // WPF itself reads DisableHWAcceleration from this key (per user).
        private const string HWAccelSubKey = "SOFTWARE\\Microsoft\\Avalon.Graphics";
        private const string WindowVersionSubKey = "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion";

        /// <summary>
        /// Key under HKEY_CURRENT_USER that Read, Write and ReadInt32 use.
        /// </summary>
        public string SubKey { get; set; } = "SOFTWARE\\SelsaVan";

        /// <summary>
        /// The value as text (a number is returned as its digits), or null when the key or the
        /// value does not exist.
        /// </summary>
        public string Read(string KeyName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SubKey))
            {
                object value = (key == null) ? null : key.GetValue(KeyName);
                return (value == null) ? null : value.ToString();
            }
        }

        /// <summary>
        /// Creates the key when needed. An int is stored as a DWORD, anything else as its text.
        /// </summary>
        public void Write(string KeyName, object Value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SubKey))
            {
                key.SetValue(KeyName, Value);
            }
        }

        /// <summary>
        /// A missing value reads as 0.
        /// </summary>
        public int ReadInt32(string KeyName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SubKey))
            {
                object value = (key == null) ? null : key.GetValue(KeyName);
                return (value == null) ? 0 : Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// 1 = hardware acceleration disabled; a missing value reads as 0 (enabled, WPF's default).
        /// </summary>
        public int ReadHWAccel(string KeyName)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(HWAccelSubKey))
            {
                object value = (key == null) ? null : key.GetValue(KeyName);
                return (value == null) ? 0 : Convert.ToInt32(value);
            }
        }

        /// <summary>
        /// Stores the flag as a DWORD; false when it could not be written.
        /// </summary>
        public bool WriteHWAccel(string KeyName, int Value)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(HWAccelSubKey))
                {
                    key.SetValue(KeyName, Value, RegistryValueKind.DWord);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Name, release, version, installation type, build number and update build revision of
        /// the running Windows; a field whose value is absent stays null.
        /// </summary>
        public WINDOWVERSION getWindowVersion()
        {
            WINDOWVERSION wv = new WINDOWVERSION();

            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(WindowVersionSubKey))
            {
                if (key != null)
                {
                    wv.Name = key.GetValue("ProductName")?.ToString();
                    wv.Release = key.GetValue("ReleaseId")?.ToString();
                    wv.Version = key.GetValue("CurrentVersion")?.ToString();
                    wv.Type = key.GetValue("InstallationType")?.ToString();
                    wv.Build = key.GetValue("CurrentBuildNumber")?.ToString();
                    wv.UBR = key.GetValue("UBR")?.ToString();
                }
            }
            return wv;
        }
    }
}
