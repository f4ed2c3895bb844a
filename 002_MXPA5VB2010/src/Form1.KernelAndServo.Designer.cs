using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MXP_A5_VB2010
{
	public partial class Form1 : System.Windows.Forms.Form
	{

		private System.Windows.Forms.Button Btn_Velocity_Minus_M03 {
			get { return _Btn_Velocity_Minus_M03; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = Btn_Velocity_Minus_M03_Click;
				if (_Btn_Velocity_Minus_M03 != null) {
					_Btn_Velocity_Minus_M03.Click -= val;
				}
				_Btn_Velocity_Minus_M03 = value;
				if (_Btn_Velocity_Minus_M03 != null) {
					_Btn_Velocity_Minus_M03.Click += val;
				}
			}
		}

		private System.Windows.Forms.Button MC_STOP_M02 {
			get { return _MC_STOP_M02; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = MC_STOP_M02_Click;
				if (_MC_STOP_M02 != null) {
					_MC_STOP_M02.Click -= val;
				}
				_MC_STOP_M02 = value;
				if (_MC_STOP_M02 != null) {
					_MC_STOP_M02.Click += val;
				}
			}
		}

		private System.Windows.Forms.Button Btn_Velocity_Plus_M02 {
			get { return _Btn_Velocity_Plus_M02; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = Btn_Velocity_Plus_M02_Click;
				if (_Btn_Velocity_Plus_M02 != null) {
					_Btn_Velocity_Plus_M02.Click -= val;
				}
				_Btn_Velocity_Plus_M02 = value;
				if (_Btn_Velocity_Plus_M02 != null) {
					_Btn_Velocity_Plus_M02.Click += val;
				}
			}
		}

		private System.Windows.Forms.Button Btn_Velocity_Minus_M02 {
			get { return _Btn_Velocity_Minus_M02; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = Btn_Velocity_Minus_M02_Click;
				if (_Btn_Velocity_Minus_M02 != null) {
					_Btn_Velocity_Minus_M02.Click -= val;
				}
				_Btn_Velocity_Minus_M02 = value;
				if (_Btn_Velocity_Minus_M02 != null) {
					_Btn_Velocity_Minus_M02.Click += val;
				}
			}
		}

		private System.Windows.Forms.Button MC_STOP_M01 {
			get { return _MC_STOP_M01; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = MC_STOP_M01_Click;
				if (_MC_STOP_M01 != null) {
					_MC_STOP_M01.Click -= val;
				}
				_MC_STOP_M01 = value;
				if (_MC_STOP_M01 != null) {
					_MC_STOP_M01.Click += val;
				}
			}
		}

		private System.Windows.Forms.Button Btn_Velocity_Plus_M01 {
			get { return _Btn_Velocity_Plus_M01; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = Btn_Velocity_Plus_M01_Click;
				if (_Btn_Velocity_Plus_M01 != null) {
					_Btn_Velocity_Plus_M01.Click -= val;
				}
				_Btn_Velocity_Plus_M01 = value;
				if (_Btn_Velocity_Plus_M01 != null) {
					_Btn_Velocity_Plus_M01.Click += val;
				}
			}
		}

		private System.Windows.Forms.Button Btn_Velocity_Minus_M01 {
			get { return _Btn_Velocity_Minus_M01; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = Btn_Velocity_Minus_M01_Click;
				if (_Btn_Velocity_Minus_M01 != null) {
					_Btn_Velocity_Minus_M01.Click -= val;
				}
				_Btn_Velocity_Minus_M01 = value;
				if (_Btn_Velocity_Minus_M01 != null) {
					_Btn_Velocity_Minus_M01.Click += val;
				}
			}
		}

		private System.Windows.Forms.Button MC_STOP_M00 {
			get { return _MC_STOP_M00; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = MC_STOP_M00_Click;
				if (_MC_STOP_M00 != null) {
					_MC_STOP_M00.Click -= val;
				}
				_MC_STOP_M00 = value;
				if (_MC_STOP_M00 != null) {
					_MC_STOP_M00.Click += val;
				}
			}
		}

		private System.Windows.Forms.TextBox Jog_ADec {
			get { return _Jog_ADec; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Jog_ADec = value; }
		}

		private System.Windows.Forms.TextBox Jog_Velocity {
			get { return _Jog_Velocity; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Jog_Velocity = value; }
		}

		private System.Windows.Forms.Button Btn_Velocity_Plus_M00 {
			get { return _Btn_Velocity_Plus_M00; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = Btn_Velocity_Plus_M00_Click;
				if (_Btn_Velocity_Plus_M00 != null) {
					_Btn_Velocity_Plus_M00.Click -= val;
				}
				_Btn_Velocity_Plus_M00 = value;
				if (_Btn_Velocity_Plus_M00 != null) {
					_Btn_Velocity_Plus_M00.Click += val;
				}
			}
		}

		private System.Windows.Forms.Button Btn_Velocity_Minus_M00 {
			get { return _Btn_Velocity_Minus_M00; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = Btn_Velocity_Minus_M00_Click;
				if (_Btn_Velocity_Minus_M00 != null) {
					_Btn_Velocity_Minus_M00.Click -= val;
				}
				_Btn_Velocity_Minus_M00 = value;
				if (_Btn_Velocity_Minus_M00 != null) {
					_Btn_Velocity_Minus_M00.Click += val;
				}
			}
		}

		private System.Windows.Forms.GroupBox groupBox6 {
			get { return _groupBox6; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _groupBox6 = value; }
		}

		private System.Windows.Forms.CheckBox Linear_Check3 {
			get { return _Linear_Check3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Linear_Check3 = value; }
		}

		private System.Windows.Forms.CheckBox Linear_Check2 {
			get { return _Linear_Check2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Linear_Check2 = value; }
		}

		private System.Windows.Forms.CheckBox Linear_Check1 {
			get { return _Linear_Check1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Linear_Check1 = value; }
		}

		private System.Windows.Forms.CheckBox Repeat_Check {
			get { return _Repeat_Check; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Repeat_Check = value; }
		}

		private System.Windows.Forms.Button LinearAbsoluteRun {
			get { return _LinearAbsoluteRun; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = LinearAbsoluteRun_Click;
				if (_LinearAbsoluteRun != null) {
					_LinearAbsoluteRun.Click -= val;
				}
				_LinearAbsoluteRun = value;
				if (_LinearAbsoluteRun != null) {
					_LinearAbsoluteRun.Click += val;
				}
			}
		}

		private System.Windows.Forms.Label label54 {
			get { return _label54; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label54 = value; }
		}

		private System.Windows.Forms.TextBox LIN_U1 {
			get { return _LIN_U1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_U1 = value; }
		}

		private System.Windows.Forms.TextBox LIN_U3 {
			get { return _LIN_U3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_U3 = value; }
		}

		private System.Windows.Forms.TextBox LIN_U2 {
			get { return _LIN_U2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_U2 = value; }
		}

		private System.Windows.Forms.Label label53 {
			get { return _label53; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label53 = value; }
		}

		private System.Windows.Forms.Label label52 {
			get { return _label52; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label52 = value; }
		}

		private System.Windows.Forms.Label label51 {
			get { return _label51; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label51 = value; }
		}

		private System.Windows.Forms.Label label50 {
			get { return _label50; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label50 = value; }
		}

		private System.Windows.Forms.TextBox LIN_Z1 {
			get { return _LIN_Z1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_Z1 = value; }
		}

		private System.Windows.Forms.TextBox LIN_Y1 {
			get { return _LIN_Y1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_Y1 = value; }
		}

		private System.Windows.Forms.TextBox LIN_X1 {
			get { return _LIN_X1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_X1 = value; }
		}

		private System.Windows.Forms.TextBox LIN_VEL1 {
			get { return _LIN_VEL1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_VEL1 = value; }
		}

		private System.Windows.Forms.TextBox LIN_Z3 {
			get { return _LIN_Z3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_Z3 = value; }
		}

		private System.Windows.Forms.TextBox LIN_Y3 {
			get { return _LIN_Y3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_Y3 = value; }
		}

		private System.Windows.Forms.TextBox LIN_X3 {
			get { return _LIN_X3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_X3 = value; }
		}

		private System.Windows.Forms.TextBox LIN_VEL3 {
			get { return _LIN_VEL3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_VEL3 = value; }
		}

		private System.Windows.Forms.TextBox LIN_Z2 {
			get { return _LIN_Z2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_Z2 = value; }
		}

		private System.Windows.Forms.TextBox LIN_Y2 {
			get { return _LIN_Y2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_Y2 = value; }
		}

		private System.Windows.Forms.TextBox LIN_X2 {
			get { return _LIN_X2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_X2 = value; }
		}

		private System.Windows.Forms.TextBox LIN_VEL2 {
			get { return _LIN_VEL2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _LIN_VEL2 = value; }
		}

		private System.Windows.Forms.GroupBox groupBox7 {
			get { return _groupBox7; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _groupBox7 = value; }
		}

		private System.Windows.Forms.TextBox POT_M03 {
			get { return _POT_M03; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _POT_M03 = value; }
		}

		private System.Windows.Forms.TextBox HOME_M03 {
			get { return _HOME_M03; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _HOME_M03 = value; }
		}

		private System.Windows.Forms.TextBox NOT_M03 {
			get { return _NOT_M03; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _NOT_M03 = value; }
		}

		private System.Windows.Forms.TextBox Readstatus_M03 {
			get { return _Readstatus_M03; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Readstatus_M03 = value; }
		}

		private System.Windows.Forms.Label label29 {
			get { return _label29; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label29 = value; }
		}

		private System.Windows.Forms.TextBox POT_M02 {
			get { return _POT_M02; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _POT_M02 = value; }
		}

		private System.Windows.Forms.TextBox HOME_M02 {
			get { return _HOME_M02; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _HOME_M02 = value; }
		}

		private System.Windows.Forms.TextBox NOT_M02 {
			get { return _NOT_M02; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _NOT_M02 = value; }
		}

		private System.Windows.Forms.TextBox Readstatus_M02 {
			get { return _Readstatus_M02; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Readstatus_M02 = value; }
		}

		private System.Windows.Forms.Label label30 {
			get { return _label30; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label30 = value; }
		}

		private System.Windows.Forms.TextBox POT_M01 {
			get { return _POT_M01; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _POT_M01 = value; }
		}

		private System.Windows.Forms.TextBox HOME_M01 {
			get { return _HOME_M01; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _HOME_M01 = value; }
		}

		private System.Windows.Forms.TextBox NOT_M01 {
			get { return _NOT_M01; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _NOT_M01 = value; }
		}

		private System.Windows.Forms.TextBox Readstatus_M01 {
			get { return _Readstatus_M01; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Readstatus_M01 = value; }
		}

		private System.Windows.Forms.Label label31 {
			get { return _label31; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label31 = value; }
		}

		private System.Windows.Forms.Label label32 {
			get { return _label32; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label32 = value; }
		}

		private System.Windows.Forms.Label label33 {
			get { return _label33; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label33 = value; }
		}

		private System.Windows.Forms.Label label34 {
			get { return _label34; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label34 = value; }
		}

		private System.Windows.Forms.Label label35 {
			get { return _label35; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label35 = value; }
		}

		private System.Windows.Forms.TextBox POT_M00 {
			get { return _POT_M00; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _POT_M00 = value; }
		}

		private System.Windows.Forms.TextBox HOME_M00 {
			get { return _HOME_M00; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _HOME_M00 = value; }
		}

		private System.Windows.Forms.TextBox NOT_M00 {
			get { return _NOT_M00; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _NOT_M00 = value; }
		}

		private System.Windows.Forms.TextBox Readstatus_M00 {
			get { return _Readstatus_M00; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Readstatus_M00 = value; }
		}

		private System.Windows.Forms.Label label36 {
			get { return _label36; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label36 = value; }
		}

		private System.Windows.Forms.GroupBox groupBox3 {
			get { return _groupBox3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _groupBox3 = value; }
		}

		private System.Windows.Forms.Button Btn_Param_PSave {
			get { return _Btn_Param_PSave; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = Btn_Param_PSave_Click;
				if (_Btn_Param_PSave != null) {
					_Btn_Param_PSave.Click -= val;
				}
				_Btn_Param_PSave = value;
				if (_Btn_Param_PSave != null) {
					_Btn_Param_PSave.Click += val;
				}
			}
		}

		private System.Windows.Forms.Button Btn_Param_Write {
			get { return _Btn_Param_Write; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = Btn_Param_Write_Click;
				if (_Btn_Param_Write != null) {
					_Btn_Param_Write.Click -= val;
				}
				_Btn_Param_Write = value;
				if (_Btn_Param_Write != null) {
					_Btn_Param_Write.Click += val;
				}
			}
		}

		private System.Windows.Forms.Button Btn_Param_Read {
			get { return _Btn_Param_Read; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler val = Btn_Param_Read_Click;
				if (_Btn_Param_Read != null) {
					_Btn_Param_Read.Click -= val;
				}
				_Btn_Param_Read = value;
				if (_Btn_Param_Read != null) {
					_Btn_Param_Read.Click += val;
				}
			}
		}

		private System.Windows.Forms.Label Data_To_Write {
			get { return _Data_To_Write; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Data_To_Write = value; }
		}

		private System.Windows.Forms.Label Data_Receive {
			get { return _Data_Receive; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Data_Receive = value; }
		}

		private System.Windows.Forms.TextBox Param_Data_To_Write {
			get { return _Param_Data_To_Write; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Param_Data_To_Write = value; }
		}

		private System.Windows.Forms.TextBox Param_Data_Receive {
			get { return _Param_Data_Receive; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Param_Data_Receive = value; }
		}

		private System.Windows.Forms.Label label17 {
			get { return _label17; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label17 = value; }
		}

		private System.Windows.Forms.Label label16 {
			get { return _label16; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _label16 = value; }
		}

		private System.Windows.Forms.Label Label43 {
			get { return _Label43; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label43 = value; }
		}

		private System.Windows.Forms.Label Label44 {
			get { return _Label44; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label44 = value; }
		}

		private System.Windows.Forms.TextBox Param_Num_Of_Bytes {
			get { return _Param_Num_Of_Bytes; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Param_Num_Of_Bytes = value; }
		}

		private System.Windows.Forms.TextBox Param_Sub_Index {
			get { return _Param_Sub_Index; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Param_Sub_Index = value; }
		}

		private System.Windows.Forms.TextBox Param_Index {
			get { return _Param_Index; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Param_Index = value; }
		}

		private System.Windows.Forms.TextBox Param_Slave_No {
			get { return _Param_Slave_No; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Param_Slave_No = value; }
		}

		internal virtual GroupBox GroupBox5 {
			get { return _GroupBox5; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox5 = value; }
		}

		internal virtual PictureBox PictureBox1 {
			get { return _PictureBox1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _PictureBox1 = value; }
		}

		private void Btn_InitKernel_Click(System.Object sender, System.EventArgs e)
		{
			int nStatus;
			long pData = 0;

			nStatus = MXP_InitKernel(ref pData);
			if (MXP_GetKernelStatus() >= 7) {
				MessageBox.Show("Kernel Load Success", "Initkernel", MessageBoxButtons.OK, MessageBoxIcon.Information);
				nStatus = MXP_RUN();
				Timer1.Start();
				Abs_Velocity.Text = "333333";
				Abs_Positon.Text = "500000";
				Abs_Axis.Text = "0";
				Rel_Velocity.Text = "333333";
				Rel_Position.Text = "-500000";
				Rel_Axis.Text = "0";
				Jog_Velocity.Text = "333333";
				Jog_ADec.Text = "100";
			} else {
				MessageBox.Show("Kernel Load Error", "Initkernel", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void Btn_Close_Click(System.Object sender, System.EventArgs e)
		{
			int nStatus = 0;

			if (MXP_GetKernelStatus() >= 5) {
				MXP_STOP();
				Timer1.Stop();
				nStatus = MXP_Destroy();
				Servo_Status_M00.Text = "Power Off";
				Servo_Status_M01.Text = "Power Off";
				Servo_Status_M02.Text = "Power Off";
				Servo_Status_M03.Text = "Power Off";
				if (nStatus == 0) {
					MessageBox.Show("Kernel Close Success", "Initkernel", MessageBoxButtons.OK, MessageBoxIcon.Information);
				} else {
					MessageBox.Show("Kernel Close Error", "Initkernel", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
		}

		private void Form1_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if (MXP_GetKernelStatus() >= 5) {
				MXP_STOP();
				Timer1.Stop();
				MXP_Destroy();
			}
		}

		private void MC_Power(uint nAxisNo, uint nMotionIndex, bool bOn)
		{
			Power_In pData = default(Power_In);
			int nStatus = 0;

			pData.AxisRef.uiAxisNo = nAxisNo;
			pData.AxisRef.uiMotionBlockIndex = nMotionIndex;
			if (bOn) {
				pData.byEnable = true;
			} else {
				pData.byEnable = false;
			}
			pData.byPositive = 0;
			pData.byNegative = 0;
			nStatus = MXP_PowerCmd(ref pData);
		}

		private void Btn_ServoOn_Click(System.Object sender, System.EventArgs e)
		{
			MC_Power(0, 0, true);
			MC_Power(1, 0, true);
			MC_Power(2, 0, true);
			MC_Power(3, 0, true);
		}

		private void Btn_ServoOff_Click(System.Object sender, System.EventArgs e)
		{
			MC_Power(0, 1, false);
			MC_Power(1, 1, false);
			MC_Power(2, 1, false);
			MC_Power(3, 1, false);
		}

		private void Reset(uint nAxisNo, uint nMotionIndex)
		{
			//Reset Command
			Reset_In pData = default(Reset_In);
			int nStatus = 0;

			pData.AxisRef.uiAxisNo = nAxisNo;
			pData.AxisRef.uiMotionBlockIndex = nMotionIndex;
			//Execute : Rising edge
			pData.byExecute = Convert.ToByte(true);
			nStatus = MXP_ResetCmd(ref pData);
			Sleep(100);
			pData.byExecute = Convert.ToByte(false);
			nStatus = MXP_ResetCmd(ref pData);
		}

		private void Btn_Reset_Click(System.Object sender, System.EventArgs e)
		{
			Reset(0, 100);
			Reset(1, 101);
			Reset(2, 102);
			Reset(3, 103);
		}
	}
}
