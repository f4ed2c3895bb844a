namespace MXP_A5_VB2010
{
    public partial class Form1 : System.Windows.Forms.Form
    {

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Btn_InitKernel = new System.Windows.Forms.Button();
            this.Btn_ServoOn = new System.Windows.Forms.Button();
            this.Btn_ServoOff = new System.Windows.Forms.Button();
            this.Btn_Close = new System.Windows.Forms.Button();
            this.Btn_Reset = new System.Windows.Forms.Button();
            this.Btn_Home = new System.Windows.Forms.Button();
            this.Btn_LinearStop = new System.Windows.Forms.Button();
            this.Timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ErrorID_M03 = new System.Windows.Forms.TextBox();
            this.AlarmCode_M03 = new System.Windows.Forms.TextBox();
            this.DO_M03 = new System.Windows.Forms.TextBox();
            this.DI_M03 = new System.Windows.Forms.TextBox();
            this.Torque_M03 = new System.Windows.Forms.TextBox();
            this.Pos_M03 = new System.Windows.Forms.TextBox();
            this.Vel_M03 = new System.Windows.Forms.TextBox();
            this.Servo_Status_M03 = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.ErrorID_M02 = new System.Windows.Forms.TextBox();
            this.AlarmCode_M02 = new System.Windows.Forms.TextBox();
            this.DO_M02 = new System.Windows.Forms.TextBox();
            this.DI_M02 = new System.Windows.Forms.TextBox();
            this.Torque_M02 = new System.Windows.Forms.TextBox();
            this.Pos_M02 = new System.Windows.Forms.TextBox();
            this.Vel_M02 = new System.Windows.Forms.TextBox();
            this.Servo_Status_M02 = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.ErrorID_M01 = new System.Windows.Forms.TextBox();
            this.AlarmCode_M01 = new System.Windows.Forms.TextBox();
            this.DO_M01 = new System.Windows.Forms.TextBox();
            this.DI_M01 = new System.Windows.Forms.TextBox();
            this.Torque_M01 = new System.Windows.Forms.TextBox();
            this.Pos_M01 = new System.Windows.Forms.TextBox();
            this.Vel_M01 = new System.Windows.Forms.TextBox();
            this.Servo_Status_M01 = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.ErrorID_M00 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.AlarmCode_M00 = new System.Windows.Forms.TextBox();
            this.DO_M00 = new System.Windows.Forms.TextBox();
            this.DI_M00 = new System.Windows.Forms.TextBox();
            this.Torque_M00 = new System.Windows.Forms.TextBox();
            this.Pos_M00 = new System.Windows.Forms.TextBox();
            this.Vel_M00 = new System.Windows.Forms.TextBox();
            this.Servo_Status_M00 = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.REL_ErrorID = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.REL_Error = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.REL_Aborted = new System.Windows.Forms.TextBox();
            this.label45 = new System.Windows.Forms.Label();
            this.REL_Active = new System.Windows.Forms.TextBox();
            this.label46 = new System.Windows.Forms.Label();
            this.REL_Busy = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.REL_Done = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.ABS_ErrorID = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.ABS_Error = new System.Windows.Forms.TextBox();
            this.label41 = new System.Windows.Forms.Label();
            this.ABS_Aborted = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.ABS_Active = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.ABS_Busy = new System.Windows.Forms.TextBox();
            this.label38 = new System.Windows.Forms.Label();
            this.ABS_Done = new System.Windows.Forms.TextBox();
            this.label37 = new System.Windows.Forms.Label();
            this.Btn_Absolute = new System.Windows.Forms.Button();
            this.Btn_Relative = new System.Windows.Forms.Button();
            this.Rel_Axis = new System.Windows.Forms.TextBox();
            this.Rel_Velocity = new System.Windows.Forms.TextBox();
            this.Rel_Position = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.Abs_Axis = new System.Windows.Forms.TextBox();
            this.Abs_Velocity = new System.Windows.Forms.TextBox();
            this.Abs_Positon = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.Label14 = new System.Windows.Forms.Label();
            this.Label15 = new System.Windows.Forms.Label();
            this.MC_STOP_M03 = new System.Windows.Forms.Button();
            this.Btn_Velocity_Plus_M03 = new System.Windows.Forms.Button();
            this.Btn_Velocity_Minus_M03 = new System.Windows.Forms.Button();
            this.MC_STOP_M02 = new System.Windows.Forms.Button();
            this.Btn_Velocity_Plus_M02 = new System.Windows.Forms.Button();
            this.Btn_Velocity_Minus_M02 = new System.Windows.Forms.Button();
            this.MC_STOP_M01 = new System.Windows.Forms.Button();
            this.Btn_Velocity_Plus_M01 = new System.Windows.Forms.Button();
            this.Btn_Velocity_Minus_M01 = new System.Windows.Forms.Button();
            this.MC_STOP_M00 = new System.Windows.Forms.Button();
            this.Jog_ADec = new System.Windows.Forms.TextBox();
            this.Jog_Velocity = new System.Windows.Forms.TextBox();
            this.Btn_Velocity_Plus_M00 = new System.Windows.Forms.Button();
            this.Btn_Velocity_Minus_M00 = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.Linear_Check3 = new System.Windows.Forms.CheckBox();
            this.Linear_Check2 = new System.Windows.Forms.CheckBox();
            this.Linear_Check1 = new System.Windows.Forms.CheckBox();
            this.Repeat_Check = new System.Windows.Forms.CheckBox();
            this.LinearAbsoluteRun = new System.Windows.Forms.Button();
            this.label54 = new System.Windows.Forms.Label();
            this.LIN_U1 = new System.Windows.Forms.TextBox();
            this.LIN_U3 = new System.Windows.Forms.TextBox();
            this.LIN_U2 = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.LIN_Z1 = new System.Windows.Forms.TextBox();
            this.LIN_Y1 = new System.Windows.Forms.TextBox();
            this.LIN_X1 = new System.Windows.Forms.TextBox();
            this.LIN_VEL1 = new System.Windows.Forms.TextBox();
            this.LIN_Z3 = new System.Windows.Forms.TextBox();
            this.LIN_Y3 = new System.Windows.Forms.TextBox();
            this.LIN_X3 = new System.Windows.Forms.TextBox();
            this.LIN_VEL3 = new System.Windows.Forms.TextBox();
            this.LIN_Z2 = new System.Windows.Forms.TextBox();
            this.LIN_Y2 = new System.Windows.Forms.TextBox();
            this.LIN_X2 = new System.Windows.Forms.TextBox();
            this.LIN_VEL2 = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.POT_M03 = new System.Windows.Forms.TextBox();
            this.HOME_M03 = new System.Windows.Forms.TextBox();
            this.NOT_M03 = new System.Windows.Forms.TextBox();
            this.Readstatus_M03 = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.POT_M02 = new System.Windows.Forms.TextBox();
            this.HOME_M02 = new System.Windows.Forms.TextBox();
            this.NOT_M02 = new System.Windows.Forms.TextBox();
            this.Readstatus_M02 = new System.Windows.Forms.TextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.POT_M01 = new System.Windows.Forms.TextBox();
            this.HOME_M01 = new System.Windows.Forms.TextBox();
            this.NOT_M01 = new System.Windows.Forms.TextBox();
            this.Readstatus_M01 = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.POT_M00 = new System.Windows.Forms.TextBox();
            this.HOME_M00 = new System.Windows.Forms.TextBox();
            this.NOT_M00 = new System.Windows.Forms.TextBox();
            this.Readstatus_M00 = new System.Windows.Forms.TextBox();
            this.label36 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.Btn_Param_PSave = new System.Windows.Forms.Button();
            this.Btn_Param_Write = new System.Windows.Forms.Button();
            this.Btn_Param_Read = new System.Windows.Forms.Button();
            this.Data_To_Write = new System.Windows.Forms.Label();
            this.Data_Receive = new System.Windows.Forms.Label();
            this.Param_Data_To_Write = new System.Windows.Forms.TextBox();
            this.Param_Data_Receive = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.Label43 = new System.Windows.Forms.Label();
            this.Label44 = new System.Windows.Forms.Label();
            this.Param_Num_Of_Bytes = new System.Windows.Forms.TextBox();
            this.Param_Sub_Index = new System.Windows.Forms.TextBox();
            this.Param_Index = new System.Windows.Forms.TextBox();
            this.Param_Slave_No = new System.Windows.Forms.TextBox();
            this.GroupBox5 = new System.Windows.Forms.GroupBox();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.groupBox1.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.GroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Btn_InitKernel
            // 
            this.Btn_InitKernel.Location = new System.Drawing.Point(14, 18);
            this.Btn_InitKernel.Name = "Btn_InitKernel";
            this.Btn_InitKernel.Size = new System.Drawing.Size(85, 33);
            this.Btn_InitKernel.TabIndex = 0;
            this.Btn_InitKernel.Text = "Init";
            this.Btn_InitKernel.UseVisualStyleBackColor = true;
            // 
            // Btn_ServoOn
            // 
            this.Btn_ServoOn.Location = new System.Drawing.Point(14, 138);
            this.Btn_ServoOn.Name = "Btn_ServoOn";
            this.Btn_ServoOn.Size = new System.Drawing.Size(85, 33);
            this.Btn_ServoOn.TabIndex = 1;
            this.Btn_ServoOn.Text = "Servo On";
            this.Btn_ServoOn.UseVisualStyleBackColor = true;
            // 
            // Btn_ServoOff
            // 
            this.Btn_ServoOff.Location = new System.Drawing.Point(14, 173);
            this.Btn_ServoOff.Name = "Btn_ServoOff";
            this.Btn_ServoOff.Size = new System.Drawing.Size(85, 33);
            this.Btn_ServoOff.TabIndex = 2;
            this.Btn_ServoOff.Text = "Servo off";
            this.Btn_ServoOff.UseVisualStyleBackColor = true;
            // 
            // Btn_Close
            // 
            this.Btn_Close.Location = new System.Drawing.Point(14, 53);
            this.Btn_Close.Name = "Btn_Close";
            this.Btn_Close.Size = new System.Drawing.Size(85, 33);
            this.Btn_Close.TabIndex = 3;
            this.Btn_Close.Text = "Close";
            this.Btn_Close.UseVisualStyleBackColor = true;
            // 
            // Btn_Reset
            // 
            this.Btn_Reset.Location = new System.Drawing.Point(14, 208);
            this.Btn_Reset.Name = "Btn_Reset";
            this.Btn_Reset.Size = new System.Drawing.Size(85, 33);
            this.Btn_Reset.TabIndex = 4;
            this.Btn_Reset.Text = "Reset";
            this.Btn_Reset.UseVisualStyleBackColor = true;
            // 
            // Btn_Home
            // 
            this.Btn_Home.Location = new System.Drawing.Point(14, 88);
            this.Btn_Home.Name = "Btn_Home";
            this.Btn_Home.Size = new System.Drawing.Size(85, 33);
            this.Btn_Home.TabIndex = 5;
            this.Btn_Home.Text = "Home";
            this.Btn_Home.UseVisualStyleBackColor = true;
            // 
            // Btn_LinearStop
            // 
            this.Btn_LinearStop.Location = new System.Drawing.Point(14, 253);
            this.Btn_LinearStop.Name = "Btn_LinearStop";
            this.Btn_LinearStop.Size = new System.Drawing.Size(85, 33);
            this.Btn_LinearStop.TabIndex = 6;
            this.Btn_LinearStop.Text = "LinearStop";
            this.Btn_LinearStop.UseVisualStyleBackColor = true;
            // 
            // Timer1
            // 
            this.Timer1.Interval = 50;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ErrorID_M03);
            this.groupBox1.Controls.Add(this.AlarmCode_M03);
            this.groupBox1.Controls.Add(this.DO_M03);
            this.groupBox1.Controls.Add(this.DI_M03);
            this.groupBox1.Controls.Add(this.Torque_M03);
            this.groupBox1.Controls.Add(this.Pos_M03);
            this.groupBox1.Controls.Add(this.Vel_M03);
            this.groupBox1.Controls.Add(this.Servo_Status_M03);
            this.groupBox1.Controls.Add(this.label28);
            this.groupBox1.Controls.Add(this.ErrorID_M02);
            this.groupBox1.Controls.Add(this.AlarmCode_M02);
            this.groupBox1.Controls.Add(this.DO_M02);
            this.groupBox1.Controls.Add(this.DI_M02);
            this.groupBox1.Controls.Add(this.Torque_M02);
            this.groupBox1.Controls.Add(this.Pos_M02);
            this.groupBox1.Controls.Add(this.Vel_M02);
            this.groupBox1.Controls.Add(this.Servo_Status_M02);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.ErrorID_M01);
            this.groupBox1.Controls.Add(this.AlarmCode_M01);
            this.groupBox1.Controls.Add(this.DO_M01);
            this.groupBox1.Controls.Add(this.DI_M01);
            this.groupBox1.Controls.Add(this.Torque_M01);
            this.groupBox1.Controls.Add(this.Pos_M01);
            this.groupBox1.Controls.Add(this.Vel_M01);
            this.groupBox1.Controls.Add(this.Servo_Status_M01);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.label25);
            this.groupBox1.Controls.Add(this.label24);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.ErrorID_M00);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.AlarmCode_M00);
            this.groupBox1.Controls.Add(this.DO_M00);
            this.groupBox1.Controls.Add(this.DI_M00);
            this.groupBox1.Controls.Add(this.Torque_M00);
            this.groupBox1.Controls.Add(this.Pos_M00);
            this.groupBox1.Controls.Add(this.Vel_M00);
            this.groupBox1.Controls.Add(this.Servo_Status_M00);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Location = new System.Drawing.Point(8, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(743, 141);
            this.groupBox1.TabIndex = 202;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Status";
            // 
            // ErrorID_M03
            // 
            this.ErrorID_M03.Location = new System.Drawing.Point(658, 109);
            this.ErrorID_M03.Name = "ErrorID_M03";
            this.ErrorID_M03.ReadOnly = true;
            this.ErrorID_M03.Size = new System.Drawing.Size(78, 21);
            this.ErrorID_M03.TabIndex = 99;
            this.ErrorID_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // AlarmCode_M03
            // 
            this.AlarmCode_M03.Location = new System.Drawing.Point(574, 109);
            this.AlarmCode_M03.Name = "AlarmCode_M03";
            this.AlarmCode_M03.ReadOnly = true;
            this.AlarmCode_M03.Size = new System.Drawing.Size(78, 21);
            this.AlarmCode_M03.TabIndex = 98;
            this.AlarmCode_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DO_M03
            // 
            this.DO_M03.Location = new System.Drawing.Point(490, 109);
            this.DO_M03.Name = "DO_M03";
            this.DO_M03.ReadOnly = true;
            this.DO_M03.Size = new System.Drawing.Size(78, 21);
            this.DO_M03.TabIndex = 97;
            this.DO_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DI_M03
            // 
            this.DI_M03.Location = new System.Drawing.Point(406, 109);
            this.DI_M03.Name = "DI_M03";
            this.DI_M03.ReadOnly = true;
            this.DI_M03.Size = new System.Drawing.Size(78, 21);
            this.DI_M03.TabIndex = 96;
            this.DI_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Torque_M03
            // 
            this.Torque_M03.Location = new System.Drawing.Point(322, 109);
            this.Torque_M03.Name = "Torque_M03";
            this.Torque_M03.ReadOnly = true;
            this.Torque_M03.Size = new System.Drawing.Size(78, 21);
            this.Torque_M03.TabIndex = 95;
            this.Torque_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Pos_M03
            // 
            this.Pos_M03.Location = new System.Drawing.Point(238, 109);
            this.Pos_M03.Name = "Pos_M03";
            this.Pos_M03.ReadOnly = true;
            this.Pos_M03.Size = new System.Drawing.Size(78, 21);
            this.Pos_M03.TabIndex = 94;
            this.Pos_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Vel_M03
            // 
            this.Vel_M03.Location = new System.Drawing.Point(154, 109);
            this.Vel_M03.Name = "Vel_M03";
            this.Vel_M03.ReadOnly = true;
            this.Vel_M03.Size = new System.Drawing.Size(78, 21);
            this.Vel_M03.TabIndex = 93;
            this.Vel_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Servo_Status_M03
            // 
            this.Servo_Status_M03.Location = new System.Drawing.Point(51, 109);
            this.Servo_Status_M03.Name = "Servo_Status_M03";
            this.Servo_Status_M03.ReadOnly = true;
            this.Servo_Status_M03.Size = new System.Drawing.Size(97, 21);
            this.Servo_Status_M03.TabIndex = 92;
            this.Servo_Status_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(11, 112);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(34, 12);
            this.label28.TabIndex = 91;
            this.label28.Text = "M#03";
            // 
            // ErrorID_M02
            // 
            this.ErrorID_M02.Location = new System.Drawing.Point(658, 84);
            this.ErrorID_M02.Name = "ErrorID_M02";
            this.ErrorID_M02.ReadOnly = true;
            this.ErrorID_M02.Size = new System.Drawing.Size(78, 21);
            this.ErrorID_M02.TabIndex = 90;
            this.ErrorID_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // AlarmCode_M02
            // 
            this.AlarmCode_M02.Location = new System.Drawing.Point(574, 84);
            this.AlarmCode_M02.Name = "AlarmCode_M02";
            this.AlarmCode_M02.ReadOnly = true;
            this.AlarmCode_M02.Size = new System.Drawing.Size(78, 21);
            this.AlarmCode_M02.TabIndex = 89;
            this.AlarmCode_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DO_M02
            // 
            this.DO_M02.Location = new System.Drawing.Point(490, 84);
            this.DO_M02.Name = "DO_M02";
            this.DO_M02.ReadOnly = true;
            this.DO_M02.Size = new System.Drawing.Size(78, 21);
            this.DO_M02.TabIndex = 88;
            this.DO_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DI_M02
            // 
            this.DI_M02.Location = new System.Drawing.Point(406, 84);
            this.DI_M02.Name = "DI_M02";
            this.DI_M02.ReadOnly = true;
            this.DI_M02.Size = new System.Drawing.Size(78, 21);
            this.DI_M02.TabIndex = 87;
            this.DI_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Torque_M02
            // 
            this.Torque_M02.Location = new System.Drawing.Point(322, 84);
            this.Torque_M02.Name = "Torque_M02";
            this.Torque_M02.ReadOnly = true;
            this.Torque_M02.Size = new System.Drawing.Size(78, 21);
            this.Torque_M02.TabIndex = 86;
            this.Torque_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Pos_M02
            // 
            this.Pos_M02.Location = new System.Drawing.Point(238, 84);
            this.Pos_M02.Name = "Pos_M02";
            this.Pos_M02.ReadOnly = true;
            this.Pos_M02.Size = new System.Drawing.Size(78, 21);
            this.Pos_M02.TabIndex = 85;
            this.Pos_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Vel_M02
            // 
            this.Vel_M02.Location = new System.Drawing.Point(154, 84);
            this.Vel_M02.Name = "Vel_M02";
            this.Vel_M02.ReadOnly = true;
            this.Vel_M02.Size = new System.Drawing.Size(78, 21);
            this.Vel_M02.TabIndex = 84;
            this.Vel_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Servo_Status_M02
            // 
            this.Servo_Status_M02.Location = new System.Drawing.Point(51, 84);
            this.Servo_Status_M02.Name = "Servo_Status_M02";
            this.Servo_Status_M02.ReadOnly = true;
            this.Servo_Status_M02.Size = new System.Drawing.Size(97, 21);
            this.Servo_Status_M02.TabIndex = 83;
            this.Servo_Status_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(11, 87);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(34, 12);
            this.label27.TabIndex = 82;
            this.label27.Text = "M#02";
            // 
            // ErrorID_M01
            // 
            this.ErrorID_M01.Location = new System.Drawing.Point(658, 59);
            this.ErrorID_M01.Name = "ErrorID_M01";
            this.ErrorID_M01.ReadOnly = true;
            this.ErrorID_M01.Size = new System.Drawing.Size(78, 21);
            this.ErrorID_M01.TabIndex = 81;
            this.ErrorID_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // AlarmCode_M01
            // 
            this.AlarmCode_M01.Location = new System.Drawing.Point(574, 59);
            this.AlarmCode_M01.Name = "AlarmCode_M01";
            this.AlarmCode_M01.ReadOnly = true;
            this.AlarmCode_M01.Size = new System.Drawing.Size(78, 21);
            this.AlarmCode_M01.TabIndex = 80;
            this.AlarmCode_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DO_M01
            // 
            this.DO_M01.Location = new System.Drawing.Point(490, 59);
            this.DO_M01.Name = "DO_M01";
            this.DO_M01.ReadOnly = true;
            this.DO_M01.Size = new System.Drawing.Size(78, 21);
            this.DO_M01.TabIndex = 79;
            this.DO_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DI_M01
            // 
            this.DI_M01.Location = new System.Drawing.Point(406, 59);
            this.DI_M01.Name = "DI_M01";
            this.DI_M01.ReadOnly = true;
            this.DI_M01.Size = new System.Drawing.Size(78, 21);
            this.DI_M01.TabIndex = 78;
            this.DI_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Torque_M01
            // 
            this.Torque_M01.Location = new System.Drawing.Point(322, 59);
            this.Torque_M01.Name = "Torque_M01";
            this.Torque_M01.ReadOnly = true;
            this.Torque_M01.Size = new System.Drawing.Size(78, 21);
            this.Torque_M01.TabIndex = 77;
            this.Torque_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Pos_M01
            // 
            this.Pos_M01.Location = new System.Drawing.Point(238, 59);
            this.Pos_M01.Name = "Pos_M01";
            this.Pos_M01.ReadOnly = true;
            this.Pos_M01.Size = new System.Drawing.Size(78, 21);
            this.Pos_M01.TabIndex = 76;
            this.Pos_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Vel_M01
            // 
            this.Vel_M01.Location = new System.Drawing.Point(154, 59);
            this.Vel_M01.Name = "Vel_M01";
            this.Vel_M01.ReadOnly = true;
            this.Vel_M01.Size = new System.Drawing.Size(78, 21);
            this.Vel_M01.TabIndex = 75;
            this.Vel_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Servo_Status_M01
            // 
            this.Servo_Status_M01.Location = new System.Drawing.Point(51, 59);
            this.Servo_Status_M01.Name = "Servo_Status_M01";
            this.Servo_Status_M01.ReadOnly = true;
            this.Servo_Status_M01.Size = new System.Drawing.Size(97, 21);
            this.Servo_Status_M01.TabIndex = 74;
            this.Servo_Status_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(11, 62);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(34, 12);
            this.label26.TabIndex = 73;
            this.label26.Text = "M#01";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(674, 19);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(47, 12);
            this.label25.TabIndex = 72;
            this.label25.Text = "Error ID";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(577, 19);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(72, 12);
            this.label24.TabIndex = 71;
            this.label24.Text = "Alarm Code";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(518, 19);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(22, 12);
            this.label23.TabIndex = 70;
            this.label23.Text = "DO";
            // 
            // ErrorID_M00
            // 
            this.ErrorID_M00.Location = new System.Drawing.Point(658, 34);
            this.ErrorID_M00.Name = "ErrorID_M00";
            this.ErrorID_M00.ReadOnly = true;
            this.ErrorID_M00.Size = new System.Drawing.Size(78, 21);
            this.ErrorID_M00.TabIndex = 69;
            this.ErrorID_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(437, 19);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(16, 12);
            this.label22.TabIndex = 68;
            this.label22.Text = "DI";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(339, 19);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(45, 12);
            this.label21.TabIndex = 67;
            this.label21.Text = "Torque";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(252, 19);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(50, 12);
            this.label20.TabIndex = 66;
            this.label20.Text = "Position";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(168, 19);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(50, 12);
            this.label19.TabIndex = 65;
            this.label19.Text = "Velocity";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(60, 19);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(78, 12);
            this.label18.TabIndex = 64;
            this.label18.Text = "Servo_Status";
            // 
            // AlarmCode_M00
            // 
            this.AlarmCode_M00.Location = new System.Drawing.Point(574, 34);
            this.AlarmCode_M00.Name = "AlarmCode_M00";
            this.AlarmCode_M00.ReadOnly = true;
            this.AlarmCode_M00.Size = new System.Drawing.Size(78, 21);
            this.AlarmCode_M00.TabIndex = 63;
            this.AlarmCode_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DO_M00
            // 
            this.DO_M00.Location = new System.Drawing.Point(490, 34);
            this.DO_M00.Name = "DO_M00";
            this.DO_M00.ReadOnly = true;
            this.DO_M00.Size = new System.Drawing.Size(78, 21);
            this.DO_M00.TabIndex = 62;
            this.DO_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // DI_M00
            // 
            this.DI_M00.Location = new System.Drawing.Point(406, 34);
            this.DI_M00.Name = "DI_M00";
            this.DI_M00.ReadOnly = true;
            this.DI_M00.Size = new System.Drawing.Size(78, 21);
            this.DI_M00.TabIndex = 61;
            this.DI_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Torque_M00
            // 
            this.Torque_M00.Location = new System.Drawing.Point(322, 34);
            this.Torque_M00.Name = "Torque_M00";
            this.Torque_M00.ReadOnly = true;
            this.Torque_M00.Size = new System.Drawing.Size(78, 21);
            this.Torque_M00.TabIndex = 60;
            this.Torque_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Pos_M00
            // 
            this.Pos_M00.Location = new System.Drawing.Point(238, 34);
            this.Pos_M00.Name = "Pos_M00";
            this.Pos_M00.ReadOnly = true;
            this.Pos_M00.Size = new System.Drawing.Size(78, 21);
            this.Pos_M00.TabIndex = 19;
            this.Pos_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Vel_M00
            // 
            this.Vel_M00.Location = new System.Drawing.Point(154, 34);
            this.Vel_M00.Name = "Vel_M00";
            this.Vel_M00.ReadOnly = true;
            this.Vel_M00.Size = new System.Drawing.Size(78, 21);
            this.Vel_M00.TabIndex = 18;
            this.Vel_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Servo_Status_M00
            // 
            this.Servo_Status_M00.Location = new System.Drawing.Point(51, 34);
            this.Servo_Status_M00.Name = "Servo_Status_M00";
            this.Servo_Status_M00.ReadOnly = true;
            this.Servo_Status_M00.Size = new System.Drawing.Size(97, 21);
            this.Servo_Status_M00.TabIndex = 17;
            this.Servo_Status_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(34, 12);
            this.label7.TabIndex = 16;
            this.label7.Text = "M#00";
            // 
            // label49
            // 
            this.label49.AutoEllipsis = true;
            this.label49.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label49.Font = new System.Drawing.Font("Tahoma", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label49.Location = new System.Drawing.Point(12, 9);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(739, 42);
            this.label49.TabIndex = 201;
            this.label49.Text = "Visual Basic 2010 Demo [MXP-A5]";
            this.label49.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.REL_ErrorID);
            this.groupBox4.Controls.Add(this.Label1);
            this.groupBox4.Controls.Add(this.REL_Error);
            this.groupBox4.Controls.Add(this.Label2);
            this.groupBox4.Controls.Add(this.REL_Aborted);
            this.groupBox4.Controls.Add(this.label45);
            this.groupBox4.Controls.Add(this.REL_Active);
            this.groupBox4.Controls.Add(this.label46);
            this.groupBox4.Controls.Add(this.REL_Busy);
            this.groupBox4.Controls.Add(this.label47);
            this.groupBox4.Controls.Add(this.REL_Done);
            this.groupBox4.Controls.Add(this.label48);
            this.groupBox4.Controls.Add(this.ABS_ErrorID);
            this.groupBox4.Controls.Add(this.label42);
            this.groupBox4.Controls.Add(this.ABS_Error);
            this.groupBox4.Controls.Add(this.label41);
            this.groupBox4.Controls.Add(this.ABS_Aborted);
            this.groupBox4.Controls.Add(this.label40);
            this.groupBox4.Controls.Add(this.ABS_Active);
            this.groupBox4.Controls.Add(this.label39);
            this.groupBox4.Controls.Add(this.ABS_Busy);
            this.groupBox4.Controls.Add(this.label38);
            this.groupBox4.Controls.Add(this.ABS_Done);
            this.groupBox4.Controls.Add(this.label37);
            this.groupBox4.Controls.Add(this.Btn_Absolute);
            this.groupBox4.Controls.Add(this.Btn_Relative);
            this.groupBox4.Controls.Add(this.Rel_Axis);
            this.groupBox4.Controls.Add(this.Rel_Velocity);
            this.groupBox4.Controls.Add(this.Rel_Position);
            this.groupBox4.Controls.Add(this.label4);
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.label6);
            this.groupBox4.Controls.Add(this.Abs_Axis);
            this.groupBox4.Controls.Add(this.Abs_Velocity);
            this.groupBox4.Controls.Add(this.Abs_Positon);
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.Label8);
            this.groupBox4.Controls.Add(this.Label9);
            this.groupBox4.Location = new System.Drawing.Point(133, 199);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(319, 297);
            this.groupBox4.TabIndex = 204;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Abs_Rel Motion";
            // 
            // REL_ErrorID
            // 
            this.REL_ErrorID.Location = new System.Drawing.Point(276, 256);
            this.REL_ErrorID.Name = "REL_ErrorID";
            this.REL_ErrorID.ReadOnly = true;
            this.REL_ErrorID.Size = new System.Drawing.Size(26, 21);
            this.REL_ErrorID.TabIndex = 173;
            this.REL_ErrorID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(221, 260);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(43, 12);
            this.Label1.TabIndex = 172;
            this.Label1.Text = "ErrorID";
            // 
            // REL_Error
            // 
            this.REL_Error.Location = new System.Drawing.Point(276, 238);
            this.REL_Error.Name = "REL_Error";
            this.REL_Error.ReadOnly = true;
            this.REL_Error.Size = new System.Drawing.Size(26, 21);
            this.REL_Error.TabIndex = 171;
            this.REL_Error.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.Location = new System.Drawing.Point(221, 242);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(32, 12);
            this.Label2.TabIndex = 170;
            this.Label2.Text = "Error";
            // 
            // REL_Aborted
            // 
            this.REL_Aborted.Location = new System.Drawing.Point(276, 220);
            this.REL_Aborted.Name = "REL_Aborted";
            this.REL_Aborted.ReadOnly = true;
            this.REL_Aborted.Size = new System.Drawing.Size(26, 21);
            this.REL_Aborted.TabIndex = 169;
            this.REL_Aborted.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new System.Drawing.Point(221, 224);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(48, 12);
            this.label45.TabIndex = 168;
            this.label45.Text = "Aborted";
            // 
            // REL_Active
            // 
            this.REL_Active.Location = new System.Drawing.Point(276, 202);
            this.REL_Active.Name = "REL_Active";
            this.REL_Active.ReadOnly = true;
            this.REL_Active.Size = new System.Drawing.Size(26, 21);
            this.REL_Active.TabIndex = 167;
            this.REL_Active.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(221, 206);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(39, 12);
            this.label46.TabIndex = 166;
            this.label46.Text = "Active";
            // 
            // REL_Busy
            // 
            this.REL_Busy.Location = new System.Drawing.Point(276, 183);
            this.REL_Busy.Name = "REL_Busy";
            this.REL_Busy.ReadOnly = true;
            this.REL_Busy.Size = new System.Drawing.Size(26, 21);
            this.REL_Busy.TabIndex = 165;
            this.REL_Busy.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(221, 187);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(34, 12);
            this.label47.TabIndex = 164;
            this.label47.Text = "Busy";
            // 
            // REL_Done
            // 
            this.REL_Done.Location = new System.Drawing.Point(276, 164);
            this.REL_Done.Name = "REL_Done";
            this.REL_Done.ReadOnly = true;
            this.REL_Done.Size = new System.Drawing.Size(26, 21);
            this.REL_Done.TabIndex = 163;
            this.REL_Done.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(221, 168);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(34, 12);
            this.label48.TabIndex = 162;
            this.label48.Text = "Done";
            // 
            // ABS_ErrorID
            // 
            this.ABS_ErrorID.Location = new System.Drawing.Point(276, 119);
            this.ABS_ErrorID.Name = "ABS_ErrorID";
            this.ABS_ErrorID.ReadOnly = true;
            this.ABS_ErrorID.Size = new System.Drawing.Size(26, 21);
            this.ABS_ErrorID.TabIndex = 161;
            this.ABS_ErrorID.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(221, 123);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(43, 12);
            this.label42.TabIndex = 160;
            this.label42.Text = "ErrorID";
            // 
            // ABS_Error
            // 
            this.ABS_Error.Location = new System.Drawing.Point(276, 101);
            this.ABS_Error.Name = "ABS_Error";
            this.ABS_Error.ReadOnly = true;
            this.ABS_Error.Size = new System.Drawing.Size(26, 21);
            this.ABS_Error.TabIndex = 159;
            this.ABS_Error.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(221, 105);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(32, 12);
            this.label41.TabIndex = 158;
            this.label41.Text = "Error";
            // 
            // ABS_Aborted
            // 
            this.ABS_Aborted.Location = new System.Drawing.Point(276, 83);
            this.ABS_Aborted.Name = "ABS_Aborted";
            this.ABS_Aborted.ReadOnly = true;
            this.ABS_Aborted.Size = new System.Drawing.Size(26, 21);
            this.ABS_Aborted.TabIndex = 157;
            this.ABS_Aborted.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new System.Drawing.Point(221, 87);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(48, 12);
            this.label40.TabIndex = 156;
            this.label40.Text = "Aborted";
            // 
            // ABS_Active
            // 
            this.ABS_Active.Location = new System.Drawing.Point(276, 65);
            this.ABS_Active.Name = "ABS_Active";
            this.ABS_Active.ReadOnly = true;
            this.ABS_Active.Size = new System.Drawing.Size(26, 21);
            this.ABS_Active.TabIndex = 155;
            this.ABS_Active.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(221, 69);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(39, 12);
            this.label39.TabIndex = 154;
            this.label39.Text = "Active";
            // 
            // ABS_Busy
            // 
            this.ABS_Busy.Location = new System.Drawing.Point(276, 46);
            this.ABS_Busy.Name = "ABS_Busy";
            this.ABS_Busy.ReadOnly = true;
            this.ABS_Busy.Size = new System.Drawing.Size(26, 21);
            this.ABS_Busy.TabIndex = 153;
            this.ABS_Busy.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(221, 50);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(34, 12);
            this.label38.TabIndex = 152;
            this.label38.Text = "Busy";
            // 
            // ABS_Done
            // 
            this.ABS_Done.Location = new System.Drawing.Point(276, 27);
            this.ABS_Done.Name = "ABS_Done";
            this.ABS_Done.ReadOnly = true;
            this.ABS_Done.Size = new System.Drawing.Size(26, 21);
            this.ABS_Done.TabIndex = 151;
            this.ABS_Done.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(221, 31);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(34, 12);
            this.label37.TabIndex = 150;
            this.label37.Text = "Done";
            // 
            // Btn_Absolute
            // 
            this.Btn_Absolute.Location = new System.Drawing.Point(114, 108);
            this.Btn_Absolute.Name = "Btn_Absolute";
            this.Btn_Absolute.Size = new System.Drawing.Size(101, 34);
            this.Btn_Absolute.TabIndex = 21;
            this.Btn_Absolute.Text = "Absolute";
            this.Btn_Absolute.UseVisualStyleBackColor = true;
            // 
            // Btn_Relative
            // 
            this.Btn_Relative.Location = new System.Drawing.Point(118, 246);
            this.Btn_Relative.Name = "Btn_Relative";
            this.Btn_Relative.Size = new System.Drawing.Size(97, 33);
            this.Btn_Relative.TabIndex = 15;
            this.Btn_Relative.Text = "Relative";
            this.Btn_Relative.UseVisualStyleBackColor = true;
            // 
            // Rel_Axis
            // 
            this.Rel_Axis.Location = new System.Drawing.Point(73, 219);
            this.Rel_Axis.Name = "Rel_Axis";
            this.Rel_Axis.Size = new System.Drawing.Size(142, 21);
            this.Rel_Axis.TabIndex = 14;
            this.Rel_Axis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Rel_Velocity
            // 
            this.Rel_Velocity.Location = new System.Drawing.Point(73, 192);
            this.Rel_Velocity.Name = "Rel_Velocity";
            this.Rel_Velocity.Size = new System.Drawing.Size(142, 21);
            this.Rel_Velocity.TabIndex = 13;
            this.Rel_Velocity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Rel_Position
            // 
            this.Rel_Position.Location = new System.Drawing.Point(73, 165);
            this.Rel_Position.Name = "Rel_Position";
            this.Rel_Position.Size = new System.Drawing.Size(142, 21);
            this.Rel_Position.TabIndex = 12;
            this.Rel_Position.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 223);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(30, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = "Axis";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 196);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "Velocity";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 169);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 12);
            this.label6.TabIndex = 9;
            this.label6.Text = "Positon";
            // 
            // Abs_Axis
            // 
            this.Abs_Axis.Location = new System.Drawing.Point(73, 81);
            this.Abs_Axis.Name = "Abs_Axis";
            this.Abs_Axis.Size = new System.Drawing.Size(142, 21);
            this.Abs_Axis.TabIndex = 7;
            this.Abs_Axis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Abs_Velocity
            // 
            this.Abs_Velocity.Location = new System.Drawing.Point(73, 54);
            this.Abs_Velocity.Name = "Abs_Velocity";
            this.Abs_Velocity.Size = new System.Drawing.Size(142, 21);
            this.Abs_Velocity.TabIndex = 6;
            this.Abs_Velocity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Abs_Positon
            // 
            this.Abs_Positon.Location = new System.Drawing.Point(73, 27);
            this.Abs_Positon.Name = "Abs_Positon";
            this.Abs_Positon.Size = new System.Drawing.Size(142, 21);
            this.Abs_Positon.TabIndex = 5;
            this.Abs_Positon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 85);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(30, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "Axis";
            // 
            // Label8
            // 
            this.Label8.AutoSize = true;
            this.Label8.Location = new System.Drawing.Point(20, 58);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(50, 12);
            this.Label8.TabIndex = 3;
            this.Label8.Text = "Velocity";
            // 
            // Label9
            // 
            this.Label9.AutoSize = true;
            this.Label9.Location = new System.Drawing.Point(20, 31);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(47, 12);
            this.Label9.TabIndex = 2;
            this.Label9.Text = "Positon";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.Label14);
            this.groupBox2.Controls.Add(this.Label15);
            this.groupBox2.Controls.Add(this.MC_STOP_M03);
            this.groupBox2.Controls.Add(this.Btn_Velocity_Plus_M03);
            this.groupBox2.Controls.Add(this.Btn_Velocity_Minus_M03);
            this.groupBox2.Controls.Add(this.MC_STOP_M02);
            this.groupBox2.Controls.Add(this.Btn_Velocity_Plus_M02);
            this.groupBox2.Controls.Add(this.Btn_Velocity_Minus_M02);
            this.groupBox2.Controls.Add(this.MC_STOP_M01);
            this.groupBox2.Controls.Add(this.Btn_Velocity_Plus_M01);
            this.groupBox2.Controls.Add(this.Btn_Velocity_Minus_M01);
            this.groupBox2.Controls.Add(this.MC_STOP_M00);
            this.groupBox2.Controls.Add(this.Jog_ADec);
            this.groupBox2.Controls.Add(this.Jog_Velocity);
            this.groupBox2.Controls.Add(this.Btn_Velocity_Plus_M00);
            this.groupBox2.Controls.Add(this.Btn_Velocity_Minus_M00);
            this.groupBox2.Location = new System.Drawing.Point(463, 199);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(288, 191);
            this.groupBox2.TabIndex = 205;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Motor(Jog) Motion";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(39, 162);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(41, 12);
            this.label13.TabIndex = 43;
            this.label13.Text = "A/Dec";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(39, 135);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 12);
            this.label12.TabIndex = 42;
            this.label12.Text = "Speed";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(42, 106);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(34, 12);
            this.label11.TabIndex = 41;
            this.label11.Text = "M#03";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(42, 77);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(34, 12);
            this.label10.TabIndex = 40;
            this.label10.Text = "M#02";
            // 
            // Label14
            // 
            this.Label14.AutoSize = true;
            this.Label14.Location = new System.Drawing.Point(42, 49);
            this.Label14.Name = "Label14";
            this.Label14.Size = new System.Drawing.Size(34, 12);
            this.Label14.TabIndex = 39;
            this.Label14.Text = "M#01";
            // 
            // Label15
            // 
            this.Label15.AutoSize = true;
            this.Label15.Location = new System.Drawing.Point(42, 22);
            this.Label15.Name = "Label15";
            this.Label15.Size = new System.Drawing.Size(34, 12);
            this.Label15.TabIndex = 38;
            this.Label15.Text = "M#00";
            // 
            // MC_STOP_M03
            // 
            this.MC_STOP_M03.Location = new System.Drawing.Point(128, 99);
            this.MC_STOP_M03.Name = "MC_STOP_M03";
            this.MC_STOP_M03.Size = new System.Drawing.Size(69, 26);
            this.MC_STOP_M03.TabIndex = 37;
            this.MC_STOP_M03.Text = "STOP";
            this.MC_STOP_M03.UseVisualStyleBackColor = true;
            // 
            // Btn_Velocity_Plus_M03
            // 
            this.Btn_Velocity_Plus_M03.Location = new System.Drawing.Point(203, 99);
            this.Btn_Velocity_Plus_M03.Name = "Btn_Velocity_Plus_M03";
            this.Btn_Velocity_Plus_M03.Size = new System.Drawing.Size(35, 26);
            this.Btn_Velocity_Plus_M03.TabIndex = 36;
            this.Btn_Velocity_Plus_M03.Text = "(+)";
            this.Btn_Velocity_Plus_M03.UseVisualStyleBackColor = true;
            // 
            // Btn_Velocity_Minus_M03
            // 
            this.Btn_Velocity_Minus_M03.Location = new System.Drawing.Point(87, 99);
            this.Btn_Velocity_Minus_M03.Name = "Btn_Velocity_Minus_M03";
            this.Btn_Velocity_Minus_M03.Size = new System.Drawing.Size(35, 26);
            this.Btn_Velocity_Minus_M03.TabIndex = 35;
            this.Btn_Velocity_Minus_M03.Text = "(-)";
            this.Btn_Velocity_Minus_M03.UseVisualStyleBackColor = true;
            // 
            // MC_STOP_M02
            // 
            this.MC_STOP_M02.Location = new System.Drawing.Point(128, 70);
            this.MC_STOP_M02.Name = "MC_STOP_M02";
            this.MC_STOP_M02.Size = new System.Drawing.Size(69, 26);
            this.MC_STOP_M02.TabIndex = 34;
            this.MC_STOP_M02.Text = "STOP";
            this.MC_STOP_M02.UseVisualStyleBackColor = true;
            // 
            // Btn_Velocity_Plus_M02
            // 
            this.Btn_Velocity_Plus_M02.Location = new System.Drawing.Point(203, 70);
            this.Btn_Velocity_Plus_M02.Name = "Btn_Velocity_Plus_M02";
            this.Btn_Velocity_Plus_M02.Size = new System.Drawing.Size(35, 26);
            this.Btn_Velocity_Plus_M02.TabIndex = 33;
            this.Btn_Velocity_Plus_M02.Text = "(+)";
            this.Btn_Velocity_Plus_M02.UseVisualStyleBackColor = true;
            // 
            // Btn_Velocity_Minus_M02
            // 
            this.Btn_Velocity_Minus_M02.Location = new System.Drawing.Point(87, 70);
            this.Btn_Velocity_Minus_M02.Name = "Btn_Velocity_Minus_M02";
            this.Btn_Velocity_Minus_M02.Size = new System.Drawing.Size(35, 26);
            this.Btn_Velocity_Minus_M02.TabIndex = 32;
            this.Btn_Velocity_Minus_M02.Text = "(-)";
            this.Btn_Velocity_Minus_M02.UseVisualStyleBackColor = true;
            // 
            // MC_STOP_M01
            // 
            this.MC_STOP_M01.Location = new System.Drawing.Point(128, 42);
            this.MC_STOP_M01.Name = "MC_STOP_M01";
            this.MC_STOP_M01.Size = new System.Drawing.Size(69, 26);
            this.MC_STOP_M01.TabIndex = 31;
            this.MC_STOP_M01.Text = "STOP";
            this.MC_STOP_M01.UseVisualStyleBackColor = true;
            // 
            // Btn_Velocity_Plus_M01
            // 
            this.Btn_Velocity_Plus_M01.Location = new System.Drawing.Point(203, 42);
            this.Btn_Velocity_Plus_M01.Name = "Btn_Velocity_Plus_M01";
            this.Btn_Velocity_Plus_M01.Size = new System.Drawing.Size(35, 26);
            this.Btn_Velocity_Plus_M01.TabIndex = 30;
            this.Btn_Velocity_Plus_M01.Text = "(+)";
            this.Btn_Velocity_Plus_M01.UseVisualStyleBackColor = true;
            // 
            // Btn_Velocity_Minus_M01
            // 
            this.Btn_Velocity_Minus_M01.Location = new System.Drawing.Point(87, 42);
            this.Btn_Velocity_Minus_M01.Name = "Btn_Velocity_Minus_M01";
            this.Btn_Velocity_Minus_M01.Size = new System.Drawing.Size(35, 26);
            this.Btn_Velocity_Minus_M01.TabIndex = 29;
            this.Btn_Velocity_Minus_M01.Text = "(-)";
            this.Btn_Velocity_Minus_M01.UseVisualStyleBackColor = true;
            // 
            // MC_STOP_M00
            // 
            this.MC_STOP_M00.Location = new System.Drawing.Point(128, 15);
            this.MC_STOP_M00.Name = "MC_STOP_M00";
            this.MC_STOP_M00.Size = new System.Drawing.Size(69, 26);
            this.MC_STOP_M00.TabIndex = 28;
            this.MC_STOP_M00.Text = "STOP";
            this.MC_STOP_M00.UseVisualStyleBackColor = true;
            // 
            // Jog_ADec
            // 
            this.Jog_ADec.Location = new System.Drawing.Point(106, 159);
            this.Jog_ADec.Name = "Jog_ADec";
            this.Jog_ADec.Size = new System.Drawing.Size(132, 21);
            this.Jog_ADec.TabIndex = 27;
            this.Jog_ADec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Jog_Velocity
            // 
            this.Jog_Velocity.Location = new System.Drawing.Point(106, 132);
            this.Jog_Velocity.Name = "Jog_Velocity";
            this.Jog_Velocity.Size = new System.Drawing.Size(132, 21);
            this.Jog_Velocity.TabIndex = 26;
            this.Jog_Velocity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Btn_Velocity_Plus_M00
            // 
            this.Btn_Velocity_Plus_M00.Location = new System.Drawing.Point(203, 15);
            this.Btn_Velocity_Plus_M00.Name = "Btn_Velocity_Plus_M00";
            this.Btn_Velocity_Plus_M00.Size = new System.Drawing.Size(35, 26);
            this.Btn_Velocity_Plus_M00.TabIndex = 25;
            this.Btn_Velocity_Plus_M00.Text = "(+)";
            this.Btn_Velocity_Plus_M00.UseVisualStyleBackColor = true;
            // 
            // Btn_Velocity_Minus_M00
            // 
            this.Btn_Velocity_Minus_M00.Location = new System.Drawing.Point(87, 15);
            this.Btn_Velocity_Minus_M00.Name = "Btn_Velocity_Minus_M00";
            this.Btn_Velocity_Minus_M00.Size = new System.Drawing.Size(35, 26);
            this.Btn_Velocity_Minus_M00.TabIndex = 24;
            this.Btn_Velocity_Minus_M00.Text = "(-)";
            this.Btn_Velocity_Minus_M00.UseVisualStyleBackColor = true;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.Linear_Check3);
            this.groupBox6.Controls.Add(this.Linear_Check2);
            this.groupBox6.Controls.Add(this.Linear_Check1);
            this.groupBox6.Controls.Add(this.Repeat_Check);
            this.groupBox6.Controls.Add(this.LinearAbsoluteRun);
            this.groupBox6.Controls.Add(this.label54);
            this.groupBox6.Controls.Add(this.LIN_U1);
            this.groupBox6.Controls.Add(this.LIN_U3);
            this.groupBox6.Controls.Add(this.LIN_U2);
            this.groupBox6.Controls.Add(this.label53);
            this.groupBox6.Controls.Add(this.label52);
            this.groupBox6.Controls.Add(this.label51);
            this.groupBox6.Controls.Add(this.label50);
            this.groupBox6.Controls.Add(this.LIN_Z1);
            this.groupBox6.Controls.Add(this.LIN_Y1);
            this.groupBox6.Controls.Add(this.LIN_X1);
            this.groupBox6.Controls.Add(this.LIN_VEL1);
            this.groupBox6.Controls.Add(this.LIN_Z3);
            this.groupBox6.Controls.Add(this.LIN_Y3);
            this.groupBox6.Controls.Add(this.LIN_X3);
            this.groupBox6.Controls.Add(this.LIN_VEL3);
            this.groupBox6.Controls.Add(this.LIN_Z2);
            this.groupBox6.Controls.Add(this.LIN_Y2);
            this.groupBox6.Controls.Add(this.LIN_X2);
            this.groupBox6.Controls.Add(this.LIN_VEL2);
            this.groupBox6.Location = new System.Drawing.Point(6, 506);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(446, 138);
            this.groupBox6.TabIndex = 206;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Auto_Motion";
            // 
            // Linear_Check3
            // 
            this.Linear_Check3.AutoSize = true;
            this.Linear_Check3.Location = new System.Drawing.Point(12, 80);
            this.Linear_Check3.Name = "Linear_Check3";
            this.Linear_Check3.Size = new System.Drawing.Size(15, 14);
            this.Linear_Check3.TabIndex = 199;
            this.Linear_Check3.UseVisualStyleBackColor = true;
            // 
            // Linear_Check2
            // 
            this.Linear_Check2.AutoSize = true;
            this.Linear_Check2.Location = new System.Drawing.Point(12, 58);
            this.Linear_Check2.Name = "Linear_Check2";
            this.Linear_Check2.Size = new System.Drawing.Size(15, 14);
            this.Linear_Check2.TabIndex = 198;
            this.Linear_Check2.UseVisualStyleBackColor = true;
            // 
            // Linear_Check1
            // 
            this.Linear_Check1.AutoSize = true;
            this.Linear_Check1.Location = new System.Drawing.Point(12, 36);
            this.Linear_Check1.Name = "Linear_Check1";
            this.Linear_Check1.Size = new System.Drawing.Size(15, 14);
            this.Linear_Check1.TabIndex = 197;
            this.Linear_Check1.UseVisualStyleBackColor = true;
            // 
            // Repeat_Check
            // 
            this.Repeat_Check.AutoSize = true;
            this.Repeat_Check.Location = new System.Drawing.Point(17, 109);
            this.Repeat_Check.Name = "Repeat_Check";
            this.Repeat_Check.Size = new System.Drawing.Size(63, 16);
            this.Repeat_Check.TabIndex = 196;
            this.Repeat_Check.Text = "Repeat";
            this.Repeat_Check.UseVisualStyleBackColor = true;
            // 
            // LinearAbsoluteRun
            // 
            this.LinearAbsoluteRun.Location = new System.Drawing.Point(259, 103);
            this.LinearAbsoluteRun.Name = "LinearAbsoluteRun";
            this.LinearAbsoluteRun.Size = new System.Drawing.Size(171, 30);
            this.LinearAbsoluteRun.TabIndex = 195;
            this.LinearAbsoluteRun.Text = "LinearAbsolute_Run";
            this.LinearAbsoluteRun.UseVisualStyleBackColor = true;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(369, 18);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(62, 12);
            this.label54.TabIndex = 194;
            this.label54.Text = "Position U";
            // 
            // LIN_U1
            // 
            this.LIN_U1.Location = new System.Drawing.Point(361, 33);
            this.LIN_U1.Name = "LIN_U1";
            this.LIN_U1.Size = new System.Drawing.Size(78, 21);
            this.LIN_U1.TabIndex = 193;
            this.LIN_U1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_U3
            // 
            this.LIN_U3.Location = new System.Drawing.Point(361, 77);
            this.LIN_U3.Name = "LIN_U3";
            this.LIN_U3.Size = new System.Drawing.Size(78, 21);
            this.LIN_U3.TabIndex = 192;
            this.LIN_U3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_U2
            // 
            this.LIN_U2.Location = new System.Drawing.Point(361, 55);
            this.LIN_U2.Name = "LIN_U2";
            this.LIN_U2.Size = new System.Drawing.Size(78, 21);
            this.LIN_U2.TabIndex = 191;
            this.LIN_U2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(288, 18);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(62, 12);
            this.label53.TabIndex = 190;
            this.label53.Text = "Position Z";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(207, 18);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(62, 12);
            this.label52.TabIndex = 189;
            this.label52.Text = "Position Y";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(126, 18);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(62, 12);
            this.label51.TabIndex = 188;
            this.label51.Text = "Position X";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(48, 18);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(50, 12);
            this.label50.TabIndex = 187;
            this.label50.Text = "Velocity";
            // 
            // LIN_Z1
            // 
            this.LIN_Z1.Location = new System.Drawing.Point(280, 33);
            this.LIN_Z1.Name = "LIN_Z1";
            this.LIN_Z1.Size = new System.Drawing.Size(78, 21);
            this.LIN_Z1.TabIndex = 186;
            this.LIN_Z1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_Y1
            // 
            this.LIN_Y1.Location = new System.Drawing.Point(199, 33);
            this.LIN_Y1.Name = "LIN_Y1";
            this.LIN_Y1.Size = new System.Drawing.Size(78, 21);
            this.LIN_Y1.TabIndex = 185;
            this.LIN_Y1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_X1
            // 
            this.LIN_X1.Location = new System.Drawing.Point(118, 33);
            this.LIN_X1.Name = "LIN_X1";
            this.LIN_X1.Size = new System.Drawing.Size(78, 21);
            this.LIN_X1.TabIndex = 184;
            this.LIN_X1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_VEL1
            // 
            this.LIN_VEL1.Location = new System.Drawing.Point(31, 33);
            this.LIN_VEL1.Name = "LIN_VEL1";
            this.LIN_VEL1.Size = new System.Drawing.Size(84, 21);
            this.LIN_VEL1.TabIndex = 183;
            this.LIN_VEL1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_Z3
            // 
            this.LIN_Z3.Location = new System.Drawing.Point(280, 77);
            this.LIN_Z3.Name = "LIN_Z3";
            this.LIN_Z3.Size = new System.Drawing.Size(78, 21);
            this.LIN_Z3.TabIndex = 182;
            this.LIN_Z3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_Y3
            // 
            this.LIN_Y3.Location = new System.Drawing.Point(199, 77);
            this.LIN_Y3.Name = "LIN_Y3";
            this.LIN_Y3.Size = new System.Drawing.Size(78, 21);
            this.LIN_Y3.TabIndex = 181;
            this.LIN_Y3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_X3
            // 
            this.LIN_X3.Location = new System.Drawing.Point(118, 77);
            this.LIN_X3.Name = "LIN_X3";
            this.LIN_X3.Size = new System.Drawing.Size(78, 21);
            this.LIN_X3.TabIndex = 180;
            this.LIN_X3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_VEL3
            // 
            this.LIN_VEL3.Location = new System.Drawing.Point(31, 77);
            this.LIN_VEL3.Name = "LIN_VEL3";
            this.LIN_VEL3.Size = new System.Drawing.Size(84, 21);
            this.LIN_VEL3.TabIndex = 179;
            this.LIN_VEL3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_Z2
            // 
            this.LIN_Z2.Location = new System.Drawing.Point(280, 55);
            this.LIN_Z2.Name = "LIN_Z2";
            this.LIN_Z2.Size = new System.Drawing.Size(78, 21);
            this.LIN_Z2.TabIndex = 178;
            this.LIN_Z2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_Y2
            // 
            this.LIN_Y2.Location = new System.Drawing.Point(199, 55);
            this.LIN_Y2.Name = "LIN_Y2";
            this.LIN_Y2.Size = new System.Drawing.Size(78, 21);
            this.LIN_Y2.TabIndex = 177;
            this.LIN_Y2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_X2
            // 
            this.LIN_X2.Location = new System.Drawing.Point(118, 55);
            this.LIN_X2.Name = "LIN_X2";
            this.LIN_X2.Size = new System.Drawing.Size(78, 21);
            this.LIN_X2.TabIndex = 176;
            this.LIN_X2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LIN_VEL2
            // 
            this.LIN_VEL2.Location = new System.Drawing.Point(31, 55);
            this.LIN_VEL2.Name = "LIN_VEL2";
            this.LIN_VEL2.Size = new System.Drawing.Size(84, 21);
            this.LIN_VEL2.TabIndex = 175;
            this.LIN_VEL2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.POT_M03);
            this.groupBox7.Controls.Add(this.HOME_M03);
            this.groupBox7.Controls.Add(this.NOT_M03);
            this.groupBox7.Controls.Add(this.Readstatus_M03);
            this.groupBox7.Controls.Add(this.label29);
            this.groupBox7.Controls.Add(this.POT_M02);
            this.groupBox7.Controls.Add(this.HOME_M02);
            this.groupBox7.Controls.Add(this.NOT_M02);
            this.groupBox7.Controls.Add(this.Readstatus_M02);
            this.groupBox7.Controls.Add(this.label30);
            this.groupBox7.Controls.Add(this.POT_M01);
            this.groupBox7.Controls.Add(this.HOME_M01);
            this.groupBox7.Controls.Add(this.NOT_M01);
            this.groupBox7.Controls.Add(this.Readstatus_M01);
            this.groupBox7.Controls.Add(this.label31);
            this.groupBox7.Controls.Add(this.label32);
            this.groupBox7.Controls.Add(this.label33);
            this.groupBox7.Controls.Add(this.label34);
            this.groupBox7.Controls.Add(this.label35);
            this.groupBox7.Controls.Add(this.POT_M00);
            this.groupBox7.Controls.Add(this.HOME_M00);
            this.groupBox7.Controls.Add(this.NOT_M00);
            this.groupBox7.Controls.Add(this.Readstatus_M00);
            this.groupBox7.Controls.Add(this.label36);
            this.groupBox7.Location = new System.Drawing.Point(463, 582);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(288, 142);
            this.groupBox7.TabIndex = 207;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "ReadStatus";
            // 
            // POT_M03
            // 
            this.POT_M03.Location = new System.Drawing.Point(243, 110);
            this.POT_M03.Name = "POT_M03";
            this.POT_M03.ReadOnly = true;
            this.POT_M03.Size = new System.Drawing.Size(26, 21);
            this.POT_M03.TabIndex = 149;
            this.POT_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // HOME_M03
            // 
            this.HOME_M03.Location = new System.Drawing.Point(212, 110);
            this.HOME_M03.Name = "HOME_M03";
            this.HOME_M03.ReadOnly = true;
            this.HOME_M03.Size = new System.Drawing.Size(26, 21);
            this.HOME_M03.TabIndex = 148;
            this.HOME_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // NOT_M03
            // 
            this.NOT_M03.Location = new System.Drawing.Point(179, 110);
            this.NOT_M03.Name = "NOT_M03";
            this.NOT_M03.ReadOnly = true;
            this.NOT_M03.Size = new System.Drawing.Size(26, 21);
            this.NOT_M03.TabIndex = 147;
            this.NOT_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Readstatus_M03
            // 
            this.Readstatus_M03.Location = new System.Drawing.Point(50, 110);
            this.Readstatus_M03.Name = "Readstatus_M03";
            this.Readstatus_M03.ReadOnly = true;
            this.Readstatus_M03.Size = new System.Drawing.Size(125, 21);
            this.Readstatus_M03.TabIndex = 146;
            this.Readstatus_M03.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(12, 115);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(34, 12);
            this.label29.TabIndex = 145;
            this.label29.Text = "M#03";
            // 
            // POT_M02
            // 
            this.POT_M02.Location = new System.Drawing.Point(243, 85);
            this.POT_M02.Name = "POT_M02";
            this.POT_M02.ReadOnly = true;
            this.POT_M02.Size = new System.Drawing.Size(26, 21);
            this.POT_M02.TabIndex = 144;
            this.POT_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // HOME_M02
            // 
            this.HOME_M02.Location = new System.Drawing.Point(212, 85);
            this.HOME_M02.Name = "HOME_M02";
            this.HOME_M02.ReadOnly = true;
            this.HOME_M02.Size = new System.Drawing.Size(26, 21);
            this.HOME_M02.TabIndex = 143;
            this.HOME_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // NOT_M02
            // 
            this.NOT_M02.Location = new System.Drawing.Point(179, 85);
            this.NOT_M02.Name = "NOT_M02";
            this.NOT_M02.ReadOnly = true;
            this.NOT_M02.Size = new System.Drawing.Size(26, 21);
            this.NOT_M02.TabIndex = 142;
            this.NOT_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Readstatus_M02
            // 
            this.Readstatus_M02.Location = new System.Drawing.Point(50, 85);
            this.Readstatus_M02.Name = "Readstatus_M02";
            this.Readstatus_M02.ReadOnly = true;
            this.Readstatus_M02.Size = new System.Drawing.Size(125, 21);
            this.Readstatus_M02.TabIndex = 141;
            this.Readstatus_M02.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(12, 90);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(34, 12);
            this.label30.TabIndex = 140;
            this.label30.Text = "M#02";
            // 
            // POT_M01
            // 
            this.POT_M01.Location = new System.Drawing.Point(243, 60);
            this.POT_M01.Name = "POT_M01";
            this.POT_M01.ReadOnly = true;
            this.POT_M01.Size = new System.Drawing.Size(26, 21);
            this.POT_M01.TabIndex = 139;
            this.POT_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // HOME_M01
            // 
            this.HOME_M01.Location = new System.Drawing.Point(212, 60);
            this.HOME_M01.Name = "HOME_M01";
            this.HOME_M01.ReadOnly = true;
            this.HOME_M01.Size = new System.Drawing.Size(26, 21);
            this.HOME_M01.TabIndex = 138;
            this.HOME_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // NOT_M01
            // 
            this.NOT_M01.Location = new System.Drawing.Point(179, 60);
            this.NOT_M01.Name = "NOT_M01";
            this.NOT_M01.ReadOnly = true;
            this.NOT_M01.Size = new System.Drawing.Size(26, 21);
            this.NOT_M01.TabIndex = 137;
            this.NOT_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Readstatus_M01
            // 
            this.Readstatus_M01.Location = new System.Drawing.Point(50, 60);
            this.Readstatus_M01.Name = "Readstatus_M01";
            this.Readstatus_M01.ReadOnly = true;
            this.Readstatus_M01.Size = new System.Drawing.Size(125, 21);
            this.Readstatus_M01.TabIndex = 136;
            this.Readstatus_M01.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(12, 65);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(34, 12);
            this.label31.TabIndex = 135;
            this.label31.Text = "M#01";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(241, 21);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(30, 12);
            this.label32.TabIndex = 134;
            this.label32.Text = "POT";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(209, 21);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(33, 12);
            this.label33.TabIndex = 133;
            this.label33.Text = "HOM";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(177, 21);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(31, 12);
            this.label34.TabIndex = 132;
            this.label34.Text = "NOT";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new System.Drawing.Point(75, 21);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(75, 12);
            this.label35.TabIndex = 131;
            this.label35.Text = "Read_Status";
            // 
            // POT_M00
            // 
            this.POT_M00.Location = new System.Drawing.Point(243, 36);
            this.POT_M00.Name = "POT_M00";
            this.POT_M00.ReadOnly = true;
            this.POT_M00.Size = new System.Drawing.Size(26, 21);
            this.POT_M00.TabIndex = 130;
            this.POT_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // HOME_M00
            // 
            this.HOME_M00.Location = new System.Drawing.Point(212, 36);
            this.HOME_M00.Name = "HOME_M00";
            this.HOME_M00.ReadOnly = true;
            this.HOME_M00.Size = new System.Drawing.Size(26, 21);
            this.HOME_M00.TabIndex = 129;
            this.HOME_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // NOT_M00
            // 
            this.NOT_M00.Location = new System.Drawing.Point(179, 36);
            this.NOT_M00.Name = "NOT_M00";
            this.NOT_M00.ReadOnly = true;
            this.NOT_M00.Size = new System.Drawing.Size(26, 21);
            this.NOT_M00.TabIndex = 128;
            this.NOT_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Readstatus_M00
            // 
            this.Readstatus_M00.Location = new System.Drawing.Point(50, 36);
            this.Readstatus_M00.Name = "Readstatus_M00";
            this.Readstatus_M00.ReadOnly = true;
            this.Readstatus_M00.Size = new System.Drawing.Size(125, 21);
            this.Readstatus_M00.TabIndex = 127;
            this.Readstatus_M00.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(12, 41);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(34, 12);
            this.label36.TabIndex = 126;
            this.label36.Text = "M#00";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.Btn_Param_PSave);
            this.groupBox3.Controls.Add(this.Btn_Param_Write);
            this.groupBox3.Controls.Add(this.Btn_Param_Read);
            this.groupBox3.Controls.Add(this.Data_To_Write);
            this.groupBox3.Controls.Add(this.Data_Receive);
            this.groupBox3.Controls.Add(this.Param_Data_To_Write);
            this.groupBox3.Controls.Add(this.Param_Data_Receive);
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.label16);
            this.groupBox3.Controls.Add(this.Label43);
            this.groupBox3.Controls.Add(this.Label44);
            this.groupBox3.Controls.Add(this.Param_Num_Of_Bytes);
            this.groupBox3.Controls.Add(this.Param_Sub_Index);
            this.groupBox3.Controls.Add(this.Param_Index);
            this.groupBox3.Controls.Add(this.Param_Slave_No);
            this.groupBox3.Location = new System.Drawing.Point(463, 399);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(286, 170);
            this.groupBox3.TabIndex = 208;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Parameter Read/Write";
            // 
            // Btn_Param_PSave
            // 
            this.Btn_Param_PSave.Location = new System.Drawing.Point(221, 120);
            this.Btn_Param_PSave.Name = "Btn_Param_PSave";
            this.Btn_Param_PSave.Size = new System.Drawing.Size(55, 39);
            this.Btn_Param_PSave.TabIndex = 59;
            this.Btn_Param_PSave.Text = "PSave";
            this.Btn_Param_PSave.UseVisualStyleBackColor = true;
            // 
            // Btn_Param_Write
            // 
            this.Btn_Param_Write.Location = new System.Drawing.Point(221, 68);
            this.Btn_Param_Write.Name = "Btn_Param_Write";
            this.Btn_Param_Write.Size = new System.Drawing.Size(55, 39);
            this.Btn_Param_Write.TabIndex = 58;
            this.Btn_Param_Write.Text = "Write";
            this.Btn_Param_Write.UseVisualStyleBackColor = true;
            // 
            // Btn_Param_Read
            // 
            this.Btn_Param_Read.Location = new System.Drawing.Point(221, 19);
            this.Btn_Param_Read.Name = "Btn_Param_Read";
            this.Btn_Param_Read.Size = new System.Drawing.Size(55, 39);
            this.Btn_Param_Read.TabIndex = 57;
            this.Btn_Param_Read.Text = "Read";
            this.Btn_Param_Read.UseVisualStyleBackColor = true;
            // 
            // Data_To_Write
            // 
            this.Data_To_Write.AutoSize = true;
            this.Data_To_Write.Location = new System.Drawing.Point(94, 124);
            this.Data_To_Write.Name = "Data_To_Write";
            this.Data_To_Write.Size = new System.Drawing.Size(84, 12);
            this.Data_To_Write.TabIndex = 56;
            this.Data_To_Write.Text = "Data_To_Write";
            // 
            // Data_Receive
            // 
            this.Data_Receive.AutoSize = true;
            this.Data_Receive.Location = new System.Drawing.Point(10, 124);
            this.Data_Receive.Name = "Data_Receive";
            this.Data_Receive.Size = new System.Drawing.Size(74, 12);
            this.Data_Receive.TabIndex = 55;
            this.Data_Receive.Text = "Data_Recive";
            // 
            // Param_Data_To_Write
            // 
            this.Param_Data_To_Write.Location = new System.Drawing.Point(106, 139);
            this.Param_Data_To_Write.Name = "Param_Data_To_Write";
            this.Param_Data_To_Write.Size = new System.Drawing.Size(109, 21);
            this.Param_Data_To_Write.TabIndex = 54;
            this.Param_Data_To_Write.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Param_Data_Receive
            // 
            this.Param_Data_Receive.Location = new System.Drawing.Point(25, 139);
            this.Param_Data_Receive.Name = "Param_Data_Receive";
            this.Param_Data_Receive.ReadOnly = true;
            this.Param_Data_Receive.Size = new System.Drawing.Size(65, 21);
            this.Param_Data_Receive.TabIndex = 53;
            this.Param_Data_Receive.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(10, 102);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(88, 12);
            this.label17.TabIndex = 52;
            this.label17.Text = "Num_Of_Bytes";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(10, 77);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(64, 12);
            this.label16.TabIndex = 51;
            this.label16.Text = "Sub_Index";
            // 
            // Label43
            // 
            this.Label43.AutoSize = true;
            this.Label43.Location = new System.Drawing.Point(10, 52);
            this.Label43.Name = "Label43";
            this.Label43.Size = new System.Drawing.Size(36, 12);
            this.Label43.TabIndex = 50;
            this.Label43.Text = "Index";
            // 
            // Label44
            // 
            this.Label44.AutoSize = true;
            this.Label44.Location = new System.Drawing.Point(10, 25);
            this.Label44.Name = "Label44";
            this.Label44.Size = new System.Drawing.Size(58, 12);
            this.Label44.TabIndex = 49;
            this.Label44.Text = "Slave_No";
            // 
            // Param_Num_Of_Bytes
            // 
            this.Param_Num_Of_Bytes.Location = new System.Drawing.Point(102, 98);
            this.Param_Num_Of_Bytes.Name = "Param_Num_Of_Bytes";
            this.Param_Num_Of_Bytes.Size = new System.Drawing.Size(113, 21);
            this.Param_Num_Of_Bytes.TabIndex = 48;
            this.Param_Num_Of_Bytes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Param_Sub_Index
            // 
            this.Param_Sub_Index.Location = new System.Drawing.Point(102, 73);
            this.Param_Sub_Index.Name = "Param_Sub_Index";
            this.Param_Sub_Index.Size = new System.Drawing.Size(113, 21);
            this.Param_Sub_Index.TabIndex = 47;
            this.Param_Sub_Index.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Param_Index
            // 
            this.Param_Index.Location = new System.Drawing.Point(102, 48);
            this.Param_Index.Name = "Param_Index";
            this.Param_Index.Size = new System.Drawing.Size(113, 21);
            this.Param_Index.TabIndex = 46;
            this.Param_Index.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // Param_Slave_No
            // 
            this.Param_Slave_No.Location = new System.Drawing.Point(102, 21);
            this.Param_Slave_No.Name = "Param_Slave_No";
            this.Param_Slave_No.Size = new System.Drawing.Size(113, 21);
            this.Param_Slave_No.TabIndex = 45;
            this.Param_Slave_No.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // GroupBox5
            // 
            this.GroupBox5.Controls.Add(this.Btn_LinearStop);
            this.GroupBox5.Controls.Add(this.Btn_Home);
            this.GroupBox5.Controls.Add(this.Btn_Reset);
            this.GroupBox5.Controls.Add(this.Btn_Close);
            this.GroupBox5.Controls.Add(this.Btn_ServoOff);
            this.GroupBox5.Controls.Add(this.Btn_ServoOn);
            this.GroupBox5.Controls.Add(this.Btn_InitKernel);
            this.GroupBox5.Location = new System.Drawing.Point(11, 199);
            this.GroupBox5.Name = "GroupBox5";
            this.GroupBox5.Size = new System.Drawing.Size(111, 297);
            this.GroupBox5.TabIndex = 209;
            this.GroupBox5.TabStop = false;
            this.GroupBox5.Text = "System";
            // 
            // PictureBox1
            // 
            this.PictureBox1.BackgroundImage = global::MXP_A5_VB2010.My.Resources.Resources.new_logo;
            this.PictureBox1.Location = new System.Drawing.Point(86, 652);
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.Size = new System.Drawing.Size(300, 75);
            this.PictureBox1.TabIndex = 210;
            this.PictureBox1.TabStop = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(761, 735);
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.GroupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label49);
            this.Name = "Form1";
            this.Text = "MXP-A5-VB2010";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.GroupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
