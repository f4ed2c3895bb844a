using System;
using Microsoft.Win32;
using Utility.ModifyRegistry;
using Xunit;

namespace SelsaVan.Tests
{
    /// <summary>
    /// The settings store as the program uses it: a new ModifyRegistry, "\Setup" appended to its
    /// SubKey, then Read/Write/ReadInt32. Each test works under a key of its own below the
    /// program's key and deletes it afterwards (Mono keeps the registry in ~/.mono/registry).
    /// </summary>
    public class ModifyRegistryTests : IDisposable
    {
        private readonly string baseKey = new ModifyRegistry().SubKey + "\\Test-" + Guid.NewGuid().ToString("N");

        private ModifyRegistry Setup()
        {
            ModifyRegistry reg = new ModifyRegistry();
            reg.SubKey = baseKey;
            reg.SubKey += "\\Setup";
            return reg;
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(baseKey, false);
        }

        [Fact]
        public void Settings_written_in_one_run_are_read_back_in_the_next()
        {
            ModifyRegistry writer = Setup();
            writer.Write("LocalIp", "127.0.0.1");
            writer.Write("DriveFamily", 3);
            writer.Write("Ch1Show", Convert.ToString(true));
            writer.Write("ckShow1A", (bool?)false);

            ModifyRegistry reader = Setup();
            Assert.Equal("127.0.0.1", reader.Read("LocalIp"));
            Assert.Equal(3, reader.ReadInt32("DriveFamily"));
            Assert.Equal("3", reader.Read("DriveFamily"));
            Assert.True(Convert.ToBoolean(reader.Read("Ch1Show")));
            Assert.False(Convert.ToBoolean(reader.Read("ckShow1A")));

            // Only under the same sub key.
            Assert.Null(new ModifyRegistry { SubKey = baseKey }.Read("LocalIp"));
        }

        [Fact]
        public void A_setting_never_written_reads_as_missing_both_on_first_run_and_beside_others()
        {
            // First run: not even the key exists.
            ModifyRegistry reg = Setup();
            Assert.Null(reg.Read("Culture"));
            Assert.Equal(0, reg.ReadInt32("NetSelect"));

            // Key present, value missing.
            reg.Write("LocalIp", "127.0.0.1");
            Assert.Null(reg.Read("Culture"));
            Assert.True(string.IsNullOrEmpty(reg.Read("RS422NodeID")));
            Assert.Equal(0, reg.ReadInt32("cbxConfigSelection"));
        }

        [Fact]
        public void Hardware_acceleration_switch_is_stored_where_it_is_read()
        {
            const string avalon = "SOFTWARE\\Microsoft\\Avalon.Graphics";
            bool existed;
            object before;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(avalon))
            {
                existed = key != null;
                before = key?.GetValue("DisableHWAcceleration");
            }
            try
            {
                ModifyRegistry reg = Setup();
                Assert.True(reg.WriteHWAccel("DisableHWAcceleration", 1));
                Assert.Equal(1, new ModifyRegistry().ReadHWAccel("DisableHWAcceleration"));
                Assert.True(reg.WriteHWAccel("DisableHWAcceleration", 0));
                Assert.Equal(0, new ModifyRegistry().ReadHWAccel("DisableHWAcceleration"));
            }
            finally
            {
                if (!existed)
                    Registry.CurrentUser.DeleteSubKeyTree(avalon, false);
                else
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(avalon))
                    {
                        if (before == null)
                            key.DeleteValue("DisableHWAcceleration", false);
                        else
                            key.SetValue("DisableHWAcceleration", before);
                    }
            }
        }
    }
}
