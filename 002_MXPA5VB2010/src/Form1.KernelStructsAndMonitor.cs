/*
 * Declares the fixed-layout input and output records for the MXP_* motion calls, plus a timer
 * handler that refreshes the form for axes 0 to 3 on each tick. Each tick the handler shows
 * position, velocity, torque, digital I/O, error code, motion state and switch states for every
 * axis. It also shows the absolute-move, relative-move and parameter-read output records, then may
 * issue up to three linear moves chosen by check boxes. It fills the form fields A_Out and R_Out
 * by ref and reads RAI_Out after each GetReadAxisInfo call. The form flag bIsExeCmd gates the
 * linear moves, and the handler clears it after a one-shot issue.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace MXP_A5_VB2010
{
    public partial class Form1 : Form
    {
        #region CODE GENERATOR 사용시 변경 부분
        //#######################################################################################
        //#######################################################################################
        #region User Data Structure

        public struct Absolute_Out
        {
            /// <summary>
            /// Records with an AxisRef put it first, so its two uint fields fill offsets 0 to 7
            /// under the default sequential layout. Here the five flag bytes sit at 8 to 12, one
            /// pad byte follows, and usErrorID lands at 14 to 15, for 16 bytes in all.
            /// </summary>
            public Axis AxisRef;
            public byte byDone;
            public byte byBusy;
            public byte byActive;
            public byte byCommandAborted;
            public byte byError;
            public ushort usErrorID;
        }

        /// <summary>
        /// Layout example: Axis takes 0 to 7 and ucExecute is at 8. Three pad bytes then align
        /// fPositionX to offset 12, and the remaining floats follow at 4-byte steps.
        /// </summary>
        public struct LinearAbsolute_In
        {
            public Axis AxisRef;
            public byte ucExecute;
            public float fPositionX;
            public float fPositionY;
            public float fPositionZ;
            public float fPositionU;
            public float fVelocity;
            public float fAcceleration;
            public float fDeceleration;
            public float fJerk;
            public ushort usBufferedMode;
            public ushort usAxesGroup;
        }

        /// <summary>
        /// byEnable is declared bool, not byte. Default struct marshalling sends a bool field as a
        /// four-byte value, so it is wider than the byte flags after it.
        /// </summary>
        public struct Power_In
        {
            public Axis AxisRef;
            public bool byEnable;
            public byte byPositive;
            public byte byNegative;
        }

        /// <summary>
        /// The read-request records pair the axis with a single enable byte. The matching _Out
        /// record carries a status header and the value.
        /// </summary>
        public struct ReadActualPosition_In
        {
            public Axis AxisRef;
            public byte byEnable;
        }

        /// <summary>
        /// The output header is byValid, byBusy, byError and usErrorID, with the measured value
        /// last. Offsets are Axis 0 to 7, flags 8 to 10, one pad byte, usErrorID 12 to 13 and two
        /// pad bytes, so sngPosition starts at 16.
        /// </summary>
        public struct ReadActualPosition_Out
        {
            public Axis AxisRef;
            public byte byValid;
            public byte byBusy;
            public byte byError;
            public ushort usErrorID;
            public float sngPosition;
        }

        public struct ReadActualTorque_In
        {
            public Axis AxisRef;
            public byte byEnable;
        }

        public struct ReadActualTorque_Out
        {
            public Axis AxisRef;
            public byte byValid;
            public byte byBusy;
            public byte byError;
            public ushort usErrorID;
            public float sngTorque;
        }

        public struct ReadActualVelocity_In
        {
            public Axis AxisRef;
            public byte byEnable;
        }

        public struct ReadActualVelocity_Out
        {
            public Axis AxisRef;
            public byte byValid;
            public byte byBusy;
            public byte byError;
            public ushort usErrorID;
            public float sngVelocity;
        }

        public struct ReadAxisInfo_In
        {
            public Axis AxisRef;
            public byte byEnable;
        }

        public struct ReadAxisInfo_Out
        {
            public Axis AxisRef;
            public byte byValid;
            public byte byBusy;
            public byte byError;
            public ushort usErrorID;
            /// <summary>
            /// Each switch or state is its own byte. The timer handler treats only the value 1 as
            /// set, so any other nonzero value shows as off.
            /// </summary>
            public byte byHomeAbsSwitch;
            public byte byLimitSwitchPos;
            public byte byLimitSwitchNeg;
            public byte bySimulation;
            public byte byCommunicationReady;
            public byte byReadyForPowerOn;
            public byte byPowerOn;
            public byte byIsHomed;
            public byte byAxisWarning;
        }

        /// <summary>
        /// Offsets: the three ushorts fill 8 to 13, and two pad bytes align uiBufLen to offset 16.
        /// </summary>
        public struct ReadParameter_In
        {
            public Axis AxisRef;
            public ushort usSlaveAddr;
            public ushort usIndex;
            public ushort usSubIndex;
            public uint uiBufLen;
        }

        /// <summary>
        /// This record has no AxisRef. The MarshalAs attribute makes ucData an inline block of
        /// exactly 100 bytes when marshalled, and Timer1_Tick allocates a 100-element array to
        /// match before passing it by ref.
        /// </summary>
        [Serializable]
        public struct ReadParameter_Out2
        {
            public byte byValid;
            public byte byBusy;
            public byte byError;
            public ushort usErrorID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
            public byte[] ucData;
        }

        public struct ReadStatus_In
        {
            public Axis AxisRef;
            public byte byEnable;
        }

        /// <summary>
        /// The eight state bytes from byErrorStop to bySynchronizedMotion run in the same order as
        /// the status names for codes 1 to 8 in Timer1_Tick.
        /// </summary>
        public struct ReadStatus_Out
        {
            public Axis AxisRef;
            public byte byValid;
            public byte byBusy;
            public byte byError;
            public ushort usErrorID;
            public byte byErrorStop;
            public byte byDisabled;
            public byte byStopping;
            public byte byHoming;
            public byte byStandstill;
            public byte byDiscreteMotion;
            public byte byContinuousMotion;
            public byte bySynchronizedMotion;
        }

        /// <summary>
        /// Field for field, this is the same layout as Absolute_Out.
        /// </summary>
        public struct Relative_Out
        {
            public Axis AxisRef;
            public byte byDone;
            public byte byBusy;
            public byte byActive;
            public byte byCommandAborted;
            public byte byError;
            public ushort usErrorID;
        }


        /// <summary>
        /// Two 32-bit fields, 8 bytes, embedded as AxisRef at offset 0. ReadParameter_Out2,
        /// ReadDigitalInput_Out and ReadDigitalOutput_Out are the only records here without it.
        /// </summary>
        public struct Axis
        {
            public uint uiAxisNo;
            public uint uiMotionBlockIndex;
        }

        /// <summary>
        /// Field widths come from the declared types. usBufferedMode and usDirection are one byte
        /// each here and sit right after fJerk, whereas LinearAbsolute_In declares its buffered
        /// mode as a ushort.
        /// </summary>
        public struct Absolute_In
        {
            public Axis AxisRef;
            public byte ucExecute;
            public float fPosition;
            public float fVelocity;
            public float fAcceleration;
            public float fDeceleration;
            public float fJerk;
            public byte usBufferedMode;
            public byte usDirection;
        }

        /// <summary>
        /// ucExecute is at 8 and a pad byte follows, so the ushort ucReserved lands at 10 and
        /// fDeceleration at 12.
        /// </summary>
        public struct GroupStop_In
        {
            public Axis AxisRef;
            public byte ucExecute;
            public ushort ucReserved;
            public float fDeceleration;
            public float fJerk;
            public ushort usAxesGroup;
        }

        public struct ReadAxisError_In
        {
            public Axis AxisRef;
            public byte byEnable;
        }

        public struct ReadAxisError_Out
        {
            public Axis AxisRef;
            public byte byValid;
            public byte byBusy;
            public byte byError;
            public ushort usErrorID;
            public ushort usAxisErrorID;
            public ushort usAuxErrorID;
        }

        public struct ReadDigitalInput_In
        {
            public Axis AxisRef;
            public byte byEnable;
        }

        /// <summary>
        /// With no AxisRef, byValid starts at offset 0. After the flags and usErrorID, two pad
        /// bytes put uiValue at 8, giving 12 bytes in all.
        /// </summary>
        public struct ReadDigitalInput_Out
        {
            public byte byValid;
            public byte byBusy;
            public byte byError;
            public ushort usErrorID;
            public uint uiValue;
        }

        public struct ReadDigitalOutput_In
        {
            public Axis AxisRef;
            public byte byEnable;
        }

        public struct ReadDigitalOutput_Out
        {
            public byte byValid;
            public byte byBusy;
            public byte byError;
            public ushort usErrorID;
            public uint uiValue;
        }

        /// <summary>
        /// The value to write travels as one uint in uiData, unlike the 100-byte array that
        /// ReadParameter_Out2 returns.
        /// </summary>
        public struct WrtieParameter_In
        {
            public Axis AxisRef;
            public ushort usSlaveAddr;
            public ushort usIndex;
            public ushort usSubIndex;
            public uint uiBufLen;
            public uint uiData;
        }

        public struct Home_In
        {
            public Axis AxisRef;
            public byte byExecute;
            public float sngPosition;
            public ushort usBufferedMode;
        }

        public struct Stop_In
        {
            public Axis AxisRef;
            public byte ucExecute;
            public float fDeceleration;
            public float fJerk;
        }

        public struct Reset_In
        {
            public Axis AxisRef;
            public byte byExecute;
        }

        public struct Relative_In
        {
            public Axis AxisRef;
            public byte ucExecute;
            public float fDistance;
            public float fVelocity;
            public float fAcceleration;
            public float fDeceleration;
            public float fJerk;
            public byte usBufferedMode;
        }

        /// <summary>
        /// usDirection and usBufferedMode are uint here, four bytes each. Other records use byte or
        /// ushort widths for the same names.
        /// </summary>
        public struct Velocity_In
        {
            public Axis AxisRef;
            /// <summary>
            /// byExecute and byContinuousUpdate occupy 8 and 9, and two pad bytes align sngVelocity
            /// to offset 12.
            /// </summary>
            public byte byExecute;
            public byte byContinuousUpdate;
            public float sngVelocity;
            public float sngAcceleration;
            public float sngDeceleration;
            public float sngJerk;
            public uint usDirection;
            public uint usBufferedMode;
        }


        #endregion
        //########################################################################################
        //########################################################################################

        #region User Parameter


        #endregion

        void Timer1_Tick(object sender, EventArgs e)
        {
            // Axes are polled in order 0 to 3, each call with its own second constant. The format
            // 0.## shows at most two decimals and drops trailing zeros, so 12.345 becomes 12.35
            // and 3.0 becomes 3.
            Pos_M00.Text = string.Format("{0:0.##}", GetPosition(0, 120));
            Pos_M01.Text = string.Format("{0:0.##}", GetPosition(1, 121));
            Pos_M02.Text = string.Format("{0:0.##}", GetPosition(2, 122));
            Pos_M03.Text = string.Format("{0:0.##}", GetPosition(3, 123));

            Vel_M00.Text = string.Format("{0:0.##}", GetVelocity(0, 130));
            Vel_M01.Text = string.Format("{0:0.##}", GetVelocity(1, 131));
            Vel_M02.Text = string.Format("{0:0.##}", GetVelocity(2, 132));
            Vel_M03.Text = string.Format("{0:0.##}", GetVelocity(3, 133));

            Torque_M00.Text = string.Format("{0:0.##}", GetTorque(0, 140));
            Torque_M01.Text = string.Format("{0:0.##}", GetTorque(1, 141));
            Torque_M02.Text = string.Format("{0:0.##}", GetTorque(2, 142));
            Torque_M03.Text = string.Format("{0:0.##}", GetTorque(3, 143));

            // The same 0.## format applied to an integer just prints the number, so 5 stays 5.
            DI_M00.Text = string.Format("{0:0.##}", GetDigitalInput(0, 150));
            DI_M01.Text = string.Format("{0:0.##}", GetDigitalInput(1, 151));
            DI_M02.Text = string.Format("{0:0.##}", GetDigitalInput(2, 152));
            DI_M03.Text = string.Format("{0:0.##}", GetDigitalInput(3, 153));

            DO_M00.Text = string.Format("{0:0.##}", GetDigitalOutput(0, 155));
            DO_M01.Text = string.Format("{0:0.##}", GetDigitalOutput(1, 156));
            DO_M02.Text = string.Format("{0:0.##}", GetDigitalOutput(2, 157));
            DO_M03.Text = string.Format("{0:0.##}", GetDigitalOutput(3, 158));

            ErrorID_M00.Text = string.Format("{0:0.##}", GetErrorID(0, 160));
            ErrorID_M01.Text = string.Format("{0:0.##}", GetErrorID(1, 161));
            ErrorID_M02.Text = string.Format("{0:0.##}", GetErrorID(2, 162));
            ErrorID_M03.Text = string.Format("{0:0.##}", GetErrorID(3, 163));

            // The output record is read into the form field A_Out by ref before its six fields are
            // shown. The relative-move block below does the same with R_Out.
            MXP_GetMoveAbsoluteOutParam(3, ref A_Out);
            ABS_Done.Text = string.Format("{0:0.##}", A_Out.byDone);
            ABS_Busy.Text = string.Format("{0:0.##}", A_Out.byBusy);
            ABS_Active.Text = string.Format("{0:0.##}", A_Out.byActive);
            ABS_Aborted.Text = string.Format("{0:0.##}", A_Out.byCommandAborted);
            ABS_Error.Text = string.Format("{0:0.##}", A_Out.byError);
            ABS_ErrorID.Text = string.Format("{0:0.##}", A_Out.usErrorID);

            MXP_GetMoveRelativeOutParam(4, ref R_Out);
            REL_Done.Text = string.Format("{0:0.##}", R_Out.byDone);
            REL_Busy.Text = string.Format("{0:0.##}", R_Out.byBusy);
            REL_Active.Text = string.Format("{0:0.##}", R_Out.byActive);
            REL_Aborted.Text = string.Format("{0:0.##}", R_Out.byCommandAborted);
            REL_Error.Text = string.Format("{0:0.##}", R_Out.byError);
            REL_ErrorID.Text = string.Format("{0:0.##}", R_Out.usErrorID);

            // A fresh record is built each tick, with ucData sized to the 100 bytes its MarshalAs
            // attribute declares, and passed by ref so the call can fill it.
            ReadParameter_Out2 RP_Out = new ReadParameter_Out2();
            RP_Out.ucData = new byte[100];
            MXP_ET_GetReadParameterOutParam(70, ref RP_Out);

            // Rebuilds a 32-bit value from the first four bytes, least significant first. Bytes 10
            // 27 00 00 in hex give 0x2710, which is 10000. If byte 3 is 0x80 or more, the shift
            // sets the sign bit and the result is negative.
            int iParam = 0;
            iParam |= RP_Out.ucData[0];	 // LSB
            iParam |= RP_Out.ucData[1] << 8;
            iParam |= RP_Out.ucData[2] << 16;
            iParam |= RP_Out.ucData[3] << 24; //MSB
            Param_Data_Receive.Text = string.Format("{0:0.##}", iParam);


            // Alarm labels are reset to 0 every tick and refilled below only for an axis whose
            // status is 1. An alarm code therefore stays visible only while that axis reports
            // ERROR STOP.
            AlarmCode_M00.Text = string.Format("0");
            AlarmCode_M01.Text = string.Format("0");
            AlarmCode_M02.Text = string.Format("0");
            AlarmCode_M03.Text = string.Format("0");

            int iStatus = 0;
            // Codes 1 to 8 map to state names. Any other value, including 0, matches no branch and
            // leaves the label with the text from the last tick that did match.
            iStatus = GetReadStatus(0, 170);
            if (iStatus == 1)
            {
                Readstatus_M00.Text = "ERROR STOP";
                // Only the error-stop case calls GetServoErrorID. Its second argument steps by two
                // per axis (300, 302, 304, 306), where the other calls step by one.
                AlarmCode_M00.Text = string.Format("{0:0.##}", GetServoErrorID(0, 300));
            }
            else if (iStatus == 2)
            {
                Readstatus_M00.Text = "Disabled";
            }
            else if (iStatus == 3)
            {
                Readstatus_M00.Text = "Stopping";
            }
            else if (iStatus == 4)
            {
                Readstatus_M00.Text = "Homing";
            }
            else if (iStatus == 5)
            {
                Readstatus_M00.Text = "Standstill";
            }
            else if (iStatus == 6)
            {
                Readstatus_M00.Text = "DiscreteMotion";
            }
            else if (iStatus == 7)
            {
                Readstatus_M00.Text = "ContinuousMotion";
            }
            else if (iStatus == 8)
            {
                Readstatus_M00.Text = "SynchronizedMotion";
            }

            // The same 1 to 8 mapping repeats for axes 1, 2 and 3, so a change to the names or
            // codes must be made in all four blocks.
            iStatus = GetReadStatus(1, 171);
            if (iStatus == 1)
            {
                Readstatus_M01.Text = "ERROR STOP";
                AlarmCode_M01.Text = string.Format("{0:0.##}", GetServoErrorID(1, 302));
            }
            else if (iStatus == 2)
            {
                Readstatus_M01.Text = "Disabled";
            }
            else if (iStatus == 3)
            {
                Readstatus_M01.Text = "Stopping";
            }
            else if (iStatus == 4)
            {
                Readstatus_M01.Text = "Homing";
            }
            else if (iStatus == 5)
            {
                Readstatus_M01.Text = "Standstill";
            }
            else if (iStatus == 6)
            {
                Readstatus_M01.Text = "DiscreteMotion";
            }
            else if (iStatus == 7)
            {
                Readstatus_M01.Text = "ContinuousMotion";
            }
            else if (iStatus == 8)
            {
                Readstatus_M01.Text = "SynchronizedMotion";
            }

            iStatus = GetReadStatus(2, 172);
            if (iStatus == 1)
            {
                Readstatus_M02.Text = "ERROR STOP";
                AlarmCode_M02.Text = string.Format("{0:0.##}", GetServoErrorID(2, 304));
            }
            else if (iStatus == 2)
            {
                Readstatus_M02.Text = "Disabled";
            }
            else if (iStatus == 3)
            {
                Readstatus_M02.Text = "Stopping";
            }
            else if (iStatus == 4)
            {
                Readstatus_M02.Text = "Homing";
            }
            else if (iStatus == 5)
            {
                Readstatus_M02.Text = "Standstill";
            }
            else if (iStatus == 6)
            {
                Readstatus_M02.Text = "DiscreteMotion";
            }
            else if (iStatus == 7)
            {
                Readstatus_M02.Text = "ContinuousMotion";
            }
            else if (iStatus == 8)
            {
                Readstatus_M02.Text = "SynchronizedMotion";
            }

            iStatus = GetReadStatus(3, 173);
            if (iStatus == 1)
            {
                Readstatus_M03.Text = "ERROR STOP";
                AlarmCode_M03.Text = string.Format("{0:0.##}", GetServoErrorID(3, 306));
            }
            else if (iStatus == 2)
            {
                Readstatus_M03.Text = "Disabled";
            }
            else if (iStatus == 3)
            {
                Readstatus_M03.Text = "Stopping";
            }
            else if (iStatus == 4)
            {
                Readstatus_M03.Text = "Homing";
            }
            else if (iStatus == 5)
            {
                Readstatus_M03.Text = "Standstill";
            }
            else if (iStatus == 6)
            {
                Readstatus_M03.Text = "DiscreteMotion";
            }
            else if (iStatus == 7)
            {
                Readstatus_M03.Text = "ContinuousMotion";
            }
            else if (iStatus == 8)
            {
                Readstatus_M03.Text = "SynchronizedMotion";
            }

            // The return value of GetReadAxisInfo is not used, and the checks read the form field
            // RAI_Out right after the call. When byValid is not 1, the four labels for that axis
            // keep their previous text.
            GetReadAxisInfo(0, 190);
            if (RAI_Out.byValid == 1)
            {

                // Only the exact value 1 shows Power On; 0 or any other value shows Power Off.
                if (RAI_Out.byPowerOn == 1)
                {
                    Servo_Status_M00.Text = string.Format("Power On");
                }
                else
                {
                    Servo_Status_M00.Text = string.Format("Power Off");
                }

                // The NOT, HOME and POT labels show 1 or 0 from the negative limit, home and
                // positive limit switch bytes respectively.
                if (RAI_Out.byLimitSwitchNeg == 1)
                {
                    NOT_M00.Text = string.Format("1");
                }
                else
                {
                    NOT_M00.Text = string.Format("0");
                }

                if (RAI_Out.byHomeAbsSwitch == 1)
                {
                    HOME_M00.Text = string.Format("1");
                }
                else
                {
                    HOME_M00.Text = string.Format("0");
                }

                if (RAI_Out.byLimitSwitchPos == 1)
                {
                    POT_M00.Text = string.Format("1");
                }
                else
                {
                    POT_M00.Text = string.Format("0");
                }
            }

            // Each axis reuses the single RAI_Out field, so within a block the call must come
            // before the checks that read it.
            GetReadAxisInfo(1, 191);
            if (RAI_Out.byValid == 1)
            {

                if (RAI_Out.byPowerOn == 1)
                {
                    Servo_Status_M01.Text = string.Format("Power On");
                }
                else
                {
                    Servo_Status_M01.Text = string.Format("Power Off");
                }

                if (RAI_Out.byLimitSwitchNeg == 1)
                {
                    NOT_M01.Text = string.Format("1");
                }
                else
                {
                    NOT_M01.Text = string.Format("0");
                }

                if (RAI_Out.byHomeAbsSwitch == 1)
                {
                    HOME_M01.Text = string.Format("1");
                }
                else
                {
                    HOME_M01.Text = string.Format("0");
                }

                if (RAI_Out.byLimitSwitchPos == 1)
                {
                    POT_M01.Text = string.Format("1");
                }
                else
                {
                    POT_M01.Text = string.Format("0");
                }
            }

            GetReadAxisInfo(2, 192);
            if (RAI_Out.byValid == 1)
            {

                if (RAI_Out.byPowerOn == 1)
                {
                    Servo_Status_M02.Text = string.Format("Power On");
                }
                else
                {
                    Servo_Status_M02.Text = string.Format("Power Off");
                }

                if (RAI_Out.byLimitSwitchNeg == 1)
                {
                    NOT_M02.Text = string.Format("1");
                }
                else
                {
                    NOT_M02.Text = string.Format("0");
                }

                if (RAI_Out.byHomeAbsSwitch == 1)
                {
                    HOME_M02.Text = string.Format("1");
                }
                else
                {
                    HOME_M02.Text = string.Format("0");
                }

                if (RAI_Out.byLimitSwitchPos == 1)
                {
                    POT_M02.Text = string.Format("1");
                }
                else
                {
                    POT_M02.Text = string.Format("0");
                }
            }

            GetReadAxisInfo(3, 193);
            if (RAI_Out.byValid == 1)
            {

                if (RAI_Out.byPowerOn == 1)
                {
                    Servo_Status_M03.Text = string.Format("Power On");
                }
                else
                {
                    Servo_Status_M03.Text = string.Format("Power Off");
                }

                if (RAI_Out.byLimitSwitchNeg == 1)
                {
                    NOT_M03.Text = string.Format("1");
                }
                else
                {
                    NOT_M03.Text = string.Format("0");
                }

                if (RAI_Out.byHomeAbsSwitch == 1)
                {
                    HOME_M03.Text = string.Format("1");
                }
                else
                {
                    HOME_M03.Text = string.Format("0");
                }

                if (RAI_Out.byLimitSwitchPos == 1)
                {
                    POT_M03.Text = string.Format("1");
                }
                else
                {
                    POT_M03.Text = string.Format("0");
                }
            }

            //######################################################################################
            //######################################################################################
            bool bMove_1 = Linear_Check1.Checked;
            // The three check boxes choose which linear moves go out, always in the order 1, 2, 3,
            // with first arguments 204, 205 and 206. The seven branches cover every combination
            // except all unchecked, which sends nothing.
            bool bMove_2 = Linear_Check2.Checked;
            bool bMove_3 = Linear_Check3.Checked;

            // With Repeat checked, the chosen moves are sent again on every tick while bIsExeCmd
            // stays true. With it unchecked, they are sent once and bIsExeCmd is cleared.
            bool bRepeat = Repeat_Check.Checked;

            // Convert.ToSingle parses each text box with the current culture, so empty or
            // non-numeric text throws FormatException. Later calls in that branch then do not run,
            // and in the one-shot case bIsExeCmd stays true because it is cleared only after the
            // calls.
            if ((bMove_1 == false) && (bMove_2 == false) && (bMove_3 == true))
            {
                // When bIsExeCmd is false neither inner branch runs, so nothing is sent until the
                // flag is set again.
                if ((bRepeat == true) && bIsExeCmd == true)
                {
                    // Arguments are velocity first, then X, Y, Z and U, each parsed from the
                    // matching LIN_*3 text box.
                    MC_LinearAbsolute(206, Convert.ToSingle(LIN_VEL3.Text),
                        Convert.ToSingle(LIN_X3.Text), Convert.ToSingle(LIN_Y3.Text),
                        Convert.ToSingle(LIN_Z3.Text), Convert.ToSingle(LIN_U3.Text));
                }
                else if ((bRepeat == false) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(206, Convert.ToSingle(LIN_VEL3.Text),
                        Convert.ToSingle(LIN_X3.Text), Convert.ToSingle(LIN_Y3.Text),
                        Convert.ToSingle(LIN_Z3.Text), Convert.ToSingle(LIN_U3.Text));
                    // Cleared after the call so the following ticks do not send the same move
                    // again.
                    bIsExeCmd = false;
                }
            }
            else if ((bMove_1 == false) && (bMove_2 == true) && (bMove_3 == false))
            {
                if ((bRepeat == true) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(205, Convert.ToSingle(LIN_VEL2.Text), Convert.ToSingle(LIN_X2.Text),
                        Convert.ToSingle(LIN_Y2.Text), Convert.ToSingle(LIN_Z2.Text), Convert.ToSingle(LIN_U2.Text));
                }
                else if ((bRepeat == false) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(205, Convert.ToSingle(LIN_VEL2.Text), Convert.ToSingle(LIN_X2.Text),
                        Convert.ToSingle(LIN_Y2.Text), Convert.ToSingle(LIN_Z2.Text), Convert.ToSingle(LIN_U2.Text));
                    bIsExeCmd = false;
                }
            }
            else if ((bMove_1 == false) && (bMove_2 == true) && (bMove_3 == true))
            {
                // Both moves go out in the same tick, move 2 before move 3.
                if ((bRepeat == true) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(205, Convert.ToSingle(LIN_VEL2.Text), Convert.ToSingle(LIN_X2.Text),
                        Convert.ToSingle(LIN_Y2.Text), Convert.ToSingle(LIN_Z2.Text), Convert.ToSingle(LIN_U2.Text));

                    MC_LinearAbsolute(206, Convert.ToSingle(LIN_VEL3.Text), Convert.ToSingle(LIN_X3.Text),
                        Convert.ToSingle(LIN_Y3.Text), Convert.ToSingle(LIN_Z3.Text), Convert.ToSingle(LIN_U3.Text));
                }
                else if ((bRepeat == false) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(205, Convert.ToSingle(LIN_VEL2.Text), Convert.ToSingle(LIN_X2.Text),
                        Convert.ToSingle(LIN_Y2.Text), Convert.ToSingle(LIN_Z2.Text), Convert.ToSingle(LIN_U2.Text));

                    MC_LinearAbsolute(206, Convert.ToSingle(LIN_VEL3.Text), Convert.ToSingle(LIN_X3.Text),
                        Convert.ToSingle(LIN_Y3.Text), Convert.ToSingle(LIN_Z3.Text), Convert.ToSingle(LIN_U3.Text));
                    bIsExeCmd = false;
                }
            }
            else if ((bMove_1 == true) && (bMove_2 == false) && (bMove_3 == false))
            {
                if ((bRepeat == true) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(204, Convert.ToSingle(LIN_VEL1.Text), Convert.ToSingle(LIN_X1.Text),
                        Convert.ToSingle(LIN_Y1.Text), Convert.ToSingle(LIN_Z1.Text), Convert.ToSingle(LIN_U1.Text));
                }
                else if ((bRepeat == false) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(204, Convert.ToSingle(LIN_VEL1.Text), Convert.ToSingle(LIN_X1.Text),
                        Convert.ToSingle(LIN_Y1.Text), Convert.ToSingle(LIN_Z1.Text), Convert.ToSingle(LIN_U1.Text));
                    bIsExeCmd = false;
                }
            }
            else if ((bMove_1 == true) && (bMove_2 == false) && (bMove_3 == true))
            {
                if ((bRepeat == true) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(204, Convert.ToSingle(LIN_VEL1.Text), Convert.ToSingle(LIN_X1.Text),
                        Convert.ToSingle(LIN_Y1.Text), Convert.ToSingle(LIN_Z1.Text), Convert.ToSingle(LIN_U1.Text));

                    MC_LinearAbsolute(206, Convert.ToSingle(LIN_VEL3.Text), Convert.ToSingle(LIN_X3.Text),
                        Convert.ToSingle(LIN_Y3.Text), Convert.ToSingle(LIN_Z3.Text), Convert.ToSingle(LIN_U3.Text));
                }
                else if ((bRepeat == false) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(204, Convert.ToSingle(LIN_VEL1.Text), Convert.ToSingle(LIN_X1.Text),
                        Convert.ToSingle(LIN_Y1.Text), Convert.ToSingle(LIN_Z1.Text), Convert.ToSingle(LIN_U1.Text));

                    MC_LinearAbsolute(206, Convert.ToSingle(LIN_VEL3.Text), Convert.ToSingle(LIN_X3.Text),
                        Convert.ToSingle(LIN_Y3.Text), Convert.ToSingle(LIN_Z3.Text), Convert.ToSingle(LIN_U3.Text));
                    bIsExeCmd = false;
                }
            }
            else if ((bMove_1 == true) && (bMove_2 == true) && (bMove_3 == false))
            {
                if ((bRepeat == true) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(204, Convert.ToSingle(LIN_VEL1.Text), Convert.ToSingle(LIN_X1.Text),
                        Convert.ToSingle(LIN_Y1.Text), Convert.ToSingle(LIN_Z1.Text), Convert.ToSingle(LIN_U1.Text));

                    MC_LinearAbsolute(205, Convert.ToSingle(LIN_VEL2.Text), Convert.ToSingle(LIN_X2.Text),
                        Convert.ToSingle(LIN_Y2.Text), Convert.ToSingle(LIN_Z2.Text), Convert.ToSingle(LIN_U2.Text));
                }
                else if ((bRepeat == false) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(204, Convert.ToSingle(LIN_VEL1.Text), Convert.ToSingle(LIN_X1.Text),
                        Convert.ToSingle(LIN_Y1.Text), Convert.ToSingle(LIN_Z1.Text), Convert.ToSingle(LIN_U1.Text));

                    MC_LinearAbsolute(205, Convert.ToSingle(LIN_VEL2.Text), Convert.ToSingle(LIN_X2.Text),
                        Convert.ToSingle(LIN_Y2.Text), Convert.ToSingle(LIN_Z2.Text), Convert.ToSingle(LIN_U2.Text));
                    bIsExeCmd = false;
                }
            }
            else if ((bMove_1 == true) && (bMove_2 == true) && (bMove_3 == true))
            {
                if ((bRepeat == true) && bIsExeCmd == true)
                {
                    // All three moves go out in one tick in the order 1, 2, 3. In the one-shot
                    // branch below, the flag is cleared only after the third call succeeds.
                    MC_LinearAbsolute(204, Convert.ToSingle(LIN_VEL1.Text), Convert.ToSingle(LIN_X1.Text),
                        Convert.ToSingle(LIN_Y1.Text), Convert.ToSingle(LIN_Z1.Text), Convert.ToSingle(LIN_U1.Text));

                    MC_LinearAbsolute(205, Convert.ToSingle(LIN_VEL2.Text), Convert.ToSingle(LIN_X2.Text),
                        Convert.ToSingle(LIN_Y2.Text), Convert.ToSingle(LIN_Z2.Text), Convert.ToSingle(LIN_U2.Text));

                    MC_LinearAbsolute(206, Convert.ToSingle(LIN_VEL3.Text), Convert.ToSingle(LIN_X3.Text),
                        Convert.ToSingle(LIN_Y3.Text), Convert.ToSingle(LIN_Z3.Text), Convert.ToSingle(LIN_U3.Text));
                }
                else if ((bRepeat == false) && bIsExeCmd == true)
                {
                    MC_LinearAbsolute(204, Convert.ToSingle(LIN_VEL1.Text), Convert.ToSingle(LIN_X1.Text),
                        Convert.ToSingle(LIN_Y1.Text), Convert.ToSingle(LIN_Z1.Text), Convert.ToSingle(LIN_U1.Text));

                    MC_LinearAbsolute(205, Convert.ToSingle(LIN_VEL2.Text), Convert.ToSingle(LIN_X2.Text),
                        Convert.ToSingle(LIN_Y2.Text), Convert.ToSingle(LIN_Z2.Text), Convert.ToSingle(LIN_U2.Text));

                    MC_LinearAbsolute(206, Convert.ToSingle(LIN_VEL3.Text), Convert.ToSingle(LIN_X3.Text),
                        Convert.ToSingle(LIN_Y3.Text), Convert.ToSingle(LIN_Z3.Text), Convert.ToSingle(LIN_U3.Text));
                    bIsExeCmd = false;
                }
            }
        }

        //######################################################################################
        //######################################################################################
        #endregion
    }
}
