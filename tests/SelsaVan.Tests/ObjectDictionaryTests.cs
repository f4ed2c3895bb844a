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

                // The Parameter List fills a row from a reply by the row's type (SetTypeValueToDb); a
                // type it has no branch for leaves the row's "0x", which CompareDefaultPara cannot parse.
                string[] converted = { "BOOL", "BYTE", "USINT", "SINT", "UINT", "INT", "UDINT", "DINT", "REAL" };
                for (int i = 0; i < parser.GetNumDevices(); i++)
                    foreach (ObjectIndx o in parser.GetObjectList(i))
                        for (int j = 0; j < Math.Max(1, (int)o.nSubItems); j++)
                        {
                            string type = o.nSubItems > 0 ? o.subObject[j].Type : o.Type;
                            Assert.True(Array.IndexOf(converted, type) >= 0 || type.StartsWith("STRING("), o.Index + ": " + type);
                        }

                ObjectIndx[] objects = parser.GetObjectList(parser.GetDeviceindexFromESI("0x00010005", 999));
                ObjectIndx inertia = Array.Find(objects, o => o.Index == "#x2100");
                Assert.Equal("UINT", inertia.Type);
                Assert.Equal("rw", inertia.AccessRW);
                Assert.Equal("0x0064", inertia.DefaultValue);
                ObjectIndx position = Array.Find(objects, o => o.Index == "#x6064");
                Assert.Equal("DINT", position.Type);
                Assert.Equal("ro", position.AccessRW);
            }
            finally
            {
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
