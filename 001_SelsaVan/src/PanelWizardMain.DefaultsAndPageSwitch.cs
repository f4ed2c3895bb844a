/*
 * Loads a drive model's default parameter values into the shared ObjectData level arrays and
 * switches which wizard page is shown. UpdateDefaultData picks the object tables for the given
 * model name, copies each entry's Default into ObjectData.LEVEL_1 through LEVEL_7 by position, and
 * then calls UpdataDrivePanel so the display matches the new values. SwitchPanel first calls
 * HideSetupPanel and ResetResultborderColor, then makes one page's border and setup panel visible,
 * calls that panel's EnterPanel and highlights the matching summary borders. Finally it stores the
 * page number in CurrentPageIndex and sets the Back, Next and Done buttons from it, so the button
 * state always follows the last page switched to.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelsaVan
{
    /// <summary>
    /// PanelWizardMain 的互動邏輯
    /// </summary>
    public partial class PanelWizardMain : UserControl, IPanel
    {
        /// <summary>
        /// Each copy loop is bounded by the source table's length, so the target LEVEL array must
        /// be at least that long or the assignment throws IndexOutOfRangeException. Slots past the
        /// source length are not touched and keep their previous values.
        /// </summary>
        private void UpdateDefaultData(string driveModel)
        {
            // The match is exact and case-sensitive. A null or unlisted name matches no case and
            // falls to default, so nothing is copied but the drive panel is still refreshed below.
            switch (driveModel)
            {
                // For L7P the seven tables are copied in level order: drive selection,
                // motor/encoder, control mode, control, general, input/output and homing.
                case "L7P":
                    for (int j = 0; j < idxObject.L7P_SelDrvObject.Length; j++)
                    {
                        ObjectData.LEVEL_1[j] = idxObject.L7P_SelDrvObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7P_MotorEncObject.Length; j++)
                    {
                        ObjectData.LEVEL_2[j] = idxObject.L7P_MotorEncObject[j].Default;
                    }

                    // Only element 0 of the control-mode table is copied, so the table must hold
                    // at least one entry. Any further LEVEL_3 slots keep their old values. The
                    // PHOX branch below copies its whole table instead.
                    ObjectData.LEVEL_3[0] = idxObject.L7P_ControlModeObject[0].Default;

                    for (int j = 0; j < idxObject.L7P_ControlObject.Length; j++)
                    {
                        ObjectData.LEVEL_4[j] = idxObject.L7P_ControlObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7P_GeneralObject.Length; j++)
                    {
                        ObjectData.LEVEL_5[j] = idxObject.L7P_GeneralObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7P_InOutObject.Length; j++)
                    {
                        ObjectData.LEVEL_6[j] = idxObject.L7P_InOutObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7P_HomeObject.Length; j++)
                    {
                        ObjectData.LEVEL_7[j] = idxObject.L7P_HomeObject[j].Default;
                    }
                    break;
                // L7NH and L7MMT share one body and read the same L7NH_ tables, so both model
                // names produce identical defaults. Giving L7MMT its own values would need a
                // separate case.
                case "L7NH":
                case "L7MMT":
                    for (int j = 0; j < idxObject.L7NH_SelDrvObject.Length; j++)
                    {
                        ObjectData.LEVEL_1[j] = idxObject.L7NH_SelDrvObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7NH_NHMotorEncObject.Length; j++)
                    {
                        ObjectData.LEVEL_2[j] = idxObject.L7NH_NHMotorEncObject[j].Default;
                    }

                    ObjectData.LEVEL_3[0] = idxObject.L7NH_ControlModeObject[0].Default;

                    for (int j = 0; j < idxObject.L7NH_ControlObject.Length; j++)
                    {
                        ObjectData.LEVEL_4[j] = idxObject.L7NH_ControlObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7NH_NHGeneralObject.Length; j++)
                    {
                        ObjectData.LEVEL_5[j] = idxObject.L7NH_NHGeneralObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7NH_NHInOutObject.Length; j++)
                    {
                        ObjectData.LEVEL_6[j] = idxObject.L7NH_NHInOutObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7NH_HomeObject.Length; j++)
                    {
                        ObjectData.LEVEL_7[j] = idxObject.L7NH_HomeObject[j].Default;
                    }
                    break;
                case "PEGA":
                    for (int j = 0; j < idxObject.PEGA_SelDrvObject.Length; j++)
                    {
                        ObjectData.LEVEL_1[j] = idxObject.PEGA_SelDrvObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.PEGA_MotorEncObject.Length; j++)
                    {
                        ObjectData.LEVEL_2[j] = idxObject.PEGA_MotorEncObject[j].Default;
                    }

                    ObjectData.LEVEL_3[0] = idxObject.PEGA_ControlModeObject[0].Default;

                    for (int j = 0; j < idxObject.PEGA_ControlObject.Length; j++)
                    {
                        ObjectData.LEVEL_4[j] = idxObject.PEGA_ControlObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.PEGA_GeneralObject.Length; j++)
                    {
                        ObjectData.LEVEL_5[j] = idxObject.PEGA_GeneralObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.PEGA_InOutObject.Length; j++)
                    {
                        ObjectData.LEVEL_6[j] = idxObject.PEGA_InOutObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.PEGA_HomeObject.Length; j++)
                    {
                        ObjectData.LEVEL_7[j] = idxObject.PEGA_HomeObject[j].Default;
                    }
                    break;
                case "L7C":
                    for (int j = 0; j < idxObject.L7C_SelDrvObject.Length; j++)
                    {
                        ObjectData.LEVEL_1[j] = idxObject.L7C_SelDrvObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7C_MotorEncObject.Length; j++)
                    {
                        ObjectData.LEVEL_2[j] = idxObject.L7C_MotorEncObject[j].Default;
                    }

                    ObjectData.LEVEL_3[0] = idxObject.L7C_ControlModeObject[0].Default;

                    for (int j = 0; j < idxObject.L7C_ControlObject.Length; j++)
                    {
                        ObjectData.LEVEL_4[j] = idxObject.L7C_ControlObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7C_GeneralObject.Length; j++)
                    {
                        ObjectData.LEVEL_5[j] = idxObject.L7C_GeneralObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7C_InOutObject.Length; j++)
                    {
                        ObjectData.LEVEL_6[j] = idxObject.L7C_InOutObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.L7C_HomeObject.Length; j++)
                    {
                        ObjectData.LEVEL_7[j] = idxObject.L7C_HomeObject[j].Default;
                    }
                    break;
                // iX7NH writes no LEVEL_3 or LEVEL_4 values. Those two levels keep whatever an
                // earlier call left there. For example, after L7P and then iX7NH, LEVEL_3[0] still
                // holds the L7P control-mode default.
                case "iX7NH":
                    for (int j = 0; j < idxObject.iX7NH_SelDrvObject.Length; j++)
                    {
                        ObjectData.LEVEL_1[j] = idxObject.iX7NH_SelDrvObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.iX7NH_NHMotorEncObject.Length; j++)
                    {
                        ObjectData.LEVEL_2[j] = idxObject.iX7NH_NHMotorEncObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.iX7NH_NHGeneralObject.Length; j++)
                    {
                        ObjectData.LEVEL_5[j] = idxObject.iX7NH_NHGeneralObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.iX7NH_NHInOutObject.Length; j++)
                    {
                        ObjectData.LEVEL_6[j] = idxObject.iX7NH_NHInOutObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.iX7NH_HomeObject.Length; j++)
                    {
                        ObjectData.LEVEL_7[j] = idxObject.iX7NH_HomeObject[j].Default;
                    }
                    break;
                case "PHOX":
                    for (int j = 0; j < idxObject.PHOX_SelDrvObject.Length; j++)
                    {
                        ObjectData.LEVEL_1[j] = idxObject.PHOX_SelDrvObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.PHOX_MotorEncObject.Length; j++)
                    {
                        ObjectData.LEVEL_2[j] = idxObject.PHOX_MotorEncObject[j].Default;
                    }

                    // Unlike the other models, PHOX copies every entry of its control-mode table
                    // into LEVEL_3, not just index 0.
                    for (int j = 0; j < idxObject.PHOX_ControlModeObject.Length; j++)
                    {
                        ObjectData.LEVEL_3[j] = idxObject.PHOX_ControlModeObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.PHOX_ControlObject.Length; j++)
                    {
                        ObjectData.LEVEL_4[j] = idxObject.PHOX_ControlObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.PHOX_GeneralObject.Length; j++)
                    {
                        ObjectData.LEVEL_5[j] = idxObject.PHOX_GeneralObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.PHOX_InOutObject.Length; j++)
                    {
                        ObjectData.LEVEL_6[j] = idxObject.PHOX_InOutObject[j].Default;
                    }

                    for (int j = 0; j < idxObject.PHOX_HomeObject.Length; j++)
                    {
                        ObjectData.LEVEL_7[j] = idxObject.PHOX_HomeObject[j].Default;
                    }
                    break;
                default:
                    break;
            }
            // Runs after every branch, including an unmatched name, so the drive panel is redrawn
            // even when no defaults changed.
            UpdataDrivePanel();
        }

        /// <summary>
        /// panelNum 0 is the drive-selection page and 1 to 20 are the individual setup pages. 21 is
        /// the save page, and so is any larger value, because it falls into the default branch. The
        /// number is stored unchanged in CurrentPageIndex, which the caller's Back/Next handling
        /// can read.
        /// </summary>
        public void SwitchPanel(UInt16 panelNum)
        {
            // The page branches below only set elements Visible and apply the highlight colour;
            // they never hide or un-highlight anything. These two calls must run first, or
            // elements from the previous page would stay on screen.
            HideSetupPanel();
            ResetResultborderColor();

            switch (panelNum)
            {
                case 0:
                    // Page 0 reuses the main border: it shows the wizard step stack, collapses the
                    // save stack, and highlights the drive-selection summary border.
                    BorderSetupMain.Visibility = Visibility.Visible;
                    stpWizardMain.Visibility = Visibility.Visible;
                    stpSave.Visibility = Visibility.Collapsed;
                    bdSelDrv.Visibility = Visibility.Visible;
                    bdSelDrv.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    // Refreshes the drive panel on each visit to page 0, so it shows the current
                    // ObjectData values, such as those just loaded by UpdateDefaultData.
                    UpdataDrivePanel();
                    ShowPanelScript(0);
                    break;
                case 1:
                    // The chained assignment sets both the wrapping border and the setup panel to
                    // Visible. Both must be shown for the page to appear.
                    BorderSetupMotorEnc.Visibility = pSetupMotorEnc.Visibility = System.Windows.Visibility.Visible;
                    // EnterPanel is called only after the panel has been made visible. Each setup
                    // page below follows the same order: show, enter, then highlight.
                    pSetupMotorEnc.EnterPanel();
                    // Pages 1 and 2 show the same three summary borders (motor, encoder type,
                    // encoder resolution) but highlight only the motor one.
                    bdMotor.Visibility = bdEncType.Visibility = bdEncRes.Visibility = Visibility.Visible;
                    bdMotor.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 2:
                    BorderSetupMotor.Visibility = pSetupMotor.Visibility = System.Windows.Visibility.Visible;
                    pSetupMotor.EnterPanel();
                    bdMotor.Visibility = bdEncType.Visibility = bdEncRes.Visibility = Visibility.Visible;
                    bdMotor.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 3:
                    BorderSetupEnc.Visibility = pSetupEnc.Visibility = System.Windows.Visibility.Visible;
                    pSetupEnc.EnterPanel();
                    // Page 3 skips the motor summary and highlights both encoder summary borders.
                    bdEncType.Visibility = bdEncRes.Visibility = Visibility.Visible;
                    bdEncType.Background = bdEncRes.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 4:
                    BorderSetupControlMode.Visibility = pSetupControlMode.Visibility = System.Windows.Visibility.Visible;
                    pSetupControlMode.EnterPanel();
                    // Page 4 is the control-mode page. From here on the Done button becomes
                    // visible, as set after the switch.
                    bdControlMode.Visibility = Visibility.Visible;
                    bdControlMode.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 5:
                    BorderSetupIdxConfig.Visibility = pSetupIdxConfig.Visibility = System.Windows.Visibility.Visible;
                    pSetupIdxConfig.EnterPanel();
                    // Page 5 shows and highlights two summary borders, the coordinate one and the
                    // override one.
                    bdCoordinate.Visibility = bdOverride.Visibility = Visibility.Visible;
                    bdCoordinate.Background = bdOverride.Background = bdCoordinate.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 6:
                    BorderSetupPlsInput.Visibility = pSetupPlsInput.Visibility = System.Windows.Visibility.Visible;
                    pSetupPlsInput.EnterPanel();
                    // Page 6 shows and highlights two summary borders, the pulse filter one and
                    // the pulse logic one.
                    bdPlsFilter.Visibility = bdPlsLogic.Visibility = Visibility.Visible;
                    bdPlsFilter.Background = bdPlsLogic.Background = bdPlsFilter.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 7:
                    BorderSetupVelocityCmd.Visibility = pSetupVelocityCmd.Visibility = System.Windows.Visibility.Visible;
                    pSetupVelocityCmd.EnterPanel();
                    bdVelCmd.Visibility = Visibility.Visible;
                    bdVelCmd.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 8:
                    BorderSetupAnVelCmd.Visibility = pSetupAnVelCmd.Visibility = System.Windows.Visibility.Visible;
                    pSetupAnVelCmd.EnterPanel();
                    bdAnVelCmd.Visibility = Visibility.Visible;
                    bdAnVelCmd.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 9:
                    BorderSetupAnTqCmd.Visibility = pSetupAnTqCmd.Visibility = System.Windows.Visibility.Visible;
                    pSetupAnTqCmd.EnterPanel();
                    bdAntqCmd.Visibility = Visibility.Visible;
                    bdAntqCmd.Background = bdSpdLmt.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 10:
                    BorderSetupRot.Visibility = pSetupRot.Visibility = System.Windows.Visibility.Visible;
                    pSetupRot.EnterPanel();
                    bdRotate.Visibility = Visibility.Visible;
                    bdRotate.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 11:
                    BorderSetupBasic.Visibility = pSetupBasic.Visibility = System.Windows.Visibility.Visible;
                    pSetupBasic.EnterPanel();
                    bdGearRatio.Visibility = Visibility.Visible;
                    bdGearRatio.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 12:
                    BorderSetupStopConf.Visibility = pSetupStopConf.Visibility = System.Windows.Visibility.Visible;
                    pSetupStopConf.EnterPanel();
                    // Page 12 shows and highlights both the emergency-stop and emergency-torque
                    // summary borders.
                    bdEmgStop.Visibility = bdEmgTorque.Visibility = Visibility.Visible;
                    bdEmgStop.Background = bdEmgTorque.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 13:
                    BorderSetupBrake.Visibility = pSetupBrk.Visibility = System.Windows.Visibility.Visible;
                    pSetupBrk.EnterPanel();
                    bdBakeSignal.Visibility = Visibility.Visible;
                    bdBakeSignal.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 14:
                    BorderSetupTqLmt.Visibility = pSetupTqLmt.Visibility = System.Windows.Visibility.Visible;
                    pSetupTqLmt.EnterPanel();
                    bdTqLmTFunc.Visibility = Visibility.Visible;
                    bdTqLmTFunc.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 15:
                    BorderSetupInPos.Visibility = pSetupInPos.Visibility = System.Windows.Visibility.Visible;
                    pSetupInPos.EnterPanel();
                    bdPOSSignal.Visibility = Visibility.Visible;
                    bdPOSSignal.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 16:
                    BorderSetupSignal.Visibility = pSetupSignal.Visibility = System.Windows.Visibility.Visible;
                    pSetupSignal.EnterPanel();
                    bdSPDSignal.Visibility = Visibility.Visible;
                    bdSPDSignal.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 17:
                    BorderSetupInput.Visibility = pSetupInput.Visibility = System.Windows.Visibility.Visible;
                    pSetupInput.EnterPanel();
                    bdInput.Visibility = Visibility.Visible;
                    bdInput.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 18:
                    BorderSetupOutput.Visibility = pSetupOutput.Visibility = System.Windows.Visibility.Visible;
                    pSetupOutput.EnterPanel();
                    bdOutput.Visibility = Visibility.Visible;
                    bdOutput.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 19:
                    BorderSetupAnMon.Visibility = pSetupAnMon.Visibility = System.Windows.Visibility.Visible;
                    pSetupAnMon.EnterPanel();
                    bdAnMon.Visibility = Visibility.Visible;
                    bdAnMon.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                case 20:
                    BorderSetupHoming.Visibility = pSetupHoming.Visibility = System.Windows.Visibility.Visible;
                    pSetupHoming.EnterPanel();
                    bdHoming.Visibility = Visibility.Visible;
                    bdHoming.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    break;
                // Case 21 and default share one body. Any panelNum above 20 shows the save page,
                // with the step stack collapsed and the save stack shown in its place.
                case 21:
                default:
                    BorderSetupMain.Visibility = Visibility.Visible;
                    stpWizardMain.Visibility = Visibility.Collapsed;
                    stpSave.Visibility = Visibility.Visible;
                    bdSave.Visibility = Visibility.Visible;
                    bdSave.Background = System.Windows.Media.Brushes.LightGoldenrodYellow;
                    // In this method only pages 0 and 21 call ShowPanelScript. The setup pages in
                    // between rely on their own EnterPanel.
                    ShowPanelScript(21);
                    break;
            }
            // Assigned after the switch so the button rules below see the new page. The raw
            // panelNum is stored, so a call with 30 shows the save page but records 30.
            CurrentPageIndex = panelNum;
            // Done appears from page 4 onward. For example, page 3 gives 3 >= 4 false, so Hidden,
            // while page 4 gives Visible. Hidden rather than Collapsed keeps its layout space, so
            // the other buttons do not move.
            btnDone.Visibility = CurrentPageIndex >= 4 ? Visibility.Visible : Visibility.Hidden;
            // The first page has no Back and the save page has no Next. Every other index shows
            // both.
            if (CurrentPageIndex == 0)
            {
                btnBack.Visibility = Visibility.Hidden;
                btnNext.Visibility = Visibility.Visible;
            }
            else if (CurrentPageIndex == 21)
            {
                btnBack.Visibility = Visibility.Visible;
                btnNext.Visibility = Visibility.Hidden;
            }
            else
            {
                // Also reached for stored values above 21. For example, 30 shows the save page
                // with both Back and Next visible, because only exactly 21 hides Next.
                btnBack.Visibility = Visibility.Visible;
                btnNext.Visibility = Visibility.Visible;
            }
        }
    }
}
