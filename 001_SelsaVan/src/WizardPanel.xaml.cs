/*
 * Loads and saves the setup wizard's drive parameters as text .cfg files made of "key: value"
 * lines. Loading blanks the FileLoadData staging arrays and reads the chosen file line by line.
 * Lines whose key part holds an asterisk mark which wizard sections the file contains. Every other
 * line is routed into a slot of one of the level arrays, chosen by its key and, for many keys, by
 * the drive type read earlier from the "Drive Type" line. Only marked sections are then copied
 * into ObjectData, the drive panel is refreshed and the remaining wizard pages are switched to or
 * flagged as unsupported. Saving asks for a path under lockObj and passes ObjectData's drive type
 * and that path to SavetoFile.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
#pragma warning disable 0169
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using System.Threading;
using System.Net.NetworkInformation;
using System.Xml.XPath;

using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart;


using ManualParam = System.Collections.Specialized.StringDictionary;
using ParamData = System.Collections.Specialized.StringDictionary;

using SelectParam = System.Collections.Specialized.StringDictionary;
using DriveRating = System.Collections.Specialized.StringDictionary;
using IOSetup = System.Collections.Specialized.StringDictionary;



using System.Windows.Threading;

namespace SelsaVan
{
    /// <summary>
    /// PanelWizardMain.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelWizardMain : UserControl, SelsaVan.IPanel        
    {
        #region ClickEvent
        /// <summary>
        /// Loads a .cfg file into the wizard. It works in two stages: parsed values are first
        /// staged in FileLoadData, and only after the whole file has been read are the marked
        /// sections copied into ObjectData. A file that fails partway through reading therefore
        /// leaves ObjectData untouched. LoadParam_flag is raised for the whole operation, including
        /// the page-switching loop at the end, and the finally block lowers it on every exit path:
        /// cancel, exception or normal completion.
        /// </summary>
        private void btnFileLoad_Click(object sender, RoutedEventArgs e)
        {
            // The WinForms dialog is used from this WPF control. The filter limits the visible
            // files to the .cfg extension, but the parser below does not check the extension.
            System.Windows.Forms.OpenFileDialog openfile = new System.Windows.Forms.OpenFileDialog();
            openfile.Filter = "Cfg|*.cfg";
            openfile.Title = "Setup Wizard Read File";
            String strBuf;

            // Counter that tells which analog input the next Source, Offset or Scale line belongs
            // to. Only the Scale case advances or resets it.
            Int32 j;

            // Raised before the dialog opens, so the flag is already set while the user is still
            // choosing a file.
            LoadParam_flag = true;

            // All eight staging arrays are blanked first, so a key missing from the file stays ""
            // instead of keeping a value from an earlier load. Because whole sections are later
            // copied with Array.Copy, a marked section that lacks one of its keys writes "" into
            // that ObjectData slot. The arrays stay blanked even if the user cancels the dialog.
            for (int i = 0; i < FileLoadData.LEVEL_0.Length; i++) { FileLoadData.LEVEL_0[i] = ""; }
            for (int i = 0; i < FileLoadData.LEVEL_1.Length; i++) { FileLoadData.LEVEL_1[i] = ""; }
            for (int i = 0; i < FileLoadData.LEVEL_2.Length; i++) { FileLoadData.LEVEL_2[i] = ""; }
            for (int i = 0; i < FileLoadData.LEVEL_3.Length; i++) { FileLoadData.LEVEL_3[i] = ""; }
            for (int i = 0; i < FileLoadData.LEVEL_4.Length; i++) { FileLoadData.LEVEL_4[i] = ""; }
            for (int i = 0; i < FileLoadData.LEVEL_5.Length; i++) { FileLoadData.LEVEL_5[i] = ""; }
            for (int i = 0; i < FileLoadData.LEVEL_6.Length; i++) { FileLoadData.LEVEL_6[i] = ""; }
            for (int i = 0; i < FileLoadData.LEVEL_7.Length; i++) { FileLoadData.LEVEL_7[i] = ""; }

            // Every failure from the dialog, the reader, the parser, the copies or the page
            // switching lands in the single catch below. The finally block still clears
            // LoadParam_flag.
            try
            {
                // The DialogResult is ignored. Cancellation is detected only through the empty
                // FileName checked next.
                openfile.ShowDialog();

                // A cancelled dialog leaves FileName empty. The return happens inside the try, so
                // the finally block still lowers LoadParam_flag. ObjectData is not touched on this
                // path.
                if (openfile.FileName == "" || openfile.FileName == null)
                    return;
                
                if (openfile.FileName != " ")
                {
                    // Runs once per load, before the first header line can set a flag in
                    // Write_Mark_Section.
                    InitWriteMarkSection();

                    // The file is read as UTF-8 because some keys are matched as Korean text and
                    // must decode to exactly the characters in the case labels. The using block
                    // closes the file even when parsing throws.
                    using (StreamReader reader = new StreamReader(openfile.FileName, System.Text.Encoding.UTF8))
                    {
                        // The analog-input counter restarts for every file, so the first
                        // Source/Offset/Scale group in each file is routed with j = 1.
                        j = 1;

                        // ReadLine returns null at end of file and strips the line terminator.
                        // Each line is handled on its own, with no state carried between lines
                        // except j and the drive type already stored in LEVEL_0[0].
                        while ((strBuf = reader.ReadLine()) != null)
                        {
                            // The line is split at every colon, not just the first. Index 0 is the
                            // key text and index 1 is the text between the first and second colon.
                            String[] reads = strBuf.Split(':');

                            // Only the value is trimmed here, and only when the line has exactly
                            // one colon. The key is trimmed later in the switch expression.
                            // Example: "Node Address : 3" splits into "Node Address " and " 3",
                            // and ends up as key "Node Address" with value "3".
                            if (reads.Length == 2)
                            {
                                reads[1] = reads[1].Trim();
                            }
                            
                            // A line is treated as a section header when its key part contains an
                            // asterisk anywhere. Example: "*** : General Setting" sets the GENERAL
                            // flag. The header's name must match a case label exactly, including
                            // case, after the value trim.
                            if (reads[0].Contains("*"))
                            {
                                // Each recognised header marks one wizard page as present in the
                                // file. The marks later decide which staged level arrays are
                                // copied into ObjectData. Unknown header names set nothing.
                                switch(reads[1])
                                {
                                    // The same text is also a key case further down. The two never
                                    // clash, because a header is matched on the value side of the
                                    // colon and a key is matched on the key side.
                                    case "Drive Selection":
                                        Write_Mark_Section[(int)eWizardPageIndex.DRIVE] = true;
                                        break;
                                    case "Motor & Encoder Setting":
                                        Write_Mark_Section[(int)eWizardPageIndex.MOTOR] = true;
                                        break;
                                    case "Control Mode Selection":
                                        Write_Mark_Section[(int)eWizardPageIndex.CONTROLMODE] = true;
                                        break;
                                    case "Reference Input Setting":
                                        Write_Mark_Section[(int)eWizardPageIndex.REFERENCE] = true;
                                        break;
                                    case "General Setting":
                                        Write_Mark_Section[(int)eWizardPageIndex.GENERAL] = true;
                                        break;
                                    case "I/O Setting":
                                        Write_Mark_Section[(int)eWizardPageIndex.IO] = true;
                                        break;
                                    case "Homing Setting":
                                        Write_Mark_Section[(int)eWizardPageIndex.HOMING] = true;
                                        break;
                                }
                            }

                            // Routes the value to its staging slot by exact, case-sensitive key
                            // match after trimming. Unmatched keys, including every header line
                            // (no case label contains an asterisk), are silently ignored. If a key
                            // appears twice, the later line overwrites the earlier one.
                            switch (reads[0].Trim())
                            {
                                #region Drive Selection
                                // The drive type stored here is read by every drive-specific case
                                // below. A drive-specific key that appears before this line sees
                                // the blank left by the clearing loops and takes the non-L7C,
                                // non-PHOX branch.
                                case "Drive Type":
                                    FileLoadData.LEVEL_0[0] = reads[1];
                                    break;
                                // The Drive Selection keys fill LEVEL_1. That array reaches
                                // ObjectData only if the file also carries the "Drive Selection"
                                // header.
                                case "USB Connection":
                                    FileLoadData.LEVEL_1[(int)eDriveIndex.USB_STATUS] = reads[1];
                                    break;
                                // A literal slot, 1, is used here instead of an eDriveIndex
                                // member.
                                case "Drive Selection":                                         
                                    FileLoadData.LEVEL_1[1] = reads[1];    
                                    break;
                                case "Drive Family":
                                    FileLoadData.LEVEL_1[(int)eDriveIndex.FAMILY] = reads[1];
                                    break;
                                case "Software Version":
                                    FileLoadData.LEVEL_1[(int)eDriveIndex.SW_VERSION] = reads[1];
                                    break;
                                case "Bootloader Version":
                                    FileLoadData.LEVEL_1[(int)eDriveIndex.BOOT_VERSION] = reads[1];
                                    break;
                                case "FPGA Version":
                                    FileLoadData.LEVEL_1[(int)eDriveIndex.FPGA_VERSION] = reads[1];
                                    break;
                                case "Drive Rated Current":
                                    FileLoadData.LEVEL_1[(int)eDriveIndex.RATED_CURRENT] = reads[1];
                                    break;
                                case "Node Address":                                             
                                    FileLoadData.LEVEL_1[(int)eDriveIndex.NODE_ADDREESS] = reads[1];
                                    break;
                                case "User Drive Name":
                                    FileLoadData.LEVEL_1[(int)eDriveIndex.USERNAME] = reads[1];
                                    break;
                                #endregion

                                #region Motor Setup
                                // The Motor & Encoder keys fill LEVEL_2. That array is copied only
                                // when the "Motor & Encoder Setting" header was seen.
                                case "Motor Setup":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.MOTOR_SETUP] = reads[1];                                          
                                    break;
                                case "Motor ID":                                                                       
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.MOTOR_ID] = reads[1];
                                    break;
                                case "Encoder Type":                                                
                                    // The chained assignment stores the same string in both the
                                    // plain and the _L encoder-type slots, so either slot reads
                                    // the file's value whatever the drive type.
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.ENCODER_TYPE_IDX] = FileLoadData.LEVEL_2[(int)eMotorIndex.ENCODER_TYPE_L_IDX] = reads[1];
                                    break;
                                case "Encoder Resolution":
                                    // Like Encoder Type, the resolution is written to both the
                                    // plain and the _L slots at once.
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.ENCODER_RESOLUTION_IDX] = FileLoadData.LEVEL_2[(int)eMotorIndex.ENCODER_RESOLUTION_L_IDX] = reads[1];
                                    break;
                                case "Manufacture":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.MANUFACTURE] = reads[1];
                                    break;
                                case "Model":                                           
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.MODEL] = reads[1];
                                    break;
                                case "Type":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.TYPE] = reads[1];      
                                    break;
                                case "Number of Poles":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.NUMBER_POLES] = reads[1];
                                    break;
                                case "Rated current":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.RATED_CURRENT] = reads[1];
                                    break;
                                case "Maximum current":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.MAX_CURRENT] = reads[1];
                                    break;
                                case "Rated speed":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.RATED_SPEED] = reads[1];
                                    break;
                                case "Maximum speed":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.MAX_SPEED] = reads[1];
                                    break;
                                case "Inertia or Mass":                                         
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.INERTIA_MASS] = reads[1];
                                    break;
                                case "Torque or Force constant":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.TORQUE_CONSTANT] = reads[1];
                                    break;
                                case "Phase Resistance":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.PHASE_RESISTANCE] = reads[1];
                                    break;
                                case "Phase Inductance":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.PHASE_INDUCTANCE] = reads[1];
                                    break;
                                case "TN curve data 1":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.TN_1] = reads[1];
                                    break;
                                case "TN curve data 2":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.TN_2] = reads[1];
                                    break;
                                case "Hall Offset":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.HALL_OFFSET] = reads[1];
                                    break;
                                case "Magnetic Pole Pitch":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.MAGNETIC_POLE_PITCH] = reads[1];
                                    break;
                                case "Linear Scale Resolution":                                 
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.LINEAR_SCALE_RESOLUTION] = reads[1];
                                    break;
                                case "Commutation Method":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.COMMUNICATION_METHOD] = reads[1];
                                    break;
                                case "Commutation Current":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.COMMUNICATION_CURRENT] = reads[1];
                                    break;
                                case "Commutation Time":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.COMMUNICATION_TIME] = reads[1];
                                    break;

                                //FIXED : Grating를 Motor Tap에 사용가능하도록 수정(22년)
                                case "Grating Period":
                                    // Grating Period is stored in LEVEL_2 for every drive type.
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.GRATING_PERIOD] = reads[1];
                                    break;
                                // Both labels route to the literal LEVEL_2 slot 27. Because the
                                // key is trimmed before the switch, only the label without
                                // surrounding spaces is compared against the trimmed text.
                                case "  ABS. Encoder Config. ":
                                case "ABS. Encoder Config.":
                                    FileLoadData.LEVEL_2[27] = reads[1];
                                    break;
                                case "Linear Motor":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.LINEAR_MOTOR] = reads[1];
                                    break;
                                case "Sensor Board Distance":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.SENSOR_BORD_DISTANCE] = reads[1];
                                    break;
                                case "Mover Length":
                                    FileLoadData.LEVEL_2[(int)eMotorIndex.MOVER_LENGTH] = reads[1];
                                    break;
                                case "Motor Encoder Configuration":
                                    // The three PHOX-only encoder keys are kept only when the
                                    // drive type is exactly "PHOX". For any other drive type, or
                                    // if "Drive Type" has not been read yet, the value is dropped.
                                    if (FileLoadData.LEVEL_0[0] == "PHOX")
                                        FileLoadData.LEVEL_2[(int)eMotorIndex.PHOX_MECONFIGURATION] = reads[1];
                                    break;
                                case "Load Encoder Type":
                                    if (FileLoadData.LEVEL_0[0] == "PHOX")
                                        FileLoadData.LEVEL_2[(int)eMotorIndex.PHOX_LOADENCODER_TYPE] = reads[1];
                                    break;
                                case "Load Encoder Configuration":
                                    if (FileLoadData.LEVEL_0[0] == "PHOX")
                                        FileLoadData.LEVEL_2[(int)eMotorIndex.PHOX_LOADENCODER_CONFIGURATION] = reads[1];
                                    break;
                                #endregion
                                #region Control Mode Selection
                                // Control Mode Selection has a single key, stored in LEVEL_3.
                                case "Control Mode":
                                    FileLoadData.LEVEL_3[(int)eCompensIndex.CONTROL_MODE] = reads[1];
                                    break;
                                #endregion

                                #region Reference Input Setting
                                // The Reference Input keys fill LEVEL_4 regardless of drive type.
                                case "Coordinate Select":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.COORDINATE_SEL] = reads[1];
                                    break;
                                case "Baud Rate":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.COMMAND_BAUD_RATE] = reads[1];
                                    break;
                                case "Start Index Number":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.START_INDEX_NUMBER] = reads[1];                                  
                                    break;
                                case "Index Buffer Mode":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.INDEX_BUFFER_MODE] = reads[1];
                                    break;
                                case "Pulse Input Logic Select":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.PULS_INPUT_LOGIC] = reads[1];
                                    break;
                                case "Pulse Input Filter Select":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.PULS_INPUT_FILETER] = reads[1];
                                    break;
                                case "PCLEAR Mode Select":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.PCLEAR_MODE] = reads[1];
                                    break;
                                case "Analog Torque Command Scale":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.ANALOG_TORQUE_CMD_SCALE] = reads[1];
                                    break;
                                case "Analog Torque Command Offset":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.ANALOG_TORQUE_CMD_OFFSET] = reads[1];
                                    break;
                                case "Analog Torque Command Filter":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.ANALOG_TORQUE_CMD_FILTER] = reads[1];
                                    break;
                                case "Speed Limit Function Select":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.VEL_LIMIT_FUNC_SEL] = reads[1];
                                    break;
                                case "Speed Limit Value at Torque Control Mode":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.VEL_LIMIT_RIMIT_VALUE] = reads[1];
                                    break;
                                // The key is compared as Korean text, so the file must contain
                                // this exact phrase after UTF-8 decoding. Any other spelling or a
                                // different encoding leaves the slot blank.
                                case "아날로그 속도 오버라이드 모드 사용":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.ANALOG_VEL_OVERRIDE_EN] = reads[1];
                                    break;
                                case "Analog Velocity Command Scale":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.ANALOG_VELOCITY_CMD_SCALE] = reads[1];
                                    break;
                                case "Analog Velocity Command Offset":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.ANALOG_VELOCITY_CMD_OFFSET] = reads[1];
                                    break;
                                case "Analog Velocity Command Filter":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.ANALOG_VELOCITY_CMD_FILTER] = reads[1];
                                    break;
                                case "Analog Velocity Command Clamp Level":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.ANALOG_VELOCITY_CMD_CLAMP_LEVEL] = reads[1];
                                    break;
                                case "Velocity Command Switch Select":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.VELOCITY_CMD_SWITCH_SEL] = reads[1];
                                    break;
                                // The eight multi-step speeds each map to their own LEVEL_4 slot.
                                // A file that lists fewer speeds leaves the rest blank.
                                case "Multi-Step Operation Speed 1":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.MULTIOP_SPEED_1] = reads[1];
                                    break;
                                case "Multi-Step Operation Speed 2":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.MULTIOP_SPEED_2] = reads[1];
                                    break;
                                case "Multi-Step Operation Speed 3":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.MULTIOP_SPEED_3] = reads[1];
                                    break;
                                case "Multi-Step Operation Speed 4":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.MULTIOP_SPEED_4] = reads[1];
                                    break;
                                case "Multi-Step Operation Speed 5":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.MULTIOP_SPEED_5] = reads[1];
                                    break;
                                case "Multi-Step Operation Speed 6":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.MULTIOP_SPEED_6] = reads[1];
                                    break;
                                case "Multi-Step Operation Speed 7":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.MULTIOP_SPEED_7] = reads[1];
                                    break;
                                case "Multi-Step Operation Speed 8":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.MULTIOP_SPEED_8] = reads[1];
                                    break;
                                case "IOUT Configuration":
                                    FileLoadData.LEVEL_4[(int)eCommandIndex.IOUT_CONFIGURATION] = reads[1];
                                    break;

                                #endregion

                                #region General Setting
                                // The General Setting keys fill LEVEL_5. Many of them have an L7C
                                // variant slot and a slot used by every other drive type.
                                case "Rotation Direction Select":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ROTATION_DIRECTION_SEL] = reads[1];
                                    break;
                                // The electric gear numerators and denominators map one to one
                                // onto their slots for every drive type. The key spelling
                                // "Denomiator" must appear in the file exactly as written here.
                                case "Electric Gear Numerator 1":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ELECTRIC_GEAR_NUMERATOR_1] = reads[1];
                                    break;
                                case "Electric Gear Numerator 2":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ELECTRIC_GEAR_NUMERATOR_2] = reads[1];
                                    break;
                                case "Electric Gear Numerator 3":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ELECTRIC_GEAR_NUMERATOR_3] = reads[1];
                                    break;
                                case "Electric Gear Numerator 4":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ELECTRIC_GEAR_NUMERATOR_4] = reads[1];
                                    break;

                                case "Electric Gear Denomiator 1":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ELECTRIC_GEAR_DENOMINATOR_1] = reads[1];
                                    break;
                                case "Electric Gear Denomiator 2":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ELECTRIC_GEAR_DENOMINATOR_2] = reads[1];
                                    break;
                                case "Electric Gear Denomiator 3":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ELECTRIC_GEAR_DENOMINATOR_3] = reads[1];
                                    break;
                                case "Electric Gear Denomiator 4":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ELECTRIC_GEAR_DENOMINATOR_4] = reads[1];
                                    break;
                                case "Electric Gear Mode":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ELECTRIC_GEAR_MODE] = reads[1];
                                    break;
                                case "Electric Gear Offset":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.ELECTRIC_GEAR_OFFSET] = reads[1];
                                    break;
                                case "Motor Revolutions":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.MOTOR_REVOLUTION] = reads[1];
                                    break;
                                case "Shaft Revolutions":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.SHAFT_REVOLUTION] = reads[1];
                                    break;
                                case "Encoder Output Pulse":
                                     // An L7C file writes the _L slot. Every other drive type,
                                     // including a blank one, writes the plain slot.
                                     if (FileLoadData.LEVEL_0[0] == "L7C") //L7C
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ENCODER_OUTPUT_PULSE_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ENCODER_OUTPUT_PULSE] = reads[1];
                                    }
                                   break;
                                case "Encoder Output Mode":
                                    if (FileLoadData.LEVEL_0[0] == "L7C") //L7C
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ENCODER_OUTPUT_MODE_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ENCODER_OUTPUT_MODE] = reads[1];
                                    }
                                    break;
                                // Only an iX7NH file keeps this value. It goes into the same
                                // ENCODER_OUTPUT_MODE slot that "Encoder Output Mode" fills for
                                // non-L7C drives, so for iX7NH whichever of the two lines comes
                                // later decides the slot's value.
                                case "Encoder Output Logic":
                                    if (FileLoadData.LEVEL_0[0] == "iX7NH")                                
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ENCODER_OUTPUT_MODE] = reads[1];
                                    }
                                    break;
                                // The emergency stop, dynamic brake, PWM delay and brake output
                                // keys all follow the same two-way split: L7C goes to the _L slot,
                                // every other drive type to the plain slot.
                                case "Emergency Stop Configuration":

                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.EMERGENCY_STOP_CONFIGURATION_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.EMERGENCY_STOP_CONFIGURATION] = reads[1];
                                    }
                                    break;
                                case "Emergency Stop Torque":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.EMERGENCY_STOP_TORQUE_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.EMERGENCY_STOP_TORQUE] = reads[1];
                                    }
                                    break;
                                case "Dynamic Brake Control Mode":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.DYNAMIC_BRAKE_CONTROL_MODE_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.DYNAMIC_BRAKE_CONTROL_MODE] = reads[1];
                                    }
                                    break;
                                case "PWM Off Delay Time":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.PWM_OFF_DELAY_TIME_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.PWM_OFF_DELAY_TIME] = reads[1];
                                    }
                                    break;
                                case "Brake Output Speed":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.BRAKE_OUTPUT_SPEED_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.BRAKE_OUTPUT_SPEED] = reads[1];
                                    }
                                    break;
                                case "Brake Output Delay Time":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.BRAKE_OUTPUT_DELAY_TIME_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.BRAKE_OUTPUT_DELAY_TIME] = reads[1];
                                    }
                                    break;
                                // This key and "Torque Limit Function Select" are distinct because
                                // matching is exact. Each has one slot regardless of drive type.
                                case "Torque Limit Function":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.TORQUE_LIMIT_FUNCTION] = reads[1];
                                    break;
                                case "Torque Limit Function Select":
                                    FileLoadData.LEVEL_5[(int)eGeneralIndex.TORQUE_LIMIT_FUNCTION_SELECT] = reads[1];
                                    break;
                                // The torque limit values use literal LEVEL_5 indexes and each
                                // value is written to two slots at once. For L7C: positive 20/24,
                                // negative 21/26, external positive 22/25, external negative
                                // 23/27. For other drives: positive 12/18, negative 13/20,
                                // external positive 16/19, external negative 17/21. Within either
                                // set no two keys share a slot.
                                case "Positive Torque Limit Value":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[20] = FileLoadData.LEVEL_5[24] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[12] = FileLoadData.LEVEL_5[18] = reads[1];
                                    }
                                    break;
                                // Index 20 here (non-L7C) and index 20 in the L7C positive branch
                                // are never both written in one load, because a file has one drive
                                // type.
                                case "Negative Torque Limit Value":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[21] = FileLoadData.LEVEL_5[26] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[13] = FileLoadData.LEVEL_5[20] = reads[1];
                                    }
                                    break;
                                // Maximum Torque fills slots 14 and 15 for every drive type. These
                                // slots appear in neither drive's torque-limit index set, so
                                // nothing else in this switch overwrites them.
                                case "Maximum Torque":
                                    FileLoadData.LEVEL_5[14] = FileLoadData.LEVEL_5[15] = reads[1];
                                    break;
                                case "External Positive Torque Limit Value":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[22] = FileLoadData.LEVEL_5[25] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[16] = FileLoadData.LEVEL_5[19] = reads[1];
                                    }
                                    break;
                                case "External Negative Torque Limit Value":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[23] = FileLoadData.LEVEL_5[27] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[17] = FileLoadData.LEVEL_5[21] = reads[1];
                                    }
                                    break;
                                // The analog torque limit scale and offset follow the two-way
                                // split: L7C to the _L slot, every other drive type to the plain
                                // slot.
                                case "Analog Torque Limit Scale":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ANALOG_TORQUE_LIMIT_SCALE_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ANALOG_TORQUE_LIMIT_SCALE] = reads[1];
                                    }
                                    break;
                                case "Analog Torque Limit Offset":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ANALOG_TORQUE_LIMIT_OFFSET_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ANALOG_TORQUE_LIMIT_OFFSET] = reads[1];
                                    }
                                    break;
                                // The in-position, zero-speed, TGON and INSPD ranges all follow
                                // the L7C / other split.
                                case "INPOS1 Output Range":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.INPOS1_OUTPUT_RANGE_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.INPOS1_OUTPUT_RANGE] = reads[1];
                                    }
                                    break;
                                case "INPOS1 Output Time":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.INPOS1_OUTPUT_TIME_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.INPOS1_OUTPUT_TIME] = reads[1];
                                    }
                                    break;
                                case "INPOS2 Output Range":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.INPOS2_OUTPUT_RANGE_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.INPOS2_OUTPUT_RANGE] = reads[1];
                                    }
                                    break;
                                case "ZSPD Output Range":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ZSPD_OUTPUT_RANGE_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.ZSPD_OUTPUT_RANGE] = reads[1];
                                    }
                                    break;
                                case "TGON Output Range":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.TGON_OUTPUT_RANGE_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.TGON_OUTPUT_RANGE] = reads[1];
                                    }
                                    break;
                                case "INSPD Output Range":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.INSPD_OUTPUT_RANGE_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_5[(int)eGeneralIndex.INSPD_OUTPUT_RANGE] = reads[1];
                                    }
                                    break;
                                #endregion

                                #region I/O Setting
                                // The sixteen digital inputs map to fixed LEVEL_6 slots for every
                                // drive type.
                                case "Digital Input 1":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI1] = reads[1];    
                                    break;
                                case "Digital Input 2":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI2] = reads[1];
                                    break;
                                case "Digital Input 3":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI3] = reads[1];
                                    break;
                                case "Digital Input 4":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI4] = reads[1];
                                    break;
                                case "Digital Input 5":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI5] = reads[1];
                                    break;
                                case "Digital Input 6":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI6] = reads[1];
                                    break;
                                case "Digital Input 7":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI7] = reads[1];
                                    break;
                                case "Digital Input 8":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI8] = reads[1];
                                    break;
                                case "Digital Input 9":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI9] = reads[1];
                                    break;
                                case "Digital Input 10":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI10] = reads[1];
                                    break;
                                case "Digital Input 11":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI11] = reads[1];
                                    break;
                                case "Digital Input 12":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI12] = reads[1];
                                    break;
                                case "Digital Input 13":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI13] = reads[1];
                                    break;
                                case "Digital Input 14":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI14] = reads[1];
                                    break;
                                case "Digital Input 15":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI15] = reads[1];
                                    break;
                                case "Digital Input 16":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DI16] = reads[1];
                                    break;
                                // Digital outputs 1 to 4 have three targets: L7C, PHOX and all
                                // other drive types. The PHOX check comes second, so a drive type
                                // is never both.
                                case "Digital Output 1":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO1_L] = reads[1];
                                    }
                                    else if (FileLoadData.LEVEL_0[0] == "PHOX")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_DO1_L] = reads[1];
                                    }
                                    else 
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO1] = reads[1];
                                    }
                                    break;
                                case "Digital Output 2":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO2_L] = reads[1];
                                    }
                                    else if (FileLoadData.LEVEL_0[0] == "PHOX")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_DO2_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO2] = reads[1];
                                    }
                                    break;
                                case "Digital Output 3":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO3_L] = reads[1];
                                    }
                                    else if (FileLoadData.LEVEL_0[0] == "PHOX")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_DO3_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO3] = reads[1];
                                    }
                                    break;
                                case "Digital Output 4":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO4_L] = reads[1];
                                    }
                                    else if (FileLoadData.LEVEL_0[0] == "PHOX")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_DO4_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO4] = reads[1];
                                    }
                                    break;
                                // Output 5 has no PHOX branch, so a PHOX file stores it in the
                                // plain DO5 slot, as does any non-L7C drive.
                                case "Digital Output 5":
                                    if (FileLoadData.LEVEL_0[0] == "L7C")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO5_L] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO5] = reads[1];
                                    }
                                    break;
                                // Outputs 6 to 8 use one slot each, whatever the drive type.
                                case "Digital Output 6":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO6] = reads[1];
                                    break;
                                case "Digital Output 7":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO7] = reads[1];
                                    break;
                                case "Digital Output 8":
                                    FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO8] = reads[1];
                                    break;

                                //FIXED : PHOX의 DO Mask/Output 값을 Wizard에 읽게한다(23년)
                                case "Digital Output Bit Mask":
                                    // PHOX keeps its own mask slot. L7C and every other drive type
                                    // share the plain DO_BIT_MASK slot.
                                    if (FileLoadData.LEVEL_0[0] == "PHOX")
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_DO_BIT_MASK] = reads[1];
                                    else
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.DO_BIT_MASK] = reads[1];
                                    break;
                                case "Digital Output Physical outputs":
                                    // As with the bit mask, PHOX gets its own physical-output slot
                                    // and all other drives use the common slot.
                                    if (FileLoadData.LEVEL_0[0] == "PHOX")
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_PHYSICAL_OUTPUT] = reads[1];
                                    else
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHYSICAL_OUTPUT] = reads[1];
                                    break;
                                case "Analog Monitor Output Mode":
                                    // The analog monitor mode uses a PHOX slot for PHOX and the
                                    // AI1_MODE slot for everything else.
                                    if (FileLoadData.LEVEL_0[0] == "PHOX")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_AI1_MODE] = reads[1];
                                    }
                                    else
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.AI1_MODE] = reads[1];
                                    }
                                    break;

                                //FIXED : PHOX의 AI Source/Offset/Scale 값을 Wizard에 읽게한다(23년)
                                case "Source":
                                    // "Source", "Offset" and "Scale" carry no input number, so the
                                    // counter j decides the target. With j equal to AIN1 they go
                                    // to the AI1 slots, and with j equal to AIN2 to the AI2 slots.
                                    // If j matches neither, the value is dropped.
                                    if (FileLoadData.LEVEL_0[0] == "PHOX")
                                    {
                                        // Source never changes j, so two Source lines in a row
                                        // both go to the same input and the second overwrites the
                                        // first.
                                        if(j==(int)eIO_DIO_AI_Param_Index.AIN1)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_AI1_SOURCE] = reads[1];
                                        }
                                        else if (j == (int)eIO_DIO_AI_Param_Index.AIN2)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_AI2_SOURCE] = reads[1];
                                        }
                                    }
                                    else
                                    {
                                        if (j == (int)eIO_DIO_AI_Param_Index.AIN1)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.AI1_SOURCE] = reads[1];
                                        }
                                        else if (j == (int)eIO_DIO_AI_Param_Index.AIN2)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.AI2_SOURCE] = reads[1];
                                        }
                                    }
                                    break;
                                case "Offset":
                                    // Offset follows the same j routing as Source and also leaves
                                    // j unchanged.
                                    if (FileLoadData.LEVEL_0[0] == "PHOX")
                                    {
                                        if (j == (int)eIO_DIO_AI_Param_Index.AIN1)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_AI1_OFFSET] = reads[1];
                                        }
                                        else if (j == (int)eIO_DIO_AI_Param_Index.AIN2)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_AI2_OFFSET] = reads[1];
                                        }
                                    }
                                    else
                                    {
                                        if (j == (int)eIO_DIO_AI_Param_Index.AIN1)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.AI1_OFFSET] = reads[1];
                                        }
                                        else if (j == (int)eIO_DIO_AI_Param_Index.AIN2)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.AI2_OFFSET] = reads[1];
                                        }
                                    }
                                    break;
                                case "Scale":
                                    // Scale closes an analog-input group. It stores the value and
                                    // then moves j on, so the order within each group in the file
                                    // must end with Scale.
                                    if (FileLoadData.LEVEL_0[0] == "PHOX")
                                    {
                                        if (j == (int)eIO_DIO_AI_Param_Index.AIN1)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_AI1_SCALE] = reads[1];
                                            // After the first input's Scale, j is stepped by one
                                            // so that the next Source/Offset/Scale group is routed
                                            // to the second input.
                                            j++;
                                        }
                                        else if (j == (int)eIO_DIO_AI_Param_Index.AIN2)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_AI2_SCALE] = reads[1];
                                            // After the second input's Scale, j goes back to 1. A
                                            // third group in the same file would be compared
                                            // against AIN1 again.
                                            j = 1;
                                        }
                                    }
                                    else
                                    {
                                        if (j == (int)eIO_DIO_AI_Param_Index.AIN1)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.AI1_SCALE] = reads[1];
                                            // The non-PHOX branch advances j exactly like the PHOX
                                            // branch, so the grouping rule is the same for every
                                            // drive type.
                                            j++;
                                        }
                                        else if (j == (int)eIO_DIO_AI_Param_Index.AIN2)
                                        {
                                            FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.AI2_SCALE] = reads[1];
                                            j = 1;
                                        }
                                    }
                                    break;
                                case "Analog Input Function Select":
                                    // The analog input function select is kept only for PHOX
                                    // files. For any other drive type the value is discarded.
                                    if (FileLoadData.LEVEL_0[0] == "PHOX")
                                    {
                                        FileLoadData.LEVEL_6[(int)eIO_DIO_AI_Index.PHOX_AI_FUNC_SEL] = reads[1];
                                    }
                                    break;

                                #endregion

                                #region HOMMING Setting
                                // The Homing keys fill LEVEL_7 for every drive type. "Torque
                                // Limit" here is a separate key from the General Setting torque
                                // keys because matching is exact.
                                case "Homing Method":
                                    FileLoadData.LEVEL_7[(int)eHommingIndex.HOMEMETHOD] = reads[1];
                                    break;
                                case "Switch Search Vel.":
                                    FileLoadData.LEVEL_7[(int)eHommingIndex.SWITCH_SEARCH_VEL] = reads[1];
                                    break;
                                case "Marker Search Vel.":
                                    FileLoadData.LEVEL_7[(int)eHommingIndex.MARKER_SEARCH_VEL] = reads[1];
                                    break;
                                case "Acceleration":
                                    FileLoadData.LEVEL_7[(int)eHommingIndex.ACCELERATION] = reads[1];
                                    break;
                                case "Home Offset":
                                    FileLoadData.LEVEL_7[(int)eHommingIndex.HOME_OFFSET] = reads[1];
                                    break;
                                case "Quick Stop Deceleration":
                                    FileLoadData.LEVEL_7[(int)eHommingIndex.QUICKSTOP_DECELARATION] = reads[1];
                                    break;
                                case "Torque Limit":
                                    FileLoadData.LEVEL_7[(int)eHommingIndex.TORQUE_LIMIT] = reads[1];
                                    break;
                                case "Duration Time":
                                    FileLoadData.LEVEL_7[(int)eHommingIndex.DURATION_TIME] = reads[1];
                                    break;
                                // Another key matched as Korean text. It must appear verbatim in
                                // the UTF-8 file or the slot stays blank.
                                case "원점 복귀 완료 후 홈 오프셋에 의한 영점 위치로 이동":
                                    FileLoadData.LEVEL_7[(int)eHommingIndex.MOVE_HOMEOFFSET] = reads[1];
                                    break;

                                #endregion

                                #region Save File Name
                                case "Save File Name":
                                    // Unlike every other key, the save name is applied at once to
                                    // collapse.Save instead of being staged. It takes effect even
                                    // if the matching section header is absent.
                                    collapse.Save = reads[1];
                                    break;
                                #endregion
                            }

                            // Called once for every line read, including headers, blank keys and
                            // unmatched lines.
                            Delay(10);
                        }
                    }
                }
               
                // The drive type is copied unconditionally, without any section mark. A file with
                // no "Drive Type" line therefore sets ObjectData's drive type to the blank left by
                // the clearing loop.
                ObjectData.LEVEL_0[0] = FileLoadData.LEVEL_0[0];

                // A section's staged values reach ObjectData only if its header appeared. Example:
                // a file with only the "Motor & Encoder Setting" header copies LEVEL_2 and leaves
                // ObjectData.LEVEL_1 as it was, even if the file also had a "Drive Family" line.
                if (Write_Mark_Section[(int)eWizardPageIndex.DRIVE])
                {
                    // The copy length comes from the staging array, so each ObjectData level array
                    // must be at least as long. Otherwise Array.Copy throws and the catch below
                    // shows it, after some sections may already have been copied.
                    Array.Copy(FileLoadData.LEVEL_1, ObjectData.LEVEL_1, FileLoadData.LEVEL_1.Length);
                }
                if (Write_Mark_Section[(int)eWizardPageIndex.MOTOR])
                {
                    Array.Copy(FileLoadData.LEVEL_2, ObjectData.LEVEL_2, FileLoadData.LEVEL_2.Length);
                }
                if (Write_Mark_Section[(int)eWizardPageIndex.CONTROLMODE])
                {
                    Array.Copy(FileLoadData.LEVEL_3, ObjectData.LEVEL_3, FileLoadData.LEVEL_3.Length);
                }
                if (Write_Mark_Section[(int)eWizardPageIndex.REFERENCE])
                {
                    Array.Copy(FileLoadData.LEVEL_4, ObjectData.LEVEL_4, FileLoadData.LEVEL_4.Length);
                }
                if (Write_Mark_Section[(int)eWizardPageIndex.GENERAL])
                {
                    Array.Copy(FileLoadData.LEVEL_5, ObjectData.LEVEL_5, FileLoadData.LEVEL_5.Length);
                }
                if (Write_Mark_Section[(int)eWizardPageIndex.IO])
                {
                    Array.Copy(FileLoadData.LEVEL_6, ObjectData.LEVEL_6, FileLoadData.LEVEL_6.Length);
                }
                if (Write_Mark_Section[(int)eWizardPageIndex.HOMING])
                {
                    Array.Copy(FileLoadData.LEVEL_7, ObjectData.LEVEL_7, FileLoadData.LEVEL_7.Length);
                }

                // The panel refresh runs only after all marked sections have been copied, so it
                // sees the loaded values.
                UpdataDrivePanel();
                // The expander colours are updated from the same copied data, after the drive
                // panel refresh.
                UpdateExpaderColor();
                
                // Walks the wizard pages from the current page index up to 21. If CurrentPageIndex
                // is already 22 or more, no page is switched. Panel_Visible must have an entry for
                // every index the loop reaches.
                while (CurrentPageIndex < 22)
                {
                    // Visible pages are switched to one after another, in ascending index order.
                    if (Panel_Visible[CurrentPageIndex] == true)
                    {
                        SwitchPanel(CurrentPageIndex);
                    }
                    else
                    {
                        // Hidden pages are not switched to. Pages 1 and 4 instead show their "not
                        // supported" borders. Other hidden pages are passed over without any
                        // change.
                        if(CurrentPageIndex == 1)
                        {
                            bdNotSupport0.Visibility = Visibility.Visible;
                        }
                        else if (CurrentPageIndex == 4)
                        {
                            bdNotSupport2.Visibility = bdNotSupport1.Visibility = Visibility.Visible;
                        }
                    }

                    // The index is left where the loop stops, at 22, and is not reset here. A
                    // second load in the same session starts the loop from that value.
                    CurrentPageIndex++;
                }
            }
            catch (Exception err)
            {
                // Any exception from dialog, file, parse, copy or page switching is shown with its
                // full text, stack trace included. If it comes from the reading stage, ObjectData
                // is unchanged; if it comes later, the sections copied so far stay copied.
                MessageBox.Show(err.ToString());
            }
            finally
            {
                // Lowered on every exit, including the early return after a cancelled dialog.
                LoadParam_flag = false;
            }
        }

        /// <summary>
        /// Saves the current ObjectData settings to a .cfg file chosen by the user. Only an
        /// IOException is caught; any other exception leaves the handler.
        /// </summary>
        private void btnFileSave_Click(object sender, RoutedEventArgs e)
        {
            // The filter lists .cfg files and the title tells the user this is the wizard's save
            // step.
            System.Windows.Forms.SaveFileDialog savefile = new System.Windows.Forms.SaveFileDialog();
            savefile.Filter = "Cfg|*.cfg";
            savefile.Title = "Setup Wizard Save File";

            // The lock is held for the whole handler, including while the dialog is open. Any
            // other code that locks lockObj waits until the user closes the dialog and the write
            // has returned.
            lock (lockObj)
            {
                try
                {
                    // The DialogResult is ignored. A cancelled dialog is recognised through the
                    // empty FileName below.
                    savefile.ShowDialog();

                    // An empty name means the user cancelled. In that case nothing is written and
                    // no message appears.
                    if (savefile.FileName != "")
                    {
                        // The stored save name is the bare file name. Example: a chosen path
                        // ending in "axis1.cfg" stores "axis1". It is set before SavetoFile runs.
                        collapse.Save = System.IO.Path.GetFileNameWithoutExtension(savefile.FileName);
                        // SavetoFile receives the drive type from ObjectData and the full path
                        // chosen in the dialog.
                        SavetoFile(ObjectData.LEVEL_0[0], savefile.FileName);
                        // Shown only after SavetoFile returns without throwing.
                        MessageBox.Show("Complete Save to File!");
                    }
                }
                catch (IOException ie)
                {
                    // An IOException, for example from a file that cannot be opened for writing,
                    // is shown with its full text. The lock is released when the handler leaves
                    // the lock block.
                    MessageBox.Show(ie.ToString());
                }
            }
        }
        #endregion
    }
}
