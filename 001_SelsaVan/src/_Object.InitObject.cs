/*
 * Builds each family's slot layout by calling, level by level, one builder per family with that
 * family's table and a model string. The builders branch on that string to choose objects, widths
 * and slot positions, and all of them write through Set, which fills the six fields of a single
 * slot. InitSignal and InitAnMonitor take a starting slot, so the same block of rows can land at a
 * different position per model: signals at 24 or 30, and the monitor at 10 or 26. The helpers are
 * static and keep no state of their own. The tables themselves are the only shared state, so they
 * must already be allocated and long enough when InitObject runs.
 */
namespace SelsaVan
{
    /// <summary>
    /// Fills the setup wizard's per-family object tables declared in _Object.cs. Slot j of a table
    /// describes ObjectData.LEVEL_n[j] for that family:
    /// Index/SubIdx - the object whose reply PanelWizardMain.CheckFrameUsb stores into that slot when
    ///     that family is selected (ReadParameters reads the tables in slot order; btnSaveDrive_Click
    ///     writes slot j from LEVEL_n[j]); 0 for a slot no reply fills (a file-only setting such as
    ///     the motor's maker, or a row the family's page shows but the family lacks), which
    ///     WriteToDrive skips.
    /// Lenght/Type - width in bytes and sign of the swap routine the decoder reads it with: INT
    ///     (SWAPI16), UINT (SWAP16), HEX (SWAP16 kept as four hex digits), DINT (SWAPI32), UDINT
    ///     (SWAP32), REAL (SWAPFLOAT), SINT (one signed byte), String (GetNameFromSdo).
    /// Text - the .cfg key the file reader (WizardPanel.xaml.cs) files back under that slot.
    /// Default - the offline value UpdateDefaultData copies into the slot: the pages' own defaults
    ///     (their Default buttons and ConfirmDefault checks), else the DefaultData of the shipped
    ///     object dictionary (ObjectDictionary_e.xml), else "0"; the drive information a drive
    ///     reports (slots 2-8 of Level 01) is blank offline.
    /// </summary>
    public partial class Object
    {
        /// <summary>
        /// Each table is filled by its own call, so the order of these calls carries no dependency.
        /// A family absent from a level (iX7NH at levels 03 and 04) gets no call there, and its
        /// rows for that level are not built here.
        /// </summary>
        public void InitObject()
        {
            // Level 01 : Drive Selection; slot 1 is the model code rbSelDrive_Checked gives.
            InitSelDrv(L7P_SelDrvObject, "2");
            // Only the model code differs between these six calls. Slots 0 and 2-8 get identical
            // objects, widths and blank defaults for every family.
            InitSelDrv(L7NH_SelDrvObject, "1");
            InitSelDrv(L7C_SelDrvObject, "3");
            InitSelDrv(PEGA_SelDrvObject, "0");
            InitSelDrv(iX7NH_SelDrvObject, "11");
            InitSelDrv(PHOX_SelDrvObject, "4");

            // Level 02 : Motor & Encoder Setting
            InitMotorEnc(L7P_MotorEncObject, "L7P");
            InitMotorEnc(L7NH_NHMotorEncObject, "L7NH");
            InitMotorEnc(L7C_MotorEncObject, "L7C");
            InitMotorEnc(PEGA_MotorEncObject, "PEGA");
            InitMotorEnc(iX7NH_NHMotorEncObject, "iX7NH");
            InitMotorEnc(PHOX_MotorEncObject, "PHOX");

            // Level 03 : Control Mode Selection (iX7NH has none)
            InitControlMode(L7P_ControlModeObject);
            InitControlMode(L7NH_ControlModeObject);
            InitControlMode(L7C_ControlModeObject);
            InitControlMode(PEGA_ControlModeObject);
            InitControlMode(PHOX_ControlModeObject);

            // Level 04 : Reference Input Setting (iX7NH has none)
            InitControl(L7P_ControlObject, "L7P");
            InitControl(L7NH_ControlObject, "L7NH");
            InitControl(L7C_ControlObject, "L7C");
            InitControl(PEGA_ControlObject, "PEGA");
            InitControl(PHOX_ControlObject, "PHOX");

            // Level 05 : General Setting
            InitGeneral(L7P_GeneralObject, "L7P");
            InitGeneral(L7NH_NHGeneralObject, "L7NH");
            InitGeneral(L7C_GeneralObject, "L7C");
            InitGeneral(PEGA_GeneralObject, "PEGA");
            InitGeneral(iX7NH_NHGeneralObject, "iX7NH");
            InitGeneral(PHOX_GeneralObject, "PHOX");

            // Level 06 : I/O Setting; each model's inputs and outputs with the defaults of
            // panelsetupinput / Panel_Setup_Output (SetDefaultParameter).
            InitInOut(L7P_InOutObject, "L7P",
                new string[] { "000F", "0001", "0002", "000C", "0010", "0004", "0012", "000B", "0003", "0013", "0014", "0015", "0016", "0017", "0018", "0019" },
                new string[] { "8002", "0003", "8001", "0005", "0010", "0011", "000A", "0006" });
            // The input array's length decides how many input rows get a real object. L7NH passes
            // 8, so slots 0-7 map to 0x2200-0x2207 and slots 8-15 become index-0 rows holding
            // "0000". Its 4 outputs fill slots 16-19, and slots 20-23 become placeholders.
            InitInOut(L7NH_NHInOutObject, "L7NH",
                new string[] { "0001", "0002", "0003", "0004", "0005", "0006", "0007", "0008" },
                new string[] { "8001", "8002", "0003", "0004" });
            // The 10 L7C inputs exactly fill its 10 input rows. All 5 outputs are written, so here
            // the output array's length alone decides how far the output rows run.
            InitInOut(L7C_InOutObject, "L7C",
                new string[] { "000F", "0020", "0021", "0022", "000C", "001C", "8001", "8002", "800B", "0004" },
                new string[] { "8002", "0003", "0004", "8001", "0005" });
            InitInOut(PEGA_InOutObject, "PEGA",
                new string[] { "0001", "0002", "0003", "0004" },
                new string[] { "8001", "8002" });
            InitInOut(iX7NH_NHInOutObject, "iX7NH",
                new string[] { "0001", "0002", "0003", "0004", "0005", "0006" },
                new string[] { "8001", "8002", "0003" });
            // PHOX's 4 inputs and 4 outputs fill slots 0-7 with no placeholders, leaving slots
            // 8-17 for the mask, monitor and analog input rows.
            InitInOut(PHOX_InOutObject, "PHOX",
                new string[] { "0001", "0002", "0003", "0004" },
                new string[] { "8001", "8002", "0003", "0004" });

            // Level 07 : Homing Setting
            InitHome(L7P_HomeObject, "L7P");
            InitHome(L7NH_HomeObject, "L7NH");
            InitHome(L7C_HomeObject, "L7C");
            InitHome(PEGA_HomeObject, "PEGA");
            InitHome(iX7NH_HomeObject, "iX7NH");
            InitHome(PHOX_HomeObject, "PHOX");
        }

        /// <summary>
        /// Overwrites all six fields of one slot in place. The slot must be below obj.Length, or
        /// the write throws IndexOutOfRangeException. If two calls target one slot, only the later
        /// call's values remain.
        /// </summary>
        private static void Set(_OBJECT_TUNINNG_[] obj, int slot, ushort index, byte subIdx, ushort lenght, string type, string text, string value)
        {
            obj[slot].Index = index;
            obj[slot].SubIdx = subIdx;
            obj[slot].Lenght = lenght;
            obj[slot].Type = type;
            obj[slot].Text = text;
            obj[slot].Default = value;
        }

        private static void InitSelDrv(_OBJECT_TUNINNG_[] obj, string drvCode)
        {
            // Slot 0 is "1" = offline: defaults are only loaded offline. String lengths are those
            // PanelDriveInfo reads the same objects with; 16 is the longest name WriteToDrive sends.
            Set(obj, 0, 0, 0, 0, null, "USB Connection", "1");
            Set(obj, 1, 0, 0, 0, null, "Drive Selection", drvCode);
            Set(obj, 2, 0x1008, 0, 11, "String", "Drive Family", "");
            Set(obj, 3, 0x100A, 0, 6, "String", "Software Version", "");
            Set(obj, 4, 0x2613, 0, 6, "String", "Bootloader Version", "");
            Set(obj, 5, 0x2611, 0, 6, "String", "FPGA Version", "");
            // These two rows are 2-byte unsigned reads. The four text rows around them use Lenght
            // as the byte count of the name read from the drive.
            Set(obj, 6, 0x2610, 0, 2, "UINT", "Drive Rated Current", "");
            Set(obj, 7, 0x2003, 0, 2, "UINT", "Node Address", "");
            Set(obj, 8, 0x240D, 0, 16, "String", "User Drive Name", "");
        }

        private static void InitMotorEnc(_OBJECT_TUNINNG_[] obj, string drvModel)
        {
            // Encoder type "4" (L7C: "1") is what PanelSetupMotorEnc takes for the automatic setup;
            // PHOX has none and starts manual. The motor data are PanelSetupMotor's Default button.
            string encType = (drvModel == "L7C") ? "1" : (drvModel == "PHOX") ? "0" : "4";

            // Tracing the ternaries: "L7C" gives encoder type "1" and Motor Setup "0"; "PHOX"
            // gives "0" and "1"; "L7P", "L7NH", "PEGA" and "iX7NH" give "4" and "0".
            Set(obj, 0, 0, 0, 0, null, "Motor Setup", (drvModel == "PHOX") ? "1" : "0");
            Set(obj, 1, 0x2000, 0, 2, "INT", "Motor ID", "0");
            Set(obj, 2, 0x2001, 0, 2, "INT", "Encoder Type", encType);
            Set(obj, 3, 0x2002, 0, 4, "UDINT", "Encoder Resolution", "524288");
            // Manufacture and Model have index 0 and empty defaults, so only the .cfg file can
            // give them a value.
            Set(obj, 4, 0, 0, 0, null, "Manufacture", "");
            Set(obj, 5, 0, 0, 0, null, "Model", "");
            Set(obj, 6, 0x2800, 0, 2, "INT", "Type", "0");
            Set(obj, 7, 0x2801, 0, 2, "INT", "Number of Poles", "8");
            Set(obj, 8, 0x2802, 0, 4, "REAL", "Rated current", "2.89");
            Set(obj, 9, 0x2803, 0, 4, "REAL", "Maximum current", "8.67");
            Set(obj, 10, 0x2804, 0, 2, "INT", "Rated speed", "3000");
            Set(obj, 11, 0x2805, 0, 2, "INT", "Maximum speed", "5000");
            Set(obj, 12, 0x2806, 0, 4, "REAL", "Inertia or Mass", "0.321");
            Set(obj, 13, 0x2807, 0, 4, "REAL", "Torque or Force constant", "0.46");
            Set(obj, 14, 0x2808, 0, 4, "REAL", "Phase Resistance", "0.82");
            Set(obj, 15, 0x2809, 0, 4, "REAL", "Phase Inductance", "3.66");
            Set(obj, 16, 0x280A, 0, 2, "INT", "TN curve data 1", "3000");
            Set(obj, 17, 0x280B, 0, 4, "REAL", "TN curve data 2", "100");
            Set(obj, 18, 0x280C, 0, 2, "INT", "Hall Offset", "0");
            Set(obj, 19, 0x2018, 0, 2, "INT", "Magnetic Pole Pitch", "0");
            Set(obj, 20, 0x2019, 0, 2, "INT", "Linear Scale Resolution", "0");
            Set(obj, 21, 0x201A, 0, 2, "INT", "Commutation Method", "0");
            Set(obj, 22, 0x201B, 0, 2, "INT", "Commutation Current", "0");
            Set(obj, 23, 0x201C, 0, 2, "INT", "Commutation Time", "0");
            // Slots 24 and 25 carry the same object, type and default as slots 2 and 3, so the
            // encoder type and resolution occupy two rows of this table.
            Set(obj, 24, 0x2001, 0, 2, "INT", "Encoder Type", encType);
            Set(obj, 25, 0x2002, 0, 4, "UDINT", "Encoder Resolution", "524288");
            Set(obj, 26, 0x201D, 0, 2, "INT", "Grating Period", "0");
            Set(obj, 27, 0x2005, 0, 2, "INT", "ABS. Encoder Config.", "0");
            Set(obj, 28, 0, 0, 0, null, "Linear Motor", "0");

            // Only L7NH and PHOX get slots past 28. For L7P, L7C, PEGA and iX7NH, rows from 29 on
            // are not written by this method.
            if (drvModel == "L7NH")
            {
                // L7MMT's linear motor (PanelSetupEncoder); no reply fills these two.
                Set(obj, 29, 0, 0, 0, null, "Sensor Board Distance", "0");
                Set(obj, 30, 0, 0, 0, null, "Mover Length", "0");
            }
            else if (drvModel == "PHOX")
            {
                // PHOX's extra rows are real objects: two 4-byte unsigned configuration words
                // around a 2-byte unsigned load encoder type.
                Set(obj, 29, 0x202A, 0, 4, "UDINT", "Motor Encoder Configuration", "0");
                Set(obj, 30, 0x2021, 0, 2, "UINT", "Load Encoder Type", "0");
                Set(obj, 31, 0x202B, 0, 4, "UDINT", "Load Encoder Configuration", "0");
            }
        }

        private static void InitControlMode(_OBJECT_TUNINNG_[] obj)
        {
            // Every family that has a Level 03 table gets this same single row.
            Set(obj, 0, 0x3000, 0, 2, "INT", "Control Mode", "0");
        }

        private static void InitControl(_OBJECT_TUNINNG_[] obj, string drvModel)
        {
            // L7C keeps the analog torque/velocity command settings at 0x220F-0x2217.
            bool l7c = (drvModel == "L7C");

            // Slots 2 and 3 are not written here, so whatever the table already holds there stays.
            Set(obj, 0, 0x3001, 0, 2, "INT", "Coordinate Select", "0");
            Set(obj, 1, 0x3002, 0, 2, "INT", "Baud Rate", "0");
            Set(obj, 4, 0x3008, 0, 2, "INT", "Start Index Number", "0");
            Set(obj, 5, 0x3009, 0, 2, "INT", "Index Buffer Mode", "0");
            Set(obj, 6, 0x3003, 0, 2, "INT", "Pulse Input Logic Select", "0");
            Set(obj, 7, 0x3004, 0, 2, "INT", "Pulse Input Filter Select", "0");
            Set(obj, 8, 0x3005, 0, 2, "INT", "PCLEAR Mode Select", "0");
            // L7C reads its analog torque rows as unsigned values from 0x2210, 0x2211 and 0x2213.
            // The other families read signed values from 0x221C, 0x221D and 0x2228, so the same
            // slot numbers point at different objects per model.
            if (l7c)
            {
                Set(obj, 9, 0x2210, 0, 2, "UINT", "Analog Torque Command Scale", "0");
                Set(obj, 10, 0x2211, 0, 2, "UINT", "Analog Torque Command Offset", "0");
                Set(obj, 11, 0x2213, 0, 2, "UINT", "Analog Torque Command Filter", "0");
            }
            else
            {
                Set(obj, 9, 0x221C, 0, 2, "INT", "Analog Torque Command Scale", "0");
                Set(obj, 10, 0x221D, 0, 2, "INT", "Analog Torque Command Offset", "0");
                Set(obj, 11, 0x2228, 0, 2, "INT", "Analog Torque Command Filter", "0");
            }
            Set(obj, 12, 0x230D, 0, 2, "UINT", "Speed Limit Function Select", "0");
            Set(obj, 13, 0x230E, 0, 2, "INT", "Speed Limit Value at Torque Control Mode", "0");
            // The slot 14 key is written in Korean in both branches. The file reader files by key,
            // so editing that text changes which .cfg key fills slot 14.
            if (l7c)
            {
                Set(obj, 14, 0x220F, 0, 2, "UINT", "아날로그 속도 오버라이드 모드 사용", "0");
                Set(obj, 15, 0x2214, 0, 2, "UINT", "Analog Velocity Command Scale", "0");
                Set(obj, 16, 0x2215, 0, 2, "UINT", "Analog Velocity Command Offset", "0");
                Set(obj, 17, 0x2217, 0, 2, "UINT", "Analog Velocity Command Filter", "0");
                Set(obj, 18, 0x2216, 0, 2, "UINT", "Analog Velocity Command Clamp Level", "0");
            }
            else
            {
                Set(obj, 14, 0x221E, 0, 2, "INT", "아날로그 속도 오버라이드 모드 사용", "0");
                Set(obj, 15, 0x2229, 0, 2, "INT", "Analog Velocity Command Scale", "0");
                Set(obj, 16, 0x221F, 0, 2, "INT", "Analog Velocity Command Offset", "0");
                Set(obj, 17, 0x2227, 0, 2, "INT", "Analog Velocity Command Filter", "0");
                Set(obj, 18, 0x222A, 0, 2, "INT", "Analog Velocity Command Clamp Level", "0");
            }
            Set(obj, 19, 0x231A, 0, 2, "INT", "Velocity Command Switch Select", "0");
            // i runs 0-7, so slots 20-27 take objects 0x2312-0x2319 with names numbered 1-8. For
            // example, i = 3 gives slot 23, object 0x2315 and "Multi-Step Operation Speed 4".
            for (int i = 0; i < 8; i++)
            {
                Set(obj, 20 + i, (ushort)(0x2312 + i), 0, 2, "INT", "Multi-Step Operation Speed " + (i + 1), "0");
            }
            Set(obj, 28, 0x300A, 0, 2, "INT", "IOUT Configuration", "0");
        }

        private static void InitGeneral(_OBJECT_TUNINNG_[] obj, string drvModel)
        {
            // Brake, in-position and speed signal defaults are what PanelSetupBrake, PanelInPosSignal
            // and PanelSetupSignal report as "Default".
            Set(obj, 0, 0x2004, 0, 2, "INT", "Rotation Direction Select", "0");

            // L7C takes its own layout and returns early, so nothing below this block applies to
            // it. The two layouts share objects but not slot numbers; for example, Emergency Stop
            // Configuration is slot 13 for L7C and slot 5 elsewhere.
            if (drvModel == "L7C")
            {
                // L7C: electronic gear in 1-10, the common settings from 11, the signals from 30.
                for (int i = 0; i < 4; i++)
                {
                    // Each pass writes one numerator and one denominator. For example, i = 0 gives
                    // slot 1 at 0x300C and slot 5 at 0x3010, and i = 3 gives slot 4 at 0x300F and
                    // slot 8 at 0x3013.
                    Set(obj, 1 + i, (ushort)(0x300C + i), 0, 4, "UDINT", "Electric Gear Numerator " + (i + 1), "0");
                    Set(obj, 5 + i, (ushort)(0x3010 + i), 0, 4, "UDINT", "Electric Gear Denomiator " + (i + 1), "0");
                }
                Set(obj, 9, 0x3014, 0, 2, "INT", "Electric Gear Mode", "0");
                Set(obj, 10, 0x3015, 0, 2, "INT", "Electric Gear Offset", "0");
                Set(obj, 11, 0x3006, 0, 4, "UDINT", "Encoder Output Pulse", "0");
                Set(obj, 12, 0x3007, 0, 2, "INT", "Encoder Output Mode", "0");
                Set(obj, 13, 0x2013, 0, 2, "INT", "Emergency Stop Configuration", "0");
                Set(obj, 14, 0x2113, 0, 2, "INT", "Emergency Stop Torque", "0");
                Set(obj, 15, 0x2012, 0, 2, "INT", "Dynamic Brake Control Mode", "0");
                Set(obj, 16, 0x2011, 0, 2, "INT", "PWM Off Delay Time", "10");
                Set(obj, 17, 0x2407, 0, 2, "INT", "Brake Output Speed", "100");
                Set(obj, 18, 0x2408, 0, 2, "INT", "Brake Output Delay Time", "100");
                Set(obj, 19, 0x2110, 0, 2, "INT", "Torque Limit Function Select", "0");
                Set(obj, 20, 0x3022, 0, 2, "INT", "Positive Torque Limit Value", "0");
                Set(obj, 21, 0x3023, 0, 2, "INT", "Negative Torque Limit Value", "0");
                Set(obj, 22, 0x2111, 0, 2, "INT", "External Positive Torque Limit Value", "0");
                Set(obj, 23, 0x2112, 0, 2, "INT", "External Negative Torque Limit Value", "0");
                // Slots 24-27 hold the four torque-limit objects of slots 20-23 again, ordered as
                // the positive pair and then the negative pair.
                Set(obj, 24, 0x3022, 0, 2, "INT", "Positive Torque Limit Value", "0");
                Set(obj, 25, 0x2111, 0, 2, "INT", "External Positive Torque Limit Value", "0");
                Set(obj, 26, 0x3023, 0, 2, "INT", "Negative Torque Limit Value", "0");
                Set(obj, 27, 0x2112, 0, 2, "INT", "External Negative Torque Limit Value", "0");
                Set(obj, 28, 0x2210, 0, 2, "UINT", "Analog Torque Limit Scale", "0");
                Set(obj, 29, 0x2211, 0, 2, "UINT", "Analog Torque Limit Offset", "0");
                // L7C's signal rows start after its analog torque limit rows and fill slots 30-35.
                InitSignal(obj, 30);
                return;
            }

            // The other five families share this layout. The gear ratio comes from subindexes 1
            // and 2 of 0x6091, and both default to "1" offline.
            Set(obj, 1, 0x6091, 1, 4, "UDINT", "Motor Revolutions", "1");
            Set(obj, 2, 0x6091, 2, 4, "UDINT", "Shaft Revolutions", "1");
            // Only iX7NH reads encoder output from 0x2422 and 0x2423. The others use 0x3006 and
            // 0x3007, the same objects as L7C's slots 11 and 12.
            if (drvModel == "iX7NH")
            {
                Set(obj, 3, 0x2422, 0, 4, "UDINT", "Encoder Output Pulse", "0");
                Set(obj, 4, 0x2423, 0, 2, "INT", "Encoder Output Logic", "0");
            }
            else
            {
                Set(obj, 3, 0x3006, 0, 4, "UDINT", "Encoder Output Pulse", "0");
                Set(obj, 4, 0x3007, 0, 2, "INT", "Encoder Output Mode", "0");
            }
            Set(obj, 5, 0x2013, 0, 2, "INT", "Emergency Stop Configuration", "0");
            Set(obj, 6, 0x2113, 0, 2, "INT", "Emergency Stop Torque", "0");
            Set(obj, 7, 0x2012, 0, 2, "INT", "Dynamic Brake Control Mode", "0");
            Set(obj, 8, 0x2011, 0, 2, "INT", "PWM Off Delay Time", "10");
            Set(obj, 9, 0x2407, 0, 2, "INT", "Brake Output Speed", "100");
            Set(obj, 10, 0x2408, 0, 2, "INT", "Brake Output Delay Time", "100");
            Set(obj, 11, 0x2110, 0, 2, "INT", "Torque Limit Function", "0");
            Set(obj, 12, 0x60E0, 0, 2, "INT", "Positive Torque Limit Value", "0");
            Set(obj, 13, 0x60E1, 0, 2, "INT", "Negative Torque Limit Value", "0");
            Set(obj, 14, 0x6072, 0, 2, "INT", "Maximum Torque", "0");
            // Slots 14 and 15 both hold Maximum Torque at 0x6072. Slots 18-21 hold the objects of
            // slots 12, 16, 13 and 17 again.
            Set(obj, 15, 0x6072, 0, 2, "INT", "Maximum Torque", "0");
            Set(obj, 16, 0x2111, 0, 2, "INT", "External Positive Torque Limit Value", "0");
            Set(obj, 17, 0x2112, 0, 2, "INT", "External Negative Torque Limit Value", "0");
            Set(obj, 18, 0x60E0, 0, 2, "INT", "Positive Torque Limit Value", "0");
            Set(obj, 19, 0x2111, 0, 2, "INT", "External Positive Torque Limit Value", "0");
            Set(obj, 20, 0x60E1, 0, 2, "INT", "Negative Torque Limit Value", "0");
            Set(obj, 21, 0x2112, 0, 2, "INT", "External Negative Torque Limit Value", "0");
            Set(obj, 22, 0x221C, 0, 2, "INT", "Analog Torque Limit Scale", "0");
            Set(obj, 23, 0x221D, 0, 2, "INT", "Analog Torque Limit Offset", "0");
            // Here the signal rows fill slots 24-29, right after the analog torque limit rows.
            InitSignal(obj, 24);
        }

        private static void InitSignal(_OBJECT_TUNINNG_[] obj, int slot)
        {
            // Writes six consecutive slots, slot through slot+5, with objects 0x2401-0x2406. Any
            // value a caller placed there first is overwritten.
            Set(obj, slot, 0x2401, 0, 2, "INT", "INPOS1 Output Range", "100");
            Set(obj, slot + 1, 0x2402, 0, 2, "INT", "INPOS1 Output Time", "0");
            Set(obj, slot + 2, 0x2403, 0, 2, "INT", "INPOS2 Output Range", "100");
            Set(obj, slot + 3, 0x2404, 0, 2, "INT", "ZSPD Output Range", "10");
            Set(obj, slot + 4, 0x2405, 0, 2, "INT", "TGON Output Range", "100");
            Set(obj, slot + 5, 0x2406, 0, 2, "INT", "INSPD Output Range", "100");
        }

        private static void InitInOut(_OBJECT_TUNINNG_[] obj, string drvModel, string[] input, string[] output)
        {
            // Inputs are 0x2200 on from slot 0. The rows a page shows beyond the model's own I/O
            // get "0000" and no object.
            int nInput = (drvModel == "L7C") ? 10 : (drvModel == "PHOX") ? 4 : 16;
            // nInput counts rows, not supplied inputs. For PEGA, with 16 rows and 4 entries, slots
            // 0-3 get 0x2200-0x2203 and slots 4-15 get index 0 with "0000". Entries beyond nInput
            // are ignored.
            for (int i = 0; i < nInput; i++)
            {
                Set(obj, i, (i < input.Length) ? (ushort)(0x2200 + i) : (ushort)0, 0, 2, "HEX", "Digital Input " + (i + 1), (i < input.Length) ? input[i] : "0000");
            }

            // For L7C, output i lands in slot 10 + i at 0x220A + i; for example, output 5 is slot
            // 14 at 0x220E. It returns with no mask rows.
            if (drvModel == "L7C")
            {
                // L7C: five outputs right after its ten inputs, no analog monitor.
                for (int i = 0; i < output.Length; i++)
                {
                    Set(obj, 10 + i, (ushort)(0x220A + i), 0, 2, "HEX", "Digital Output " + (i + 1), output[i]);
                }
                return;
            }

            // PHOX writes every supplied output with no cap, starting at slot 4 and object 0x2210.
            // The fixed rows from slot 8 stay clear only while the array holds at most 4 entries.
            if (drvModel == "PHOX")
            {
                for (int i = 0; i < output.Length; i++)
                {
                    Set(obj, 4 + i, (ushort)(0x2210 + i), 0, 2, "HEX", "Digital Output " + (i + 1), output[i]);
                }
                Set(obj, 8, 0, 0, 0, null, "Digital Output Bit Mask", "0");
                Set(obj, 9, 0, 0, 0, null, "Digital Output Physical outputs", "0");
                InitAnMonitor(obj, 10);
                Set(obj, 17, 0x222B, 0, 2, "UINT", "Analog Input Function Select", "0");
                return;
            }

            // The remaining models always get 8 output rows, at slots 16-23, however many outputs
            // they pass. Entries past the eighth are ignored, and missing ones become "0000" rows
            // with index 0.
            for (int i = 0; i < 8; i++)
            {
                Set(obj, 16 + i, (i < output.Length) ? (ushort)(0x2210 + i) : (ushort)0, 0, 2, "HEX", "Digital Output " + (i + 1), (i < output.Length) ? output[i] : "0000");
            }
            Set(obj, 24, 0, 0, 0, null, "Digital Output Bit Mask", "0");
            Set(obj, 25, 0, 0, 0, null, "Digital Output Physical outputs", "0");

            // The monitor rows follow the two mask rows and fill slots 26-32.
            InitAnMonitor(obj, 26);
        }

        private static void InitAnMonitor(_OBJECT_TUNINNG_[] obj, int slot)
        {
            // Output mode, then Source/Offset/Scale of channel 1 and of channel 2, in the order the
            // .cfg reader expects them; defaults as PanelSetupAnMonitor's ConfirmDefault.
            Set(obj, slot, 0x2220, 0, 2, "INT", "Analog Monitor Output Mode", "0");
            // Channel 1 uses 0x2221, 0x2223 and 0x2225, and channel 2 uses 0x2222, 0x2224 and
            // 0x2226, so the slot order interleaves the object numbers. Both channels reuse the
            // keys "Source", "Offset" and "Scale". Channel 1's source defaults to "0" and channel
            // 2's to "1".
            Set(obj, slot + 1, 0x2221, 0, 2, "INT", "Source", "0");
            Set(obj, slot + 2, 0x2223, 0, 4, "DINT", "Offset", "0");
            Set(obj, slot + 3, 0x2225, 0, 4, "UDINT", "Scale", "500");
            Set(obj, slot + 4, 0x2222, 0, 2, "INT", "Source", "1");
            Set(obj, slot + 5, 0x2224, 0, 4, "DINT", "Offset", "0");
            Set(obj, slot + 6, 0x2226, 0, 4, "UDINT", "Scale", "500");
        }

        private static void InitHome(_OBJECT_TUNINNG_[] obj, string drvModel)
        {
            // Slot 0 holds the position in Homing_method ("0" = method 1). L7C homes through
            // 0x3018-0x3024, the other models through the CiA 402 homing objects.
            if (drvModel == "L7C")
            {
                // Homing Method is a 1-byte signed read in both branches. The velocities and
                // offset are 4-byte signed, and acceleration and deceleration are 4-byte unsigned.
                Set(obj, 0, 0x3018, 0, 1, "SINT", "Homing Method", "0");
                Set(obj, 1, 0x301A, 0, 4, "DINT", "Switch Search Vel.", "0");
                Set(obj, 2, 0x301B, 0, 4, "DINT", "Marker Search Vel.", "0");
                Set(obj, 3, 0x301C, 0, 4, "UDINT", "Acceleration", "0");
                Set(obj, 4, 0x3019, 0, 4, "DINT", "Home Offset", "0");
                Set(obj, 5, 0x3024, 0, 4, "UDINT", "Quick Stop Deceleration", "0");
            }
            else
            {
                Set(obj, 0, 0x6098, 0, 1, "SINT", "Homing Method", "0");
                // Here the two search velocities are subindexes 1 and 2 of one object, whereas L7C
                // uses two separate objects, 0x301A and 0x301B.
                Set(obj, 1, 0x6099, 1, 4, "DINT", "Switch Search Vel.", "0");
                Set(obj, 2, 0x6099, 2, 4, "DINT", "Marker Search Vel.", "0");
                Set(obj, 3, 0x609A, 0, 4, "UDINT", "Acceleration", "0");
                Set(obj, 4, 0x607C, 0, 4, "DINT", "Home Offset", "0");
                Set(obj, 5, 0x6085, 0, 4, "UDINT", "Quick Stop Deceleration", "0");
            }
            // Slots 6-8 get the same objects and defaults for every model.
            Set(obj, 6, 0x2409, 0, 2, "INT", "Torque Limit", "0");
            Set(obj, 7, 0x240A, 0, 2, "INT", "Duration Time", "0");
            // This key is written in Korean. Editing it changes which .cfg key the file reader
            // files back under slot 8.
            Set(obj, 8, 0x201E, 0, 2, "INT", "원점 복귀 완료 후 홈 오프셋에 의한 영점 위치로 이동", "0");
        }
    }
}
