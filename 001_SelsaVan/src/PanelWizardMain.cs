/*
 * Turns the wizard's stored parameter values into two outputs for the drive model named in
 * ObjectData.LEVEL_0[0]: a labelled text file and a series of WriteToDrive calls. Both paths pair
 * each entry of a model-specific idxObject table with the value at the same position in the
 * ObjectData.LEVEL_1 to LEVEL_7 arrays, so those arrays must be at least as long as the tables
 * they are read against. Write_Mark_Section is shared by both paths: it stars section headers in
 * the file and decides which sections are sent to the drive. The write path first checks the
 * connection and the drive family. It then sends the selection entry, the marked sections and a
 * homing method converted from its list position, and ends with a single WriteSdoDWord to object
 * 0x1010.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;


namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelWizardMain.xaml
    /// </summary>
    public partial class PanelWizardMain : UserControl, IPanel
    {
        /// <summary>
        /// Writes a plain-text report of every wizard section for the model DrvModel to fileName,
        /// replacing any existing file through StreamWriter. Each section is a ruled header,
        /// starred when its Write_Mark_Section flag is set. Below it is one line per table entry:
        /// two spaces, the entry's Text, " : " and the stored value at the same index. For example,
        /// with Write_Mark_Section[1] true and DrvModel "PHOX", the second header reads "*Level 02
        /// : Motor &amp; Encoder Setting", and its rows come from PHOX_MotorEncObject paired with
        /// ObjectData.LEVEL_2.
        /// </summary>
        private void SavetoFile(string DrvModel, string fileName)
        {

            // Loop counter shared by every section loop below; each loop resets it to zero before
            // use.
            int i = 0;
            // Holds the one-character prefix for the current section header: "*" for a section
            // marked for writing, a space otherwise, so header text lines up either way.
            string Mark_Sect = "";

            TextWriter txtWrite = new StreamWriter(fileName);

            // The header block is six lines: a rule, two title lines, the model, a timestamp and a
            // fixed language tag.
            txtWrite.WriteLine("--------------------------------------------------");
            txtWrite.WriteLine("  Setup Wizard : DriveCM Ver 1.02");
            txtWrite.WriteLine("  User Parameters Configuration File");
            // The drive type line shows ObjectData.LEVEL_0[0], while the sections below are chosen
            // by the DrvModel argument; this method does not check that the two agree.
            txtWrite.WriteLine("  Drive Type : " + ObjectData.LEVEL_0[0]);
            // DateTime.Now.ToString() uses the current culture's format, so the timestamp layout
            // depends on the machine that saves the file.
            txtWrite.WriteLine("  Date/Time : " + DateTime.Now.ToString());
            txtWrite.WriteLine("  Language : en-US");

            /////////////////////////// Section Selected

            if (Write_Mark_Section[0]) Mark_Sect = "*";
            else Mark_Sect = " ";

            // The flag only changes the prefix; every section is written to the file whether or
            // not it is marked for the drive.
            txtWrite.WriteLine("--------------------------------------------------");
            txtWrite.WriteLine(Mark_Sect + "Level 01 : Drive Selection");
            txtWrite.WriteLine("--------------------------------------------------");

            // Level 01 uses the L7C table only for "L7C"; every other model name, including L7NH,
            // PEGA, iX7NH and PHOX, falls to the L7P selection table.
            switch (DrvModel)
            {
                case "L7C":
                    for (i = 0; i < idxObject.L7C_SelDrvObject.Length; i++)
                    {
                        // Row i pairs the label of table entry i with ObjectData.LEVEL_1[i]. The
                        // loop length comes from the table, so LEVEL_1 must hold at least that
                        // many values, or an IndexOutOfRangeException ends the save partway
                        // through the file.
                        txtWrite.WriteLine("  " + idxObject.L7C_SelDrvObject[i].Text + " : " + ObjectData.LEVEL_1[i]);
                    }
                    break;
                default:
                    for (i = 0; i < idxObject.L7P_SelDrvObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7P_SelDrvObject[i].Text + " : " + ObjectData.LEVEL_1[i]);
                    }
                    break;
            }

            if (Write_Mark_Section[1]) Mark_Sect = "*";
            else Mark_Sect = " ";

            // Each later section repeats this pattern: set the prefix from its flag, write a
            // three-line header, then write the rows.
            txtWrite.WriteLine("--------------------------------------------------");
            txtWrite.WriteLine(Mark_Sect + "Level 02 : Motor & Encoder Setting");
            txtWrite.WriteLine("--------------------------------------------------");

            // Level 02 has four branches. L7C and PHOX use their own tables, L7MMT uses the L7NH
            // motor and encoder table, and everything else, L7NH included, uses the L7P table.
            switch (DrvModel)
            {
                case "L7C":
                    for (i = 0; i < idxObject.L7C_MotorEncObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7C_MotorEncObject[i].Text + " : " + ObjectData.LEVEL_2[i]);
                    }
                    break;
                case "L7MMT":
                    // L7MMT reads the L7NH motor table here, the same table btnSaveDrive_Click
                    // sends for L7MMT.
                    for (i = 0; i < idxObject.L7NH_NHMotorEncObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7NH_NHMotorEncObject[i].Text + " : " + ObjectData.LEVEL_2[i]);
                    }
                    break;
                case "PHOX":
                    for (i = 0; i < idxObject.PHOX_MotorEncObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.PHOX_MotorEncObject[i].Text + " : " + ObjectData.LEVEL_2[i]);
                    }
                    break;
                default:
                    for (i = 0; i < idxObject.L7P_MotorEncObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7P_MotorEncObject[i].Text + " : " + ObjectData.LEVEL_2[i]);
                    }
                    break;
            }

            if (Write_Mark_Section[2]) Mark_Sect = "*";
            else Mark_Sect = " ";

            txtWrite.WriteLine("--------------------------------------------------");
            txtWrite.WriteLine(Mark_Sect + "Level 03 : Control Mode Selection");
            txtWrite.WriteLine("--------------------------------------------------");

            // Level 03 only distinguishes L7C and PHOX; other models, including L7MMT and iX7NH,
            // list the L7P control mode labels.
            switch (DrvModel)
            {
                case "L7C":
                    for (i = 0; i < idxObject.L7C_ControlModeObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7C_ControlModeObject[i].Text + " : " + ObjectData.LEVEL_3[i]);
                    }
                    break;
                case "PHOX":
                    for (i = 0; i < idxObject.PHOX_ControlModeObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.PHOX_ControlModeObject[i].Text + " : " + ObjectData.LEVEL_3[i]);
                    }
                    break;
                default:
                    for (i = 0; i < idxObject.L7P_ControlModeObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7P_ControlModeObject[i].Text + " : " + ObjectData.LEVEL_3[i]);
                    }
                    break;
            }

            if (Write_Mark_Section[3]) Mark_Sect = "*";
            else Mark_Sect = " ";

            txtWrite.WriteLine("--------------------------------------------------");
            txtWrite.WriteLine(Mark_Sect + "Level 04 : Reference Input Setting");
            txtWrite.WriteLine("--------------------------------------------------");

            // Same branching as Level 03: the L7C or PHOX table, otherwise the L7P reference input
            // table, paired with LEVEL_4.
            switch (DrvModel)
            {
                case "L7C":
                    for (i = 0; i < idxObject.L7C_ControlObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7C_ControlObject[i].Text + " : " + ObjectData.LEVEL_4[i]);
                    }
                    break;
                case "PHOX":
                    for (i = 0; i < idxObject.PHOX_ControlObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.PHOX_ControlObject[i].Text + " : " + ObjectData.LEVEL_4[i]);
                    }
                    break;
                default:
                    for (i = 0; i < idxObject.L7P_ControlObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7P_ControlObject[i].Text + " : " + ObjectData.LEVEL_4[i]);
                    }
                    break;
            }

            if (Write_Mark_Section[4]) Mark_Sect = "*";
            else Mark_Sect = " ";

            txtWrite.WriteLine("--------------------------------------------------");
            txtWrite.WriteLine(Mark_Sect + "Level 05 : General Setting");
            txtWrite.WriteLine("--------------------------------------------------");

            // Level 05 adds an iX7NH branch; L7NH, L7MMT and PEGA names fall to the L7P general
            // table here.
            switch (DrvModel)
            {
                case "L7C":
                    for (i = 0; i < idxObject.L7C_GeneralObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7C_GeneralObject[i].Text + " : " + ObjectData.LEVEL_5[i]);
                    }
                    break;
                // iX7NH has its own general table in the file.
                case "iX7NH":
                    for (i = 0; i < idxObject.iX7NH_NHGeneralObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.iX7NH_NHGeneralObject[i].Text + " : " + ObjectData.LEVEL_5[i]);
                    }
                    break;
                case "PHOX":
                    for (i = 0; i < idxObject.PHOX_GeneralObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.PHOX_GeneralObject[i].Text + " : " + ObjectData.LEVEL_5[i]);
                    }
                    break;
                default:
                    for (i = 0; i < idxObject.L7P_GeneralObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7P_GeneralObject[i].Text + " : " + ObjectData.LEVEL_5[i]);
                    }
                    break;

            }

            if (Write_Mark_Section[5]) Mark_Sect = "*";
            else Mark_Sect = " ";

            txtWrite.WriteLine("--------------------------------------------------");
            txtWrite.WriteLine(Mark_Sect + "Level 06 : I/O Setting");
            txtWrite.WriteLine("--------------------------------------------------");

            // Level 06 uses the same four-way choice as Level 05, pairing the chosen I/O table
            // with LEVEL_6.
            switch (DrvModel)
            {
                case "L7C":
                    for (i = 0; i < idxObject.L7C_InOutObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7C_InOutObject[i].Text + " : " + ObjectData.LEVEL_6[i]);
                    }
                    break;
                case "iX7NH":
                    for (i = 0; i < idxObject.iX7NH_NHInOutObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.iX7NH_NHInOutObject[i].Text + " : " + ObjectData.LEVEL_6[i]);
                    }
                    break;
                case "PHOX":
                    for (i = 0; i < idxObject.PHOX_InOutObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.PHOX_InOutObject[i].Text + " : " + ObjectData.LEVEL_6[i]);
                    }
                    break;
                default:
                    for (i = 0; i < idxObject.L7P_InOutObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7P_InOutObject[i].Text + " : " + ObjectData.LEVEL_6[i]);
                    }
                    break;
            }

            if (Write_Mark_Section[6]) Mark_Sect = "*";
            else Mark_Sect = " ";

            txtWrite.WriteLine("--------------------------------------------------");
            txtWrite.WriteLine(Mark_Sect + "Level 07 : Homing Setting");
            txtWrite.WriteLine("--------------------------------------------------");

            // The file gets the raw homing values, so row 0 shows the stored list position rather
            // than the method value that btnSaveDrive_Click sends after conversion.
            switch (DrvModel)
            {
                case "L7C":
                    for (i = 0; i < idxObject.L7C_HomeObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7C_HomeObject[i].Text + " : " + ObjectData.LEVEL_7[i]);
                    }
                    break;
                case "PHOX":
                    for (i = 0; i < idxObject.PHOX_HomeObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.PHOX_HomeObject[i].Text + " : " + ObjectData.LEVEL_7[i]);
                    }
                    break;
                default:
                    for (i = 0; i < idxObject.L7P_HomeObject.Length; i++)
                    {
                        txtWrite.WriteLine("  " + idxObject.L7P_HomeObject[i].Text + " : " + ObjectData.LEVEL_7[i]);
                    }
                    break;
            }

            // Level 08 is always starred and records a fixed write flag and the file's base name;
            // for example, a fileName ending in "setup.txt" gives "Save File Name : setup".
            txtWrite.WriteLine("--------------------------------------------------");
            txtWrite.WriteLine("*Level 08 : Save and Write");
            txtWrite.WriteLine("--------------------------------------------------");
            txtWrite.WriteLine("  Write to Drive : 1");
            txtWrite.WriteLine("  Save File Name : " + Path.GetFileNameWithoutExtension(fileName));
            txtWrite.WriteLine("###END###");

            // StreamWriter buffers its output, so Close is what flushes the text to disk and
            // releases the file.
            txtWrite.Close();


        }

        /// <summary>
        /// Sends the wizard values to the connected drive through WriteToDrive, section by section,
        /// for the model in ObjectData.LEVEL_0[0]. Entry 8 of the selection table is always
        /// written, while sections 1 to 6 are sent only when their Write_Mark_Section flag is set.
        /// Any exception, from a write or from parsing a homing value, is shown in a message box
        /// with its full text. Writes made before the exception are not undone, and the completion
        /// message is skipped.
        /// </summary>
        private void btnSaveDrive_Click(object sender, RoutedEventArgs e)
        {

            string msgStr;

            try
            {
                // Nothing is written without a connection; the matching else branch only reports
                // it.
                if (WizardGlobalVar.Connection)
                {
                    // When CheckDriveFamilly returns false, the message names both the selected
                    // model from ObjectData.LEVEL_0[0] and DriveFamillyName, and the method
                    // returns before any write.
                    if (!CheckDriveFamilly())
                    {
                        msgStr = "Not Matched Drive!" + "\n" + ">> Selected Model : " + ObjectData.LEVEL_0[0] + "\n" + ">> Connected Model : " + DriveFamillyName;
                        MessageBox.Show(msgStr);
                        return;
                    }

                    // * Drive and Motor
                    if (ObjectData.LEVEL_0[0] == "L7P")
                    {
                        // Selet Drive
                        WriteToDrive(idxObject.L7P_SelDrvObject[8].Index, idxObject.L7P_SelDrvObject[8].SubIdx, idxObject.L7P_SelDrvObject[8].Lenght, idxObject.L7P_SelDrvObject[8].Type, ObjectData.LEVEL_1[8]);

                        // Only entry 8 of the selection table was sent above, paired with
                        // LEVEL_1[8], and it does not depend on Write_Mark_Section[0]. From here
                        // each section is sent only when its flag is set, in order 1 to 6.
                        if (Write_Mark_Section[1])
                        {
                            // Motor and Encoder
                            for (int idx = 0; idx < idxObject.L7P_MotorEncObject.Length; idx++)
                            {
                                // Each WriteToDrive call takes Index, SubIdx, Lenght and Type from
                                // the table entry and the value string from the same position in
                                // the level array.
                                WriteToDrive(idxObject.L7P_MotorEncObject[idx].Index, idxObject.L7P_MotorEncObject[idx].SubIdx, idxObject.L7P_MotorEncObject[idx].Lenght, idxObject.L7P_MotorEncObject[idx].Type, ObjectData.LEVEL_2[idx]);
                            }
                        }
                        if (Write_Mark_Section[2])
                        {
                            // Control Mode
                            for (int idx = 0; idx < idxObject.L7P_ControlModeObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7P_ControlModeObject[idx].Index, idxObject.L7P_ControlModeObject[idx].SubIdx, idxObject.L7P_ControlModeObject[idx].Lenght, idxObject.L7P_ControlModeObject[idx].Type, ObjectData.LEVEL_3[idx]);
                            }
                        }
                        if (Write_Mark_Section[3])
                        {
                            // Reference Input
                            for (int idx = 0; idx < idxObject.L7P_ControlObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7P_ControlObject[idx].Index, idxObject.L7P_ControlObject[idx].SubIdx, idxObject.L7P_ControlObject[idx].Lenght, idxObject.L7P_ControlObject[idx].Type, ObjectData.LEVEL_4[idx]);
                            }
                        }
                        if (Write_Mark_Section[4])
                        {
                            // General
                            for (int idx = 0; idx < idxObject.L7P_GeneralObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7P_GeneralObject[idx].Index, idxObject.L7P_GeneralObject[idx].SubIdx, idxObject.L7P_GeneralObject[idx].Lenght, idxObject.L7P_GeneralObject[idx].Type, ObjectData.LEVEL_5[idx]);
                            }
                        }
                        if (Write_Mark_Section[5])
                        {
                            // I/O
                            for (int idx = 0; idx < idxObject.L7P_InOutObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7P_InOutObject[idx].Index, idxObject.L7P_InOutObject[idx].SubIdx, idxObject.L7P_InOutObject[idx].Lenght, idxObject.L7P_InOutObject[idx].Type, ObjectData.LEVEL_6[idx]);
                            }
                        }
                        // Homing is the last section sent in every model group, after I/O.
                        if (Write_Mark_Section[6])
                        {
                            // Homing
                            for (int idx = 0; idx < idxObject.L7P_HomeObject.Length; idx++)
                            {
                                // Entry 0 of the homing table carries the method. Its stored value
                                // is a list position, which is parsed with Convert.ToInt16 and
                                // used to pick the value from idxObject.Homing_method; for
                                // example, a stored "3" sends Homing_method[3]. A non-numeric
                                // value throws FormatException and a position past the table's end
                                // throws IndexOutOfRangeException. Either one lands in the catch
                                // after earlier writes have already been sent.
                                if (idx == 0)
                                {
                                    WriteToDrive(idxObject.L7P_HomeObject[idx].Index, idxObject.L7P_HomeObject[idx].SubIdx, idxObject.L7P_HomeObject[idx].Lenght, idxObject.L7P_HomeObject[idx].Type, idxObject.Homing_method[Convert.ToInt16(ObjectData.LEVEL_7[idx])]);
                                }
                                else
                                {
                                    // The remaining homing entries are sent exactly as stored.
                                    WriteToDrive(idxObject.L7P_HomeObject[idx].Index, idxObject.L7P_HomeObject[idx].SubIdx, idxObject.L7P_HomeObject[idx].Lenght, idxObject.L7P_HomeObject[idx].Type, ObjectData.LEVEL_7[idx]);
                                }
                            }
                        }

                    }
                    // L7NH and L7MMT share the L7NH tables. This group has no control mode or
                    // reference input writes, so flags 2 and 3 have no effect for these models.
                    if (ObjectData.LEVEL_0[0] == "L7NH" || ObjectData.LEVEL_0[0] == "L7MMT")
                    {
                        // Selet Drive
                        WriteToDrive(idxObject.L7NH_SelDrvObject[8].Index, idxObject.L7NH_SelDrvObject[8].SubIdx, idxObject.L7NH_SelDrvObject[8].Lenght, idxObject.L7NH_SelDrvObject[8].Type, ObjectData.LEVEL_1[8]);

                        // The selection entry above comes from L7NH_SelDrvObject for both L7NH and
                        // L7MMT.
                        if (Write_Mark_Section[1])
                        {
                            // Motor and Encoder
                            for (int idx = 0; idx < idxObject.L7NH_NHMotorEncObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7NH_NHMotorEncObject[idx].Index, idxObject.L7NH_NHMotorEncObject[idx].SubIdx, idxObject.L7NH_NHMotorEncObject[idx].Lenght, idxObject.L7NH_NHMotorEncObject[idx].Type, ObjectData.LEVEL_2[idx]);
                            }
                        }
                        if (Write_Mark_Section[4])
                        {
                            // General
                            for (int idx = 0; idx < idxObject.L7NH_NHGeneralObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7NH_NHGeneralObject[idx].Index, idxObject.L7NH_NHGeneralObject[idx].SubIdx, idxObject.L7NH_NHGeneralObject[idx].Lenght, idxObject.L7NH_NHGeneralObject[idx].Type, ObjectData.LEVEL_5[idx]);
                            }
                        }
                        if (Write_Mark_Section[5])
                        {
                            // I/O
                            for (int idx = 0; idx < idxObject.L7NH_NHInOutObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7NH_NHInOutObject[idx].Index, idxObject.L7NH_NHInOutObject[idx].SubIdx, idxObject.L7NH_NHInOutObject[idx].Lenght, idxObject.L7NH_NHInOutObject[idx].Type, ObjectData.LEVEL_6[idx]);
                            }
                        }
                        if (Write_Mark_Section[6])
                        {
                            // Homing
                            for (int idx = 0; idx < idxObject.L7NH_HomeObject.Length; idx++)
                            {
                                if (idx == 0)
                                {
                                    // L7MMT picks its homing value from L7MMT_Homing_method using
                                    // the same parsed list position; L7NH uses the common
                                    // Homing_method table.
                                    if (ObjectData.LEVEL_0[0] == "L7MMT")
                                    {
                                        WriteToDrive(idxObject.L7NH_HomeObject[idx].Index, idxObject.L7NH_HomeObject[idx].SubIdx, idxObject.L7NH_HomeObject[idx].Lenght, idxObject.L7NH_HomeObject[idx].Type, idxObject.L7MMT_Homing_method[Convert.ToInt16(ObjectData.LEVEL_7[idx])]);
                                    }
                                    else
                                    {
                                        WriteToDrive(idxObject.L7NH_HomeObject[idx].Index, idxObject.L7NH_HomeObject[idx].SubIdx, idxObject.L7NH_HomeObject[idx].Lenght, idxObject.L7NH_HomeObject[idx].Type, idxObject.Homing_method[Convert.ToInt16(ObjectData.LEVEL_7[idx])]);
                                    }
                                }
                                else
                                {
                                    WriteToDrive(idxObject.L7NH_HomeObject[idx].Index, idxObject.L7NH_HomeObject[idx].SubIdx, idxObject.L7NH_HomeObject[idx].Lenght, idxObject.L7NH_HomeObject[idx].Type, ObjectData.LEVEL_7[idx]);
                                }
                            }
                        }
                    }

                    // * Drive and Motor
                    if (ObjectData.LEVEL_0[0] == "L7C")
                    {
                        // Selet Drive
                        WriteToDrive(idxObject.L7C_SelDrvObject[8].Index, idxObject.L7C_SelDrvObject[8].SubIdx, idxObject.L7C_SelDrvObject[8].Lenght, idxObject.L7C_SelDrvObject[8].Type, ObjectData.LEVEL_1[8]);

                        // L7C sends the same six sections as L7P when they are marked, but from
                        // the L7C tables.
                        if (Write_Mark_Section[1])
                        {
                            // Motor and Encoder
                            for (int idx = 0; idx < idxObject.L7C_MotorEncObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7C_MotorEncObject[idx].Index, idxObject.L7C_MotorEncObject[idx].SubIdx, idxObject.L7C_MotorEncObject[idx].Lenght, idxObject.L7C_MotorEncObject[idx].Type, ObjectData.LEVEL_2[idx]);
                            }
                        }
                        if (Write_Mark_Section[2])
                        {
                            // Control Mode
                            for (int idx = 0; idx < idxObject.L7C_ControlModeObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7C_ControlModeObject[idx].Index, idxObject.L7C_ControlModeObject[idx].SubIdx, idxObject.L7C_ControlModeObject[idx].Lenght, idxObject.L7C_ControlModeObject[idx].Type, ObjectData.LEVEL_3[idx]);
                            }
                        }
                        if (Write_Mark_Section[3])
                        {
                            // Reference Input
                            for (int idx = 0; idx < idxObject.L7C_ControlObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7C_ControlObject[idx].Index, idxObject.L7C_ControlObject[idx].SubIdx, idxObject.L7C_ControlObject[idx].Lenght, idxObject.L7C_ControlObject[idx].Type, ObjectData.LEVEL_4[idx]);
                            }
                        }
                        if (Write_Mark_Section[4])
                        {
                            // General
                            for (int idx = 0; idx < idxObject.L7C_GeneralObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7C_GeneralObject[idx].Index, idxObject.L7C_GeneralObject[idx].SubIdx, idxObject.L7C_GeneralObject[idx].Lenght, idxObject.L7C_GeneralObject[idx].Type, ObjectData.LEVEL_5[idx]);
                            }
                        }
                        if (Write_Mark_Section[5])
                        {
                            // I/O
                            for (int idx = 0; idx < idxObject.L7C_InOutObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.L7C_InOutObject[idx].Index, idxObject.L7C_InOutObject[idx].SubIdx, idxObject.L7C_InOutObject[idx].Lenght, idxObject.L7C_InOutObject[idx].Type, ObjectData.LEVEL_6[idx]);
                            }
                        }
                        if (Write_Mark_Section[6])
                        {
                            // Homing
                            for (int idx = 0; idx < idxObject.L7C_HomeObject.Length; idx++)
                            {
                                // As for L7P, the homing method is looked up by list position in
                                // Homing_method.
                                if (idx == 0)
                                {
                                    WriteToDrive(idxObject.L7C_HomeObject[idx].Index, idxObject.L7C_HomeObject[idx].SubIdx, idxObject.L7C_HomeObject[idx].Lenght, idxObject.L7C_HomeObject[idx].Type, idxObject.Homing_method[Convert.ToInt16(ObjectData.LEVEL_7[idx])]);
                                }
                                else
                                {
                                    WriteToDrive(idxObject.L7C_HomeObject[idx].Index, idxObject.L7C_HomeObject[idx].SubIdx, idxObject.L7C_HomeObject[idx].Lenght, idxObject.L7C_HomeObject[idx].Type, ObjectData.LEVEL_7[idx]);
                                }
                            }
                        }
                    }

                    // * Drive and Motor
                    if (ObjectData.LEVEL_0[0] == "PEGA")
                    {
                        // Selet Drive
                        WriteToDrive(idxObject.PEGA_SelDrvObject[8].Index, idxObject.PEGA_SelDrvObject[8].SubIdx, idxObject.PEGA_SelDrvObject[8].Lenght, idxObject.PEGA_SelDrvObject[8].Type, ObjectData.LEVEL_1[8]);

                        // PEGA sends only the selection entry and the general, I/O and homing
                        // sections; flags 1, 2 and 3 are not consulted.
                        if (Write_Mark_Section[4])
                        {
                            // General
                            for (int idx = 0; idx < idxObject.PEGA_GeneralObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.PEGA_GeneralObject[idx].Index, idxObject.PEGA_GeneralObject[idx].SubIdx, idxObject.PEGA_GeneralObject[idx].Lenght, idxObject.PEGA_GeneralObject[idx].Type, ObjectData.LEVEL_5[idx]);
                            }
                        }
                        if (Write_Mark_Section[5])
                        {
                            // I/O
                            for (int idx = 0; idx < idxObject.PEGA_InOutObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.PEGA_InOutObject[idx].Index, idxObject.PEGA_InOutObject[idx].SubIdx, idxObject.PEGA_InOutObject[idx].Lenght, idxObject.PEGA_InOutObject[idx].Type, ObjectData.LEVEL_6[idx]);
                            }
                        }
                        if (Write_Mark_Section[6])
                        {
                            // Homing
                            for (int idx = 0; idx < idxObject.PEGA_HomeObject.Length; idx++)
                            {
                                if (idx == 0)
                                {
                                    // PEGA also maps the homing list position through
                                    // Homing_method, with the same parse and range rules.
                                    WriteToDrive(idxObject.PEGA_HomeObject[idx].Index, idxObject.PEGA_HomeObject[idx].SubIdx, idxObject.PEGA_HomeObject[idx].Lenght, idxObject.PEGA_HomeObject[idx].Type, idxObject.Homing_method[Convert.ToInt16(ObjectData.LEVEL_7[idx])]);
                                }
                                else
                                {
                                    WriteToDrive(idxObject.PEGA_HomeObject[idx].Index, idxObject.PEGA_HomeObject[idx].SubIdx, idxObject.PEGA_HomeObject[idx].Lenght, idxObject.PEGA_HomeObject[idx].Type, ObjectData.LEVEL_7[idx]);
                                }
                            }
                        }
                    }

                    // iX7NH sends motor and encoder, general, I/O and homing, but not control mode
                    // or reference input.
                    if (ObjectData.LEVEL_0[0] == "iX7NH")
                    {
                        // Selet Drive
                        WriteToDrive(idxObject.iX7NH_SelDrvObject[8].Index, idxObject.iX7NH_SelDrvObject[8].SubIdx, idxObject.iX7NH_SelDrvObject[8].Lenght, idxObject.iX7NH_SelDrvObject[8].Type, ObjectData.LEVEL_1[8]);

                        // iX7NH uses entry 8 of its own selection table, as the other groups do.
                        if (Write_Mark_Section[1])
                        {
                            // Motor and Encoder
                            for (int idx = 0; idx < idxObject.iX7NH_NHMotorEncObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.iX7NH_NHMotorEncObject[idx].Index, idxObject.iX7NH_NHMotorEncObject[idx].SubIdx, idxObject.iX7NH_NHMotorEncObject[idx].Lenght, idxObject.iX7NH_NHMotorEncObject[idx].Type, ObjectData.LEVEL_2[idx]);
                            }
                        }

                        if (Write_Mark_Section[4])
                        {
                            // General
                            for (int idx = 0; idx < idxObject.iX7NH_NHGeneralObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.iX7NH_NHGeneralObject[idx].Index, idxObject.iX7NH_NHGeneralObject[idx].SubIdx, idxObject.iX7NH_NHGeneralObject[idx].Lenght, idxObject.iX7NH_NHGeneralObject[idx].Type, ObjectData.LEVEL_5[idx]);
                            }
                        }
                        if (Write_Mark_Section[5])
                        {
                            // I/O
                            for (int idx = 0; idx < idxObject.iX7NH_NHInOutObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.iX7NH_NHInOutObject[idx].Index, idxObject.iX7NH_NHInOutObject[idx].SubIdx, idxObject.iX7NH_NHInOutObject[idx].Lenght, idxObject.iX7NH_NHInOutObject[idx].Type, ObjectData.LEVEL_6[idx]);
                            }
                        }

                        if (Write_Mark_Section[6])
                        {
                            // Homing
                            for (int idx = 0; idx < idxObject.iX7NH_HomeObject.Length; idx++)
                            {
                                // Starts as the stored value, so every entry past 0 is sent
                                // unchanged, and LEVEL_7 itself is never overwritten.
                                string homeValue = ObjectData.LEVEL_7[idx];
                                if (idx == 0)
                                {
                                    // For iX7NH the wizard's homing selection is converted by
                                    // SetHomeMethod into the drive's method number for this
                                    // write only. ObjectData.LEVEL_7[0] keeps the list position.
                                    homeValue = SetHomeMethod(ObjectData.LEVEL_7[idx]);
                                }
                                // No Convert.ToInt16 is done on this path: an unrecognised
                                // position becomes "0" inside SetHomeMethod instead of raising an
                                // exception.
                                WriteToDrive(idxObject.iX7NH_HomeObject[idx].Index, idxObject.iX7NH_HomeObject[idx].SubIdx, idxObject.iX7NH_HomeObject[idx].Lenght, idxObject.iX7NH_HomeObject[idx].Type, homeValue);
                            }
                        }
                    }

                    // * Drive and Motor
                    if (ObjectData.LEVEL_0[0] == "PHOX")
                    {
                        // Selet Drive
                        WriteToDrive(idxObject.PHOX_SelDrvObject[8].Index, idxObject.PHOX_SelDrvObject[8].SubIdx, idxObject.PHOX_SelDrvObject[8].Lenght, idxObject.PHOX_SelDrvObject[8].Type, ObjectData.LEVEL_1[8]);

                        // PHOX sends all six sections when they are marked, from the PHOX tables.
                        if (Write_Mark_Section[1])
                        {
                            // Motor and Encoder
                            for (int idx = 0; idx < idxObject.PHOX_MotorEncObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.PHOX_MotorEncObject[idx].Index, idxObject.PHOX_MotorEncObject[idx].SubIdx, idxObject.PHOX_MotorEncObject[idx].Lenght, idxObject.PHOX_MotorEncObject[idx].Type, ObjectData.LEVEL_2[idx]);
                            }
                        }
                        if (Write_Mark_Section[2])
                        {
                            // Control Mode
                            for (int idx = 0; idx < idxObject.PHOX_ControlModeObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.PHOX_ControlModeObject[idx].Index, idxObject.PHOX_ControlModeObject[idx].SubIdx, idxObject.PHOX_ControlModeObject[idx].Lenght, idxObject.PHOX_ControlModeObject[idx].Type, ObjectData.LEVEL_3[idx]);
                            }
                        }
                        if (Write_Mark_Section[3])
                        {
                            // Reference Input
                            for (int idx = 0; idx < idxObject.PHOX_ControlObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.PHOX_ControlObject[idx].Index, idxObject.PHOX_ControlObject[idx].SubIdx, idxObject.PHOX_ControlObject[idx].Lenght, idxObject.PHOX_ControlObject[idx].Type, ObjectData.LEVEL_4[idx]);
                            }
                        }
                        if (Write_Mark_Section[4])
                        {
                            // General
                            for (int idx = 0; idx < idxObject.PHOX_GeneralObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.PHOX_GeneralObject[idx].Index, idxObject.PHOX_GeneralObject[idx].SubIdx, idxObject.PHOX_GeneralObject[idx].Lenght, idxObject.PHOX_GeneralObject[idx].Type, ObjectData.LEVEL_5[idx]);
                            }
                        }
                        if (Write_Mark_Section[5])
                        {
                            // I/O
                            for (int idx = 0; idx < idxObject.PHOX_InOutObject.Length; idx++)
                            {
                                WriteToDrive(idxObject.PHOX_InOutObject[idx].Index, idxObject.PHOX_InOutObject[idx].SubIdx, idxObject.PHOX_InOutObject[idx].Lenght, idxObject.PHOX_InOutObject[idx].Type, ObjectData.LEVEL_6[idx]);
                            }
                        }
                        if (Write_Mark_Section[6])
                        {

                            // Homing
                            for (int idx = 0; idx < idxObject.PHOX_HomeObject.Length; idx++)
                            {
                                if (idx == 0)
                                {
                                    // PHOX also indexes Homing_method by the parsed list position.
                                    WriteToDrive(idxObject.PHOX_HomeObject[idx].Index, idxObject.PHOX_HomeObject[idx].SubIdx, idxObject.PHOX_HomeObject[idx].Lenght, idxObject.PHOX_HomeObject[idx].Type, idxObject.Homing_method[Convert.ToInt16(ObjectData.LEVEL_7[idx])]);
                                }
                                else
                                {
                                    WriteToDrive(idxObject.PHOX_HomeObject[idx].Index, idxObject.PHOX_HomeObject[idx].SubIdx, idxObject.PHOX_HomeObject[idx].Lenght, idxObject.PHOX_HomeObject[idx].Type, ObjectData.LEVEL_7[idx]);
                                }
                            }
                        }
                    }




                    // Runs after every model branch, including when the model name matched none of
                    // them. The single DWord goes to object 0x1010 subindex 1 through
                    // msg.WriteSdoDWord, so it always follows all section writes.
                    msg.WriteSdoDWord(0x1010, (byte)1, 0x65766173);
                    // The completion message appears only after Delay(3000) returns, so it follows
                    // both the final write and this wait.
                    Delay(3000);

                    // Reached only when no exception was thrown, so it means every attempted write
                    // returned normally.
                    MessageBox.Show("Write to Drive Completed!");
                }
                else
                {
                    MessageBox.Show("Drive Not Connected!");
                }
            }
            catch (Exception ex)
            {
                // ex.ToString() includes the exception type, message and stack trace, so the box
                // shows more than the message alone.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Converts the wizard's homing list position, a decimal string, into the method number
        /// string sent for iX7NH. Positions 0 to 3 depend on the model: for L7MMT they give 7, 8,
        /// 11 and 12, otherwise 1, 2, 7 and 8. Positions 4 to 9 give the position plus 5, so "6"
        /// gives "11". Positions 10 to 14 give 24, 28, 33, 34 and 35. Positions 15 to 20 give 14
        /// minus the position, so "17" gives "-3". Anything else, such as "21", " 3" or null,
        /// returns "0".
        /// </summary>
        string SetHomeMethod(string HomeMethod)
        {
            // Starts at "0", the same value the default case assigns, so the result is "0"
            // whenever no case matches.
            string RetHomeMethod = "0";

            switch (HomeMethod)
            {
                // The first four cases read ObjectData.LEVEL_0[0] again, so their result depends
                // on the stored model as well as on the argument.
                case "0":
                    if (ObjectData.LEVEL_0[0] == "L7MMT") RetHomeMethod = "7";
                    else RetHomeMethod = "1";
                    break;
                case "1":
                    if (ObjectData.LEVEL_0[0] == "L7MMT") RetHomeMethod = "8";
                    else RetHomeMethod = "2";
                    break;
                case "2":
                    if (ObjectData.LEVEL_0[0] == "L7MMT") RetHomeMethod = "11";
                    else RetHomeMethod = "7";
                    break;
                case "3":
                    if (ObjectData.LEVEL_0[0] == "L7MMT") RetHomeMethod = "12";
                    else RetHomeMethod = "8";
                    break;
                case "4":
                    // From position 4 on, the result no longer depends on the model.
                    RetHomeMethod = "9";
                    break;
                case "5":
                    RetHomeMethod = "10";
                    break;
                case "6":
                    RetHomeMethod = "11";
                    break;
                case "7":
                    RetHomeMethod = "12";
                    break;
                case "8":
                    RetHomeMethod = "13";
                    break;
                case "9":
                    RetHomeMethod = "14";
                    break;
                // Positions 10 to 14 follow no fixed offset, so each one is listed separately.
                case "10":
                    RetHomeMethod = "24";
                    break;
                case "11":
                    RetHomeMethod = "28";
                    break;
                case "12":
                    RetHomeMethod = "33";
                    break;
                case "13":
                    RetHomeMethod = "34";
                    break;
                case "14":
                    RetHomeMethod = "35";
                    break;
                // Positions 15 to 20 map to negative numbers, counting down from -1.
                case "15":
                    RetHomeMethod = "-1";
                    break;
                case "16":
                    RetHomeMethod = "-2";
                    break;
                case "17":
                    RetHomeMethod = "-3";
                    break;
                case "18":
                    RetHomeMethod = "-4";
                    break;
                case "19":
                    RetHomeMethod = "-5";
                    break;
                case "20":
                    RetHomeMethod = "-6";
                    break;
                // Matching is exact on the string, so leading zeros, spaces or signs fall through
                // to here.
                default:
                    RetHomeMethod = "0";
                    break;
            }

            return RetHomeMethod;
        }




    }
}
