/*
 * Tracks which wizard pages are visible (Panel_Visible), which summary sections have been written
 * (Write_Mark_Section), and a summary object, collapse, filled by the receive callbacks. Each
 * callback copies its event data into collapse and, for the motor, control-mode and reference
 * steps, also changes which pages are visible. The drive model sets the starting visibility, and
 * the control mode then picks the reference and signal pages. A click on a left-border entry maps
 * that border's name to a page index and calls SwitchPanel. ReadParameters queues SDO word reads
 * chosen by drive model, waits with Delay(500), and then refreshes the drive panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    public partial class PanelWizardMain : UserControl, IPanel
    {
        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Returns false for every index, so this panel reports no object as listed.
        /// </summary>
        public bool isObjectListed(UInt16 index)
        {
            return false;
        }

        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }

        public void SetDriveAxis(UInt16 numAxis, string Axis)
        {
            // Each axis gets a 0x800-wide block of object indices, for example numAxis 2 gives
            // 0x1000. The UInt16 cast wraps from numAxis 32 upward, because 32 * 0x800 = 0x10000
            // becomes 0.
            IdxOffset = (UInt16)(numAxis * 0x800);
        }

        // The pages shown follow the drive chosen in the wizard itself, not the selected family.
        public void SetVisiableForDrive()
        {
        }

        ////////////Receive callback functions.
        private void OnUpdateMotorEncoder(ReceiveMotorDataEventArgs e)
        {
            // Stores the motor and encoder choice in the summary, then lets the manual-selection
            // flag decide whether pages 2 and 3 are shown.
            collapse.MotorID = e.MotorID;
            collapse.EncoderType = e.EncType;
            collapse.Resolution = e.EncRes;
            this.SetMotorEncoderPanelVisible(e.Select_Manual);
        }

        private void OnUpdateControlMode(ReceiveControlModeDataEventArgs e)
        {
            // The text form of the mode goes to the summary, while the numeric Num_controlMode
            // picks the pages.
            collapse.ControlMode = e.controlMode;
            this.SetControlPanelVisible(e.Num_controlMode);
        }

        private void OnUpdateReference(ReceiveReferenceDataEventArgs e)
        {
            collapse.Coordinate = e.Coordinate;
            collapse.Override = e.Override;
            collapse.PulseLogic = e.PulseLogic;
            collapse.PulseFilter = e.PulseFilter;
            collapse.VelMode = e.VelMode;
            collapse.AnVelCmd = e.AnVelCmd;
            collapse.AntqCmd = e.AntqCmd;
            collapse.SpdLmt = e.SpdLmt;
            // Called after the summary is filled, so the velocity-mode choice can hide page 8 and
            // the analog velocity border.
            this.SetReferenceVelocity(e.Select_VelMode);
        }

        /// <summary>
        /// Only updates the summary and changes no page visibility, as do the IO and homing
        /// callbacks below.
        /// </summary>
        private void OnUpdateGeneral(ReceiveGeneralDataEventArgs e)
        {
            collapse.Rotate = e.Rotate;
            collapse.GearRatio = e.GearRatio;
            collapse.EmgStop = e.EmgStop;
            collapse.EmgTorque = e.EmgTorque;
            collapse.BakeSignal = e.BakeSignal;
            collapse.TqLmTFunc = e.TqLmTFunc;
            collapse.POSSignal = e.POSSignal;
            collapse.SPDSignal = e.SPDSignal;
        }
        private void OnUpdateIO(ReceiveIOSignalDataEventArgs e)
        {
            collapse.Input = e.Input;
            collapse.Output = e.Output;
            collapse.AnMon = e.AnMonitor;
        }
        private void OnUpdateHoming(ReceiveHomingDataEventArgs e)
        {
            collapse.Homing = e.Homing;
        }

        private void SetDrivePanelvisible(string drvModel)
        {
            // Every page is set visible first, so pages hidden for an earlier model come back
            // before this model's pages are hidden.
            this.InitVislblePanel();

            // PEGA hides pages 1 to 9; L7NH, L7MMT and iX7NH hide pages 4 to 9; L7C hides only
            // page 19. PHOX, L7P and any unlisted model keep every page visible.
            switch (drvModel)
            {
                case "PEGA":
                    Panel_Visible[1] = Panel_Visible[2] = Panel_Visible[3] = false;
                    Panel_Visible[4] = Panel_Visible[5] = Panel_Visible[6] = Panel_Visible[7] = Panel_Visible[8] = Panel_Visible[9] = false;
                    break;

                case "L7NH":
                case "L7MMT":
                case "iX7NH":
                    Panel_Visible[4] = Panel_Visible[5] = Panel_Visible[6] = Panel_Visible[7] = Panel_Visible[8] = Panel_Visible[9]= false;
                    break;

                case "L7C":
                    Panel_Visible[19] = false;
                    break;

                case "PHOX":
                    break;

                case "L7P":
                    break;
            }
        }

        private void SetMotorEncoderPanelVisible(string manual)
        {
            // The comparison is on the string: only "0" hides pages 2 and 3, and any other value,
            // including an empty string, shows them.
            if (manual == "0")
            {
                Panel_Visible[2] = Panel_Visible[3] = false;
            }
            else
            {
                Panel_Visible[2] = Panel_Visible[3] = true;
            }
        }

        private void SetControlPanelVisible(UInt16 ControlMode)
        {
            // The reference pages are cleared first so that only the new mode's pages stay on.
            // Without this, switching from mode 2 to mode 3 would leave pages 7 and 8 visible
            // beside page 9.
            this.ResetReferenceVisible();

            // Each mode turns on a subset of pages 5 to 9, plus page 15, page 16 or both. For
            // example, mode 5 shows pages 6, 7, 8, 15 and 16. Modes 0, 1 and 4 get only page 15,
            // modes 2, 3 and 7 only page 16, and a value above 9 leaves all of them hidden.
            switch (ControlMode)
            {
                case 0: //NO
                    Panel_Visible[5] = true;
                    Panel_Visible[15] = true;
                    break;

                case 1: //FWF
                    Panel_Visible[6] = true;
                    Panel_Visible[15] = true;
                    break;

                case 2: //VEL
                    Panel_Visible[7] = Panel_Visible[8] = true;
                    Panel_Visible[16] = true;
                    break;

                case 3: //TRQ
                    Panel_Visible[9] = true;
                    Panel_Visible[16] = true;
                    break;

                case 4: //CSP
                    Panel_Visible[5] = Panel_Visible[6] = true;
                    Panel_Visible[15] = true;
                    break;

                case 5: //CSV
                    Panel_Visible[6] = Panel_Visible[7] = Panel_Visible[8] = true;
                    Panel_Visible[15] = true;
                    Panel_Visible[16] = true;
                    break;

                case 6: //CST
                    Panel_Visible[6] = Panel_Visible[9] = true;
                    Panel_Visible[15] = true;
                    Panel_Visible[16] = true;
                    break;

                case 7: //PSV
                    Panel_Visible[7] = Panel_Visible[8] = Panel_Visible[9] = true;
                    Panel_Visible[16] = true;
                    break;

                case 8: //PST
                    Panel_Visible[5] = Panel_Visible[7] = Panel_Visible[8] = true;
                    Panel_Visible[15] = true;
                    Panel_Visible[16] = true;
                    break;

                case 9: //HYB
                    Panel_Visible[5] = Panel_Visible[9] = true;
                    Panel_Visible[15] = true;
                    Panel_Visible[16] = true;
                    break;

                default: break;
            }
        }

        private void SetReferenceVelocity(string selMode)
        {
            // "0" to "2" show page 8 and "3" hides it. Any other string leaves page 8 as it was.
            switch (selMode)
            {
                case "0":
                case "1":
                case "2":
                    Panel_Visible[8] = true;
                    break;

                case "3":
                    // This overrides a true that SetControlPanelVisible may have set: mode 2 with
                    // selection "3" keeps page 7 and ends with page 8 hidden.
                    Panel_Visible[8] = false;
                    bdAnVelCmd.Visibility = Visibility.Collapsed;
                    break;
            }
        }

        private void ResetReferenceVisible()
        {
            // Pages 5 to 9, 15 and 16 are all hidden here; SetControlPanelVisible turns the ones
            // its mode needs back on.
            Panel_Visible[5] = Panel_Visible[6] = Panel_Visible[7] = Panel_Visible[8] = Panel_Visible[9] = Panel_Visible[15] = Panel_Visible[16] = false;

            // Collapses the reference summary borders and the general and signal borders so that
            // stale entries from the previous mode disappear.
            bdCoordinate.Visibility = bdOverride.Visibility = bdPlsFilter.Visibility = bdPlsLogic.Visibility = bdVelCmd.Visibility =
            bdAnVelCmd.Visibility = bdAntqCmd.Visibility = Visibility.Collapsed;

            bdPOSSignal.Visibility = bdSPDSignal.Visibility = Visibility.Collapsed;
            bdRotate.Visibility = bdGearRatio.Visibility = bdEmgStop.Visibility = bdEmgTorque.Visibility = bdBakeSignal.Visibility =
                                  bdTqLmTFunc.Visibility = bdPOSSignal.Visibility = bdSPDSignal.Visibility = Visibility.Collapsed;

            // Write marks for sections 2 to 4 are cleared only when LoadParam_flag is false, so
            // marks survive a change of mode while parameters are being loaded.
            if (!LoadParam_flag) Write_Mark_Section[2] = Write_Mark_Section[3] = Write_Mark_Section[4] = false;
            // Refreshes the expander colouring from the marks just changed.
            UpdateExpaderColor();
        }
        private void LeftBorder_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only clicks that start on a TextBlock are handled; a click on any other element
            // returns at once.
            TextBlock block = e.OriginalSource as TextBlock;
            if (block == null) return;

            // The handler walks up two levels, from TextBlock to StackPanel to Border, so each
            // summary entry must keep that nesting for its border name to be found.
            StackPanel panel = block.Parent as StackPanel;
            Border border = panel.Parent as Border;

            // Border colours are reset before the page index changes, so the previously
            // highlighted entry is cleared.
            this.ResetResultborderColor();

            // Several borders share a page: the motor and encoder entries open page 1, bdAntqCmd
            // and bdSpdLmt both open page 9. No border leads to pages 2 or 3. An unknown name
            // leaves CurrentPageIndex unchanged, so SwitchPanel reopens the current page.
            switch(border.Name.ToString())
            {
                case "bdSelDrv":
                    CurrentPageIndex = 0;
                    break;
                case "bdMotor":
                case "bdEncType":
                case "bdEncRes":
                    CurrentPageIndex = 1;                  
                    break;
                case "bdControlMode":
                    CurrentPageIndex = 4;
                    break;

                case "bdCoordinate":
                case "bdOverride":
                    CurrentPageIndex = 5;
                    break;

                case "bdPlsLogic":
                case "bdPlsFilter":
                    CurrentPageIndex = 6;
                    break;

                case "bdVelCmd":
                    CurrentPageIndex = 7;
                    break;
                case "bdAnVelCmd":
                    CurrentPageIndex = 8;
                    break;
                case "bdAntqCmd":
                    CurrentPageIndex = 9;
                    break;
                case "bdSpdLmt":
                    CurrentPageIndex = 9;
                    break;
                case "bdRotate":
                    CurrentPageIndex = 10;
                    break;
                case "bdGearRatio":
                    CurrentPageIndex = 11;
                    break;
                case "bdEmgStop":
                case "bdEmgTorque":
                    CurrentPageIndex = 12;
                    break;
                case "bdBakeSignal":
                    CurrentPageIndex = 13;
                    break;
                case "bdTqLmTFunc":
                    CurrentPageIndex = 14;
                    break;
                case "bdPOSSignal":
                    CurrentPageIndex = 15;
                    break;
                case "bdSPDSignal":
                    CurrentPageIndex = 16;
                    break;
                case "bdInput":
                    CurrentPageIndex = 17;
                    break;
                case "bdOutput":
                    CurrentPageIndex = 18;
                    break;
                case "bdAnMon":
                    CurrentPageIndex = 19;
                    break;
                case "bdHoming":
                    CurrentPageIndex = 20;
                    break;
                case "bdSave":
                    CurrentPageIndex = 21;
                    break;

                default: break;
            }
            // Runs for every handled click, including one that matched no case.
            SwitchPanel(CurrentPageIndex);
        }
        private void HideCollapsePanel()
        {
            // Collapses every summary border listed here, including bdNotSupport0 to
            // bdNotSupport2. bdSelDrv is not in the list and keeps its visibility.
            bdMotor.Visibility = bdEncType.Visibility = bdEncRes.Visibility = bdControlMode.Visibility = bdNotSupport0.Visibility =
            bdNotSupport1.Visibility = bdNotSupport2.Visibility = bdCoordinate.Visibility = bdOverride.Visibility = bdPlsLogic.Visibility =
            bdPlsFilter.Visibility = bdVelCmd.Visibility = bdAnVelCmd.Visibility = bdAntqCmd.Visibility = bdSpdLmt.Visibility =
            bdRotate.Visibility = bdGearRatio.Visibility = bdEmgStop.Visibility = bdEmgTorque.Visibility = bdBakeSignal.Visibility = bdTqLmTFunc.Visibility =
            bdPOSSignal.Visibility = bdSPDSignal.Visibility = bdInput.Visibility = bdOutput.Visibility = bdAnMon.Visibility = 
            bdHoming.Visibility = bdSave.Visibility = Visibility.Collapsed;
        }

        private void InitWriteMarkSection()
        {
            // Clears every section mark, then recolours so the expanders show nothing written.
            for (int i = 0; i < Write_Mark_Section.Length; i++)
            {
                Write_Mark_Section[i] = false;
            }
            UpdateExpaderColor();
        }

        private void SetWriteMarkSection(UInt16 currnetPage)
        {
            // Maps a finished page to the summary section it belongs to: page 0 to section 0,
            // pages 1 and 3 to section 1, page 4 to 2, pages 5 to 9 to 3, pages 15 and 16 to 4,
            // pages 18 and 19 to 5, and page 20 to 6. Marks are only set here, never cleared.
            // Pages 2, 10 to 14, 17, 21 and 22 change nothing.
            switch(currnetPage)
            {
                case 0: Write_Mark_Section[0] = true; break;

                case 1:
                    // Page 1 completes section 1 only when LEVEL_2[0] is "0"; otherwise section 1
                    // is marked when page 3 is reached.
                    if (ObjectData.LEVEL_2[0] == "0") Write_Mark_Section[1] = true;
                    break;

                case 3: Write_Mark_Section[1] = true; break;

                case 4: Write_Mark_Section[2] = true; break;

                case 5:
                    //Coordinate, Override
                    if (ObjectData.LEVEL_3[0] == "0") Write_Mark_Section[3] = true;
                    break;

                // Marks section 3 for modes "1" and "4" only, for example LEVEL_3[0] = "4" marks
                // it and "2" does not.
                case 6:
                    //PlsLogic, PlsFilter (Pulse Mode and External Mode)

                    if (ObjectData.LEVEL_3[0] == "1" || ObjectData.LEVEL_3[0] == "4") Write_Mark_Section[3] = true;
                    break;

                // Marks section 3 for modes "5" and "8", or for mode "2" only when LEVEL_4[19] is
                // "3".
                case 7:
                    //VelMode internal select, external select
                    if ((ObjectData.LEVEL_4[19] == "3" && ObjectData.LEVEL_3[0] == "2") || ObjectData.LEVEL_3[0] == "5" || ObjectData.LEVEL_3[0] == "8")
                    {
                        Write_Mark_Section[3] = true;
                    }
                    break;

                case 8:
                    //VelMode internel SPD, internal CMD
                    if (ObjectData.LEVEL_3[0] == "2" || ObjectData.LEVEL_3[0] == "5" || ObjectData.LEVEL_3[0] == "8") Write_Mark_Section[3] = true;
                    break;

                // Marks section 3 for modes "3", "6", "7" and "9".
                case 9:
                    //VelMode internel SPD, internal CMD, External SPD          // SpdLimit enable
                    if (ObjectData.LEVEL_3[0] == "3" || ObjectData.LEVEL_3[0] == "6" || ObjectData.LEVEL_3[0] == "7" || ObjectData.LEVEL_3[0] == "9") Write_Mark_Section[3] = true;
                    break;

                // Pages 15 and 16 split the modes between them: "0", "1" and "4" mark section 4 at
                // page 15, and every other value marks it at page 16.
                case 15:
                    //AutoServoOn, EmgTorque
                    if (ObjectData.LEVEL_3[0] == "0" || ObjectData.LEVEL_3[0] == "1" || ObjectData.LEVEL_3[0] == "4") Write_Mark_Section[4] = true;
                    break;

                case 16:
                    //POSSignal, SPDSignal
                    //vel control mode
                    if (ObjectData.LEVEL_3[0] != "0" && ObjectData.LEVEL_3[0] != "1" && ObjectData.LEVEL_3[0] != "4") Write_Mark_Section[4] = true;
                    break;

                case 18:
                    //DI/DO
                    if (ObjectData.LEVEL_0[0] == "L7C") Write_Mark_Section[5] = true;
                    break;

                case 19:
                    Write_Mark_Section[5] = true;
                    break;

                case 20: Write_Mark_Section[6] = true;
                    break;

                case 21:
                    break;

                case 22: break;

                default: break;
            }
        }

        private void InitVislblePanel()
        {
            // Sets every page visible; callers then hide pages for the drive model and control
            // mode.
            for(int i=0; i<Panel_Visible.Length; i++)
            {
                Panel_Visible[i] = true;
            }
        }

        public void ReadParameters()
        {
            // The object tables are chosen by drive model. iX7NH reads five groups and has no
            // control-mode or control group. L7C and PHOX each read seven groups. Every other
            // model, including L7P, L7NH and PEGA, falls to the L7P tables.
            switch (ObjectData.LEVEL_0[0])
            {
                case "L7C":
                    // Each table entry becomes one ReadSdoWord request with its index and
                    // sub-index, issued in table order, group after group.
                    for (int i = 0; i < idxObject.L7C_SelDrvObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7C_SelDrvObject[i].Index, idxObject.L7C_SelDrvObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7C_MotorEncObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7C_MotorEncObject[i].Index, idxObject.L7C_MotorEncObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7C_ControlModeObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7C_ControlModeObject[i].Index, idxObject.L7C_ControlModeObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7C_ControlObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7C_ControlObject[i].Index, idxObject.L7C_ControlObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7C_GeneralObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7C_GeneralObject[i].Index, idxObject.L7C_GeneralObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7C_InOutObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7C_InOutObject[i].Index, idxObject.L7C_InOutObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7C_HomeObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7C_HomeObject[i].Index, idxObject.L7C_HomeObject[i].SubIdx);
                    break;

                case "iX7NH":
                    for (int i = 0; i < idxObject.iX7NH_SelDrvObject.Length; i++)
                        msg.ReadSdoWord(idxObject.iX7NH_SelDrvObject[i].Index, idxObject.iX7NH_SelDrvObject[i].SubIdx);

                    for (int i = 0; i < idxObject.iX7NH_NHMotorEncObject.Length; i++)
                        msg.ReadSdoWord(idxObject.iX7NH_NHMotorEncObject[i].Index, idxObject.iX7NH_NHMotorEncObject[i].SubIdx);

                    for (int i = 0; i < idxObject.iX7NH_NHGeneralObject.Length; i++)
                        msg.ReadSdoWord(idxObject.iX7NH_NHGeneralObject[i].Index, idxObject.iX7NH_NHGeneralObject[i].SubIdx);

                    for (int i = 0; i < idxObject.iX7NH_NHInOutObject.Length; i++)
                        msg.ReadSdoWord(idxObject.iX7NH_NHInOutObject[i].Index, idxObject.iX7NH_NHInOutObject[i].SubIdx);

                    for (int i = 0; i < idxObject.iX7NH_HomeObject.Length; i++)
                        msg.ReadSdoWord(idxObject.iX7NH_HomeObject[i].Index, idxObject.iX7NH_HomeObject[i].SubIdx);
                    break;

                case "PHOX":
                    for (int i = 0; i < idxObject.PHOX_SelDrvObject.Length; i++)
                        msg.ReadSdoWord(idxObject.PHOX_SelDrvObject[i].Index, idxObject.PHOX_SelDrvObject[i].SubIdx);

                    for (int i = 0; i < idxObject.PHOX_MotorEncObject.Length; i++)
                        msg.ReadSdoWord(idxObject.PHOX_MotorEncObject[i].Index, idxObject.PHOX_MotorEncObject[i].SubIdx);

                    for (int i = 0; i < idxObject.PHOX_ControlModeObject.Length; i++)
                        msg.ReadSdoWord(idxObject.PHOX_ControlModeObject[i].Index, idxObject.PHOX_ControlModeObject[i].SubIdx);

                    for (int i = 0; i < idxObject.PHOX_ControlObject.Length; i++)
                        msg.ReadSdoWord(idxObject.PHOX_ControlObject[i].Index, idxObject.PHOX_ControlObject[i].SubIdx);

                    for (int i = 0; i < idxObject.PHOX_GeneralObject.Length; i++)
                        msg.ReadSdoWord(idxObject.PHOX_GeneralObject[i].Index, idxObject.PHOX_GeneralObject[i].SubIdx);

                    for (int i = 0; i < idxObject.PHOX_InOutObject.Length; i++)
                        msg.ReadSdoWord(idxObject.PHOX_InOutObject[i].Index, idxObject.PHOX_InOutObject[i].SubIdx);

                    for (int i = 0; i < idxObject.PHOX_HomeObject.Length; i++)
                        msg.ReadSdoWord(idxObject.PHOX_HomeObject[i].Index, idxObject.PHOX_HomeObject[i].SubIdx);
                    break;

                default:
                    for (int i = 0; i < idxObject.L7P_SelDrvObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7P_SelDrvObject[i].Index, idxObject.L7P_SelDrvObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7P_MotorEncObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7P_MotorEncObject[i].Index, idxObject.L7P_MotorEncObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7P_ControlModeObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7P_ControlModeObject[i].Index, idxObject.L7P_ControlModeObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7P_ControlObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7P_ControlObject[i].Index, idxObject.L7P_ControlObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7P_GeneralObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7P_GeneralObject[i].Index, idxObject.L7P_GeneralObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7P_InOutObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7P_InOutObject[i].Index, idxObject.L7P_InOutObject[i].SubIdx);

                    for (int i = 0; i < idxObject.L7P_HomeObject.Length; i++)
                        msg.ReadSdoWord(idxObject.L7P_HomeObject[i].Index, idxObject.L7P_HomeObject[i].SubIdx);
                    break;
            }
            // The panel refresh runs only after Delay(500) returns, once every read request in the
            // chosen branch has been issued.
            Delay(500);
            this.UpdataDrivePanel();
        }
    }
}
