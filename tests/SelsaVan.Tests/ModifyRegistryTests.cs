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
    }
}
