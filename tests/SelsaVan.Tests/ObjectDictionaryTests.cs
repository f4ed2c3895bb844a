using System;
using System.IO;
using Microsoft.Win32;
using Utility.ModifyRegistry;
using Xunit;

namespace SelsaVan.Tests
{
    /// <summary>
    /// The shipped object dictionary (ObjectDictionary_e.xml, copied beside the program and beside these
    /// tests) as CommManager loads it at start-up: StartParser on the working directory, then
    /// SetObjectList for every device; AddNodeObject later looks a product up by its code.
    /// </summary>
    public class ObjectDictionaryTests
    {
        [Fact]
        public void Every_product_finds_its_own_device_and_the_objects_carry_type_access_and_default()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            // StartParser picks the file by the culture saved in the settings (e.xml for en-US).
            ModifyRegistry settings = new ModifyRegistry();
            settings.SubKey += "\\Setup";
            string culture = settings.Read("Culture");
            settings.Write("Culture", "en-US");
            try
            {
                ParserFile parser = new ParserFile();
                Assert.Equal(10, parser.StartParser());
                Assert.Equal(gConst.Dict_ProductType.Count, parser.GetNumDevices());
                for (int i = 0; i < parser.GetNumDevices(); i++)
                    Assert.Equal(0, parser.SetObjectList(i));

                for (int family = 0; family < gConst.ProductTypeArray.Length; family++)
                {
                    string code = gConst.Dict_ProductType[gConst.ProductTypeArray[family]];
                    Assert.Equal(family, parser.GetDeviceindexFromESI(code, 999));
                }

                // Motor/Encoder reads the motor table at 0x2780 on iX7M (2-Axis), and axis 2 at 0x800 above
                // axis 1, except the drive's DC link 0x2605; the product has no third axis. Only families 12-18
                // restore 0x251A; all write 0x1011.
                Func<int, string, bool> holds = (family, index) =>
                    Array.Exists(parser.GetObjectList(family), o => o.Index == index);
                Assert.True(holds(13, "#x2780") && holds(13, "#x2F8D") && holds(13, "#x2800") && holds(13, "#x6840"));
                Assert.False(holds(13, "#x3200") || holds(13, "#x7040") || holds(13, "#x2E05"));
                Assert.False(holds(1, "#x251A"));
                Assert.True(holds(19, "#x1011"));

                ObjectIndx[] objects = parser.GetObjectList(parser.GetDeviceindexFromESI("0x00010005", 999));
                ObjectIndx inertia = Array.Find(objects, o => o.Index == "#x2100");
                Assert.Equal("UINT", inertia.Type);
                Assert.Equal("rw", inertia.AccessRW);
                Assert.Equal("0x0064", inertia.DefaultValue);
                ObjectIndx position = Array.Find(objects, o => o.Index == "#x6064");
                Assert.Equal("DINT", position.Type);
                Assert.Equal("ro", position.AccessRW);

                // A second dictionary file beside the first adds its devices, and each of them gets
                // its own object list.
                string dir = Path.Combine(Path.GetTempPath(), "dictionaries" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(dir);
                string text = File.ReadAllText("ObjectDictionary_e.xml");
                File.WriteAllText(Path.Combine(dir, "A_ObjectDictionary_e.xml"), text);
                File.WriteAllText(Path.Combine(dir, "B_ObjectDictionary_e.xml"), text.Replace("ProductCode=\"#x0001", "ProductCode=\"#x0009"));
                Directory.SetCurrentDirectory(dir);
                parser = new ParserFile();
                Assert.Equal(10, parser.StartParser());
                Assert.Equal(2 * gConst.Dict_ProductType.Count, parser.GetNumDevices());
                for (int i = 0; i < parser.GetNumDevices(); i++)
                    Assert.Equal(0, parser.SetObjectList(i));
                Assert.Equal(objects.Length, parser.GetObjectList(parser.GetDeviceindexFromESI("0x00090005", 999)).Length);
            }
            finally
            {
                Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
                // The settings store has no delete: a value that was not there before is removed
                // from its key directly.
                if (culture != null) settings.Write("Culture", culture);
                else
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(settings.SubKey, true))
                        if (key != null) key.DeleteValue("Culture", false);
            }
        }
    }
}
