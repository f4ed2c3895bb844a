using System.Collections.Generic;
using Xunit;

namespace SelsaVan.Tests
{
    /// <summary>
    /// The setup wizard reads a drive by sending one read per slot of the selected family's tables
    /// (PanelWizardMain.ReadParameters) and files each reply into ObjectData.LEVEL_n by its object
    /// index (PanelWizardMain.CheckFrameUsb); it writes slot j of LEVEL_n back to the object of slot
    /// j (btnSaveDrive_Click). The tables must therefore name, slot for slot, the object the decoder
    /// files there, with the width of the swap routine it reads it with.
    /// </summary>
    public class WizardObjectTableTests
    {
        // CheckFrameUsb for an L7P drive (no model branch taken): level, slot, index, subindex,
        // bytes read (0 = a text read with GetNameFromSdo).
        private static readonly (int level, int slot, ushort index, byte sub, ushort bytes)[] L7PDecoder =
        {
            (1, 2, 0x1008, 0, 0), (1, 3, 0x100A, 0, 0), (1, 4, 0x2613, 0, 0), (1, 5, 0x2611, 0, 0),
            (1, 6, 0x2610, 0, 2), (1, 7, 0x2003, 0, 2), (1, 8, 0x240D, 0, 0),

            (2, 1, 0x2000, 0, 2), (2, 2, 0x2001, 0, 2), (2, 24, 0x2001, 0, 2), (2, 3, 0x2002, 0, 4), (2, 25, 0x2002, 0, 4),
            (2, 6, 0x2800, 0, 2), (2, 7, 0x2801, 0, 2), (2, 8, 0x2802, 0, 4), (2, 9, 0x2803, 0, 4), (2, 10, 0x2804, 0, 2),
            (2, 11, 0x2805, 0, 2), (2, 12, 0x2806, 0, 4), (2, 13, 0x2807, 0, 4), (2, 14, 0x2808, 0, 4), (2, 15, 0x2809, 0, 4),
            (2, 16, 0x280A, 0, 2), (2, 17, 0x280B, 0, 4), (2, 18, 0x280C, 0, 2), (2, 19, 0x2018, 0, 2), (2, 20, 0x2019, 0, 2),
            (2, 21, 0x201A, 0, 2), (2, 22, 0x201B, 0, 2), (2, 23, 0x201C, 0, 2), (2, 26, 0x201D, 0, 2), (2, 27, 0x2005, 0, 2),

            (3, 0, 0x3000, 0, 2),

            (4, 0, 0x3001, 0, 2), (4, 1, 0x3002, 0, 2), (4, 4, 0x3008, 0, 2), (4, 5, 0x3009, 0, 2), (4, 6, 0x3003, 0, 2),
            (4, 7, 0x3004, 0, 2), (4, 8, 0x3005, 0, 2), (4, 9, 0x221C, 0, 2), (4, 10, 0x221D, 0, 2), (4, 11, 0x2228, 0, 2),
            (4, 12, 0x230D, 0, 2), (4, 13, 0x230E, 0, 2), (4, 14, 0x221E, 0, 2), (4, 15, 0x2229, 0, 2), (4, 16, 0x221F, 0, 2),
            (4, 17, 0x2227, 0, 2), (4, 18, 0x222A, 0, 2), (4, 19, 0x231A, 0, 2), (4, 20, 0x2312, 0, 2), (4, 21, 0x2313, 0, 2),
            (4, 22, 0x2314, 0, 2), (4, 23, 0x2315, 0, 2), (4, 24, 0x2316, 0, 2), (4, 25, 0x2317, 0, 2), (4, 26, 0x2318, 0, 2),
            (4, 27, 0x2319, 0, 2), (4, 28, 0x300A, 0, 2),

            (5, 0, 0x2004, 0, 2), (5, 1, 0x6091, 1, 4), (5, 2, 0x6091, 2, 4), (5, 3, 0x3006, 0, 4), (5, 4, 0x3007, 0, 2),
            (5, 5, 0x2013, 0, 2), (5, 6, 0x2113, 0, 2), (5, 7, 0x2012, 0, 2), (5, 8, 0x2011, 0, 2), (5, 9, 0x2407, 0, 2),
            (5, 10, 0x2408, 0, 2), (5, 11, 0x2110, 0, 2), (5, 12, 0x60E0, 0, 2), (5, 18, 0x60E0, 0, 2), (5, 13, 0x60E1, 0, 2),
            (5, 20, 0x60E1, 0, 2), (5, 14, 0x6072, 0, 2), (5, 15, 0x6072, 0, 2), (5, 16, 0x2111, 0, 2), (5, 19, 0x2111, 0, 2),
            (5, 17, 0x2112, 0, 2), (5, 21, 0x2112, 0, 2), (5, 22, 0x221C, 0, 2), (5, 23, 0x221D, 0, 2), (5, 24, 0x2401, 0, 2),
            (5, 25, 0x2402, 0, 2), (5, 26, 0x2403, 0, 2), (5, 27, 0x2404, 0, 2), (5, 28, 0x2405, 0, 2), (5, 29, 0x2406, 0, 2),

            (6, 0, 0x2200, 0, 2), (6, 1, 0x2201, 0, 2), (6, 2, 0x2202, 0, 2), (6, 3, 0x2203, 0, 2), (6, 4, 0x2204, 0, 2),
            (6, 5, 0x2205, 0, 2), (6, 6, 0x2206, 0, 2), (6, 7, 0x2207, 0, 2), (6, 8, 0x2208, 0, 2), (6, 9, 0x2209, 0, 2),
            (6, 10, 0x220A, 0, 2), (6, 11, 0x220B, 0, 2), (6, 12, 0x220C, 0, 2), (6, 13, 0x220D, 0, 2), (6, 14, 0x220E, 0, 2),
            (6, 15, 0x220F, 0, 2), (6, 16, 0x2210, 0, 2), (6, 17, 0x2211, 0, 2), (6, 18, 0x2212, 0, 2), (6, 19, 0x2213, 0, 2),
            (6, 20, 0x2214, 0, 2), (6, 21, 0x2215, 0, 2), (6, 22, 0x2216, 0, 2), (6, 23, 0x2217, 0, 2), (6, 26, 0x2220, 0, 2),
            (6, 27, 0x2221, 0, 2), (6, 28, 0x2223, 0, 4), (6, 29, 0x2225, 0, 4), (6, 30, 0x2222, 0, 2), (6, 31, 0x2224, 0, 4),
            (6, 32, 0x2226, 0, 4),

            (7, 0, 0x6098, 0, 1), (7, 1, 0x6099, 1, 4), (7, 2, 0x6099, 2, 4), (7, 3, 0x609A, 0, 4), (7, 4, 0x607C, 0, 4),
            (7, 5, 0x6085, 0, 4), (7, 6, 0x2409, 0, 2), (7, 7, 0x240A, 0, 2), (7, 8, 0x201E, 0, 2),
        };

        [Fact]
        public void L7P_tables_name_the_object_the_decoder_files_into_each_slot()
        {
            Object idxObject = new Object();
            idxObject.InitObject();

            Object._OBJECT_TUNINNG_[][] level = { null, idxObject.L7P_SelDrvObject, idxObject.L7P_MotorEncObject,
                idxObject.L7P_ControlModeObject, idxObject.L7P_ControlObject, idxObject.L7P_GeneralObject,
                idxObject.L7P_InOutObject, idxObject.L7P_HomeObject };

            var expected = new Dictionary<(int, int), (ushort, byte, ushort)>();
            foreach (var d in L7PDecoder)
                expected.Add((d.level, d.slot), (d.index, d.sub, d.bytes));

            for (int n = 1; n < level.Length; n++)
            {
                for (int j = 0; j < level[n].Length; j++)
                {
                    Object._OBJECT_TUNINNG_ slot = level[n][j];
                    if (expected.TryGetValue((n, j), out var reply))
                    {
                        Assert.True(reply.Item1 == slot.Index && reply.Item2 == slot.SubIdx,
                            $"LEVEL_{n}[{j}]: table 0x{slot.Index:X4}.{slot.SubIdx}, decoder 0x{reply.Item1:X4}.{reply.Item2}");
                        if (reply.Item3 != 0)
                            Assert.True(reply.Item3 == slot.Lenght, $"LEVEL_{n}[{j}] 0x{slot.Index:X4}: {slot.Lenght} bytes, decoder reads {reply.Item3}");
                        expected.Remove((n, j));
                    }
                    else
                    {
                        Assert.True(slot.Index == 0, $"LEVEL_{n}[{j}]: 0x{slot.Index:X4} is read and written, but no reply fills the slot");
                    }
                }
            }
            Assert.Empty(expected);
        }
    }
}
