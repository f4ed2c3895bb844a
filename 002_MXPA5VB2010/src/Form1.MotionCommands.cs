/*
 * Drives up to four motion axes from WinForms buttons by filling command structs and passing them
 * by reference to the MXP_ functions. Each motion command is sent twice, first with its execute
 * byte at 1 and then at 0, and each command type has its own fixed motion block index. The Get
 * helpers enable a read command and then fetch its output into a shared form field
 * (ReadActPotion_Out, Readsta_Out, RAE_Out and others), so each call overwrites the last value of
 * that field. Linear stop and linear run share the bIsExeCmd flag.
 */
namespace MXP_A5_VB2010;

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

public partial class Form1 : Form
{
    /// <summary>
    /// Homes one axis to position 0 on the given motion block with buffered mode 0.
    /// </summary>
    private void MC_Home(uint nAxisNo, uint nMotionIndex)
    {
        Home_In In = default;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        // byExecute is set to 1 and then dropped to 0, like the move and stop commands, so a
        // second press raises the execute input again.
        In.byExecute = 1;
        In.sngPosition = 0f;
        In.usBufferedMode = 0;
        MXP_HomeCmd(ref In);
        In.byExecute = 0;
        MXP_HomeCmd(ref In);
    }

    private void Btn_Home_Click(object sender, EventArgs e)
    {
        // Homes axes 0 to 3 in order, giving each axis its own block from 200 to 203 so the four
        // home commands do not share one block.
        MC_Home(0u, 200u);
        MC_Home(1u, 201u);
        MC_Home(2u, 202u);
        MC_Home(3u, 203u);
    }

    /// <summary>
    /// Stops a whole axes group with deceleration 50 and no jerk. Unlike the single-axis stops, it
    /// waits 50 ms between the rising and falling execute calls.
    /// </summary>
    private void MC_GroupStop(uint nAxisNo, uint nMotionIndex, ushort usAxesGroup)
    {
        GroupStop_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.ucExecute = 1;
        In.ucReserved = 0;
        In.fDeceleration = 50f;
        In.fJerk = 0f;
        In.usAxesGroup = usAxesGroup;
        Ret = MXP_GroupStopCmd(ref In);
        Sleep(50);
        In.ucExecute = 0;
        Ret = MXP_GroupStopCmd(ref In);
    }

    private void Btn_LinearStop_Click(object sender, EventArgs e)
    {
        // Stops groups 0, 1 and 2 one after another, each stop taking at least 50 ms, all through
        // axis 0 and block 100. The flag is cleared only after every group call has returned.
        MC_GroupStop(0u, 100u, 0);
        MC_GroupStop(0u, 100u, 1);
        MC_GroupStop(0u, 100u, 2);
        bIsExeCmd = false;
    }

    private void Form1_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Absolute move on block 3 with acceleration and deceleration 20 and direction 1.
    /// Convert.ToByte accepts axis text only from 0 to 255 and throws on anything else before any
    /// command is sent; velocity and position are parsed with the current culture.
    /// </summary>
    private void Btn_Absolute_Click(object sender, EventArgs e)
    {
        Absolute_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = Convert.ToByte(Abs_Axis.Text);
        In.AxisRef.uiMotionBlockIndex = 3u;
        In.ucExecute = 1;
        In.fVelocity = Convert.ToSingle(Abs_Velocity.Text);
        In.fPosition = Convert.ToSingle(Abs_Positon.Text);
        In.fAcceleration = 20f;
        In.fDeceleration = 20f;
        In.fJerk = 0f;
        In.usDirection = 1;
        In.usBufferedMode = 0;
        Ret = MXP_MoveAbsoluteCmd(ref In);
        In.ucExecute = 0;
        Ret = MXP_MoveAbsoluteCmd(ref In);
    }

    /// <summary>
    /// Relative move on block 4: the Rel_Position box is sent as a distance from the current
    /// position, not as a target.
    /// </summary>
    private void Btn_Relative_Click(object sender, EventArgs e)
    {
        Relative_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = Convert.ToByte(Rel_Axis.Text);
        In.AxisRef.uiMotionBlockIndex = 4u;
        In.ucExecute = 1;
        In.fVelocity = Convert.ToSingle(Rel_Velocity.Text);
        In.fDistance = Convert.ToSingle(Rel_Position.Text);
        In.fAcceleration = 20f;
        In.fDeceleration = 20f;
        In.fJerk = 0f;
        In.usBufferedMode = 0;
        Ret = MXP_MoveRelativeCmd(ref In);
        In.ucExecute = 0;
        Ret = MXP_MoveRelativeCmd(ref In);
    }

    /// <summary>
    /// Jogs an axis at the Jog_Velocity speed, using the Jog_ADec value for both acceleration and
    /// deceleration. The command is sent only when MXP_GetKernelStatus() returns 7 or more;
    /// otherwise the click does nothing and shows nothing.
    /// </summary>
    private void MC_MoveVelocity(uint nAxisNo, uint nMotionIndex, byte nDir)
    {
        Velocity_In In = default;
        if (MXP_GetKernelStatus() >= 7)
        {
            In.AxisRef.uiAxisNo = nAxisNo;
            In.AxisRef.uiMotionBlockIndex = nMotionIndex;
            In.byContinuousUpdate = 0;
            In.sngVelocity = Convert.ToSingle(Jog_Velocity.Text);
            In.sngAcceleration = Convert.ToSingle(Jog_ADec.Text);
            In.sngDeceleration = Convert.ToSingle(Jog_ADec.Text);
            In.sngJerk = 50f;
            In.usDirection = nDir;
            In.usBufferedMode = 0u;
            In.byExecute = 1;
            int Ret = MXP_MoveVelocityCmd(ref In);
            In.byExecute = 0;
            Ret = MXP_MoveVelocityCmd(ref In);
        }
    }

    /// <summary>
    /// Stops axis 0 on block 50 with deceleration 200. The other three stop handlers are the same,
    /// with axis N on block 50 + N.
    /// </summary>
    private void MC_STOP_M00_Click(object sender, EventArgs e)
    {
        Stop_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = 0u;
        In.AxisRef.uiMotionBlockIndex = 50u;
        In.ucExecute = 1;
        In.fDeceleration = 200f;
        In.fJerk = 0f;
        Ret = MXP_StopCmd(ref In);
        In.ucExecute = 0;
        Ret = MXP_StopCmd(ref In);
    }

    private void MC_STOP_M01_Click(object sender, EventArgs e)
    {
        Stop_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = 1u;
        In.AxisRef.uiMotionBlockIndex = 51u;
        In.ucExecute = 1;
        In.fDeceleration = 200f;
        In.fJerk = 0f;
        Ret = MXP_StopCmd(ref In);
        In.ucExecute = 0;
        Ret = MXP_StopCmd(ref In);
    }

    private void MC_STOP_M02_Click(object sender, EventArgs e)
    {
        Stop_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = 2u;
        In.AxisRef.uiMotionBlockIndex = 52u;
        In.ucExecute = 1;
        In.fDeceleration = 200f;
        In.fJerk = 0f;
        Ret = MXP_StopCmd(ref In);
        In.ucExecute = 0;
        Ret = MXP_StopCmd(ref In);
    }

    private void MC_STOP_M03_Click(object sender, EventArgs e)
    {
        Stop_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = 3u;
        In.AxisRef.uiMotionBlockIndex = 53u;
        In.ucExecute = 1;
        In.fDeceleration = 200f;
        In.fJerk = 0f;
        Ret = MXP_StopCmd(ref In);
        In.ucExecute = 0;
        Ret = MXP_StopCmd(ref In);
    }

    /// <summary>
    /// Jog buttons pass direction 2 for minus and 1 for plus. All eight buttons use block 30,
    /// whatever the axis.
    /// </summary>
    private void Btn_Velocity_Minus_M00_Click(object sender, EventArgs e)
    {
        MC_MoveVelocity(0u, 30u, 2);
    }

    private void Btn_Velocity_Minus_M01_Click(object sender, EventArgs e)
    {
        MC_MoveVelocity(1u, 30u, 2);
    }

    private void Btn_Velocity_Minus_M02_Click(object sender, EventArgs e)
    {
        MC_MoveVelocity(2u, 30u, 2);
    }

    private void Btn_Velocity_Minus_M03_Click(object sender, EventArgs e)
    {
        MC_MoveVelocity(3u, 30u, 2);
    }

    private void Btn_Velocity_Plus_M00_Click(object sender, EventArgs e)
    {
        MC_MoveVelocity(0u, 30u, 1);
    }

    private void Btn_Velocity_Plus_M01_Click(object sender, EventArgs e)
    {
        MC_MoveVelocity(1u, 30u, 1);
    }

    private void Btn_Velocity_Plus_M02_Click(object sender, EventArgs e)
    {
        MC_MoveVelocity(2u, 30u, 1);
    }

    private void Btn_Velocity_Plus_M03_Click(object sender, EventArgs e)
    {
        MC_MoveVelocity(3u, 30u, 1);
    }

    /// <summary>
    /// Only raises the shared flag that Btn_LinearStop_Click clears; no motion command is sent
    /// here.
    /// </summary>
    private void LinearAbsoluteRun_Click(object sender, EventArgs e)
    {
        bIsExeCmd = true;
    }

    /// <summary>
    /// Sends an EtherCAT object read on block 70, always through axis 0. Only the request is sent
    /// here; its returned data is not fetched.
    /// </summary>
    private void ReadParameter(uint nMotionIndex, ushort usSlaveAddr, ushort usIndex, ushort usSubIndex, uint uiBufLen)
    {
        ReadParameter_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = 0u;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.usSlaveAddr = usSlaveAddr;
        In.usIndex = usIndex;
        In.usSubIndex = usSubIndex;
        In.uiBufLen = uiBufLen;
        Ret = MXP_ET_ReadParameterCmd(ref In);
    }

    /// <summary>
    /// Writes uiData (uiBufLen bytes) to the object index and subindex of the slave, on block 75
    /// through axis 0.
    /// </summary>
    private void WriteParameter(uint nMotionIndex, ushort usSlaveAddr, ushort usIndex, ushort usSubIndex, uint uiBufLen, uint uiData)
    {
        WrtieParameter_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = 0u;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.usSlaveAddr = usSlaveAddr;
        In.usIndex = usIndex;
        In.usSubIndex = usSubIndex;
        In.uiBufLen = uiBufLen;
        In.uiData = uiData;
        Ret = MXP_ET_WriteParameterCmd(ref In);
    }

    private void Btn_Param_Read_Click(object sender, EventArgs e)
    {
        // The index box is parsed as hexadecimal and the subindex and byte count as decimal. For
        // example, typing "6060" gives index 24672.
        ReadParameter(70u, Convert.ToUInt16(Param_Slave_No.Text), Convert.ToUInt16(Param_Index.Text, 16), Convert.ToUInt16(Param_Sub_Index.Text), Convert.ToUInt32(Param_Num_Of_Bytes.Text));
    }

    private void Btn_Param_Write_Click(object sender, EventArgs e)
    {
        WriteParameter(75u, Convert.ToUInt16(Param_Slave_No.Text), Convert.ToUInt16(Param_Index.Text, 16), Convert.ToUInt16(Param_Sub_Index.Text), Convert.ToUInt32(Param_Num_Of_Bytes.Text), Convert.ToUInt32(Param_Data_To_Write.Text));
    }

    private void Btn_Param_PSave_Click(object sender, EventArgs e)
    {
        // Writes fixed data to index 4112 (typed as "1010" in the hex index box), subindex 1, 4
        // bytes, to the slave in Param_Slave_No, on the same block 75 that Btn_Param_Write_Click
        // uses.
        WriteParameter(75u, Convert.ToUInt16(Param_Slave_No.Text), 4112, 1, 4u, 1702257011u);
    }

    /// <summary>
    /// Moves axes group 0 in a straight line to the absolute X, Y, Z and U target at fVelocity,
    /// with acceleration 100, deceleration 100, jerk 50 and buffered mode 5.
    /// </summary>
    private void MC_LinearAbsolute(uint nMotionIndex, float fVelocity, float fPositionX, float fPositionY, float fPositionZ, float fPositionU)
    {
        LinearAbsolute_In In = default;
        int Ret = 0;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.ucExecute = 1;
        In.AxisRef.uiAxisNo = 0u;
        In.fPositionX = fPositionX;
        In.fPositionY = fPositionY;
        In.fPositionZ = fPositionZ;
        In.fPositionU = fPositionU;
        In.fVelocity = fVelocity;
        In.fAcceleration = 100f;
        In.fDeceleration = 100f;
        In.fJerk = 50f;
        In.usBufferedMode = 5;
        In.usAxesGroup = 0;
        Ret = MXP_MoveLinearAbsoluteCmd(ref In);
        In.ucExecute = 0;
        Ret = MXP_MoveLinearAbsoluteCmd(ref In);
    }

    /// <summary>
    /// The output is fetched by motion block index, not by axis, so the block must be the one that
    /// was just enabled. The value comes from the shared ReadActPotion_Out field.
    /// </summary>
    private float GetPosition(uint nAxisNo, uint nMotionIndex)
    {
        ReadActualPosition_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.byEnable = 1;
        Ret = MXP_ReadActualPositionCmd(ref In);
        Ret = MXP_GetReadActualPositionOutParam(nMotionIndex, ref ReadActPotion_Out);
        return ReadActPotion_Out.sngPosition;
    }

    /// <summary>
    /// Works like GetPosition, but leaves the result in ReadActVel_Out.
    /// </summary>
    private float GetVelocity(uint nAxisNo, uint nMotionIndex)
    {
        ReadActualVelocity_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.byEnable = 1;
        Ret = MXP_ReadActualVelocityCmd(ref In);
        Ret = MXP_GetReadActualVelocityOutParam(nMotionIndex, ref ReadActVel_Out);
        return ReadActVel_Out.sngVelocity;
    }

    /// <summary>
    /// Works like GetPosition, but leaves the result in ReadActTor_Out.
    /// </summary>
    private float GetTorque(uint nAxisNo, uint nMotionIndex)
    {
        ReadActualTorque_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.byEnable = 1;
        Ret = MXP_ReadActualTorqueCmd(ref In);
        Ret = MXP_GetReadActualTorqueOutParam(nMotionIndex, ref ReadActTor_Out);
        return ReadActTor_Out.sngTorque;
    }

    /// <summary>
    /// Fills the shared RAI_Out field with the axis info; callers read that field instead of the
    /// return value.
    /// </summary>
    private int GetReadAxisInfo(uint nAxisNo, uint nMotionIndex)
    {
        ReadAxisInfo_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.byEnable = 1;
        Ret = MXP_ReadAxisInfoCmd(ref In);
        Ret = MXP_GetReadAxisInfoOutParam(nMotionIndex, ref RAI_Out);
        return 0;
    }

    /// <summary>
    /// Returns the raw uiValue word of the axis digital inputs from ReadDInput_Out.
    /// </summary>
    private uint GetDigitalInput(uint nAxisNo, uint nMotionIndex)
    {
        ReadDigitalInput_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.byEnable = 1;
        Ret = MXP_ReadDigitalInputCmd(ref In);
        Ret = MXP_GetReadDigitalInputOutParam(nMotionIndex, ref ReadDInput_Out);
        return ReadDInput_Out.uiValue;
    }

    /// <summary>
    /// Returns the raw uiValue word of the digital outputs from ReadDOutput_Out.
    /// </summary>
    private uint GetDigitalOutput(uint nAxisNo, uint nMotionIndex)
    {
        ReadDigitalOutput_In In = default;
        int Ret = 0;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.byEnable = 1;
        Ret = MXP_ReadDigitalOutputCmd(ref In);
        Ret = MXP_GetReadDigitalOutputOutParam(nMotionIndex, ref ReadDOutput_Out);
        return ReadDOutput_Out.uiValue;
    }

    /// <summary>
    /// Turns the status flags into a single code from 1 to 8, checked in the order below, so the
    /// first flag equal to 1 wins. For example, if byStopping and byStandstill are both 1, the
    /// result is 3. If no flag is 1, the result is 0.
    /// </summary>
    private byte GetReadStatus(uint nAxisNo, uint nMotionIndex)
    {
        int Ret = 0;
        ReadStatus_In In = default;
        byte nStatus = 0;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.byEnable = 1;
        Ret = MXP_ReadStatusCmd(ref In);
        Ret = MXP_GetReadStatusOutParam(nMotionIndex, ref Readsta_Out);
        if (Readsta_Out.byErrorStop == 1)
        {
            nStatus = 1;
        }
        else if (Readsta_Out.byDisabled == 1)
        {
            nStatus = 2;
        }
        else if (Readsta_Out.byStopping == 1)
        {
            nStatus = 3;
        }
        else if (Readsta_Out.byHoming == 1)
        {
            nStatus = 4;
        }
        else if (Readsta_Out.byStandstill == 1)
        {
            nStatus = 5;
        }
        else if (Readsta_Out.byDiscreteMotion == 1)
        {
            nStatus = 6;
        }
        else if (Readsta_Out.byContinuousMotion == 1)
        {
            nStatus = 7;
        }
        else if (Readsta_Out.bySynchronizedMotion == 1)
        {
            nStatus = 8;
        }
        return nStatus;
    }

    /// <summary>
    /// Returns the axis error ID from RAE_Out.
    /// </summary>
    private ushort GetErrorID(uint nAxisNo, uint nMotionIndex)
    {
        int Ret = 0;
        ReadAxisError_In In = default;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.byEnable = 1;
        Ret = MXP_ReadAxisErrorCmd(ref In);
        Ret = MXP_GetReadAxisErrorOutParam(nMotionIndex, ref RAE_Out);
        return RAE_Out.usAxisErrorID;
    }

    /// <summary>
    /// Sends the same read as GetErrorID but returns usAuxErrorID, so calling both gives two fields
    /// taken from two separate reads.
    /// </summary>
    private ushort GetServoErrorID(uint nAxisNo, uint nMotionIndex)
    {
        int Ret = 0;
        ReadAxisError_In In = default;
        In.AxisRef.uiAxisNo = nAxisNo;
        In.AxisRef.uiMotionBlockIndex = nMotionIndex;
        In.byEnable = 1;
        Ret = MXP_ReadAxisErrorCmd(ref In);
        Ret = MXP_GetReadAxisErrorOutParam(nMotionIndex, ref RAE_Out);
        return RAE_Out.usAuxErrorID;
    }
}
