namespace MXP_A5_VB2010
{
    public partial class Form1 : global::System.Windows.Forms.Form
    {
        internal virtual global::System.Windows.Forms.Button Btn_InitKernel {
            get
            {
                return _Btn_InitKernel;
            }

            set
            {
                if (_Btn_InitKernel is not null)
                {
                    _Btn_InitKernel.Click -= Btn_InitKernel_Click;
                }

                _Btn_InitKernel = value;
                if (_Btn_InitKernel is not null)
                {
                    _Btn_InitKernel.Click += Btn_InitKernel_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button Btn_ServoOn {
            get
            {
                return _Btn_ServoOn;
            }

            set
            {
                if (_Btn_ServoOn is not null)
                {
                    _Btn_ServoOn.Click -= Btn_ServoOn_Click;
                }

                _Btn_ServoOn = value;
                if (_Btn_ServoOn is not null)
                {
                    _Btn_ServoOn.Click += Btn_ServoOn_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button Btn_ServoOff {
            get
            {
                return _Btn_ServoOff;
            }

            set
            {
                if (_Btn_ServoOff is not null)
                {
                    _Btn_ServoOff.Click -= Btn_ServoOff_Click;
                }

                _Btn_ServoOff = value;
                if (_Btn_ServoOff is not null)
                {
                    _Btn_ServoOff.Click += Btn_ServoOff_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button Btn_Close {
            get
            {
                return _Btn_Close;
            }

            set
            {
                if (_Btn_Close is not null)
                {
                    _Btn_Close.Click -= Btn_Close_Click;
                }

                _Btn_Close = value;
                if (_Btn_Close is not null)
                {
                    _Btn_Close.Click += Btn_Close_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button Btn_Reset {
            get
            {
                return _Btn_Reset;
            }

            set
            {
                if (_Btn_Reset is not null)
                {
                    _Btn_Reset.Click -= Btn_Reset_Click;
                }

                _Btn_Reset = value;
                if (_Btn_Reset is not null)
                {
                    _Btn_Reset.Click += Btn_Reset_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button Btn_Home {
            get
            {
                return _Btn_Home;
            }

            set
            {
                if (_Btn_Home is not null)
                {
                    _Btn_Home.Click -= Btn_Home_Click;
                }

                _Btn_Home = value;
                if (_Btn_Home is not null)
                {
                    _Btn_Home.Click += Btn_Home_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Button Btn_LinearStop {
            get
            {
                return _Btn_LinearStop;
            }

            set
            {
                if (_Btn_LinearStop is not null)
                {
                    _Btn_LinearStop.Click -= Btn_LinearStop_Click;
                }

                _Btn_LinearStop = value;
                if (_Btn_LinearStop is not null)
                {
                    _Btn_LinearStop.Click += Btn_LinearStop_Click;
                }
            }
        }

        internal virtual global::System.Windows.Forms.Timer Timer1 {
            get
            {
                return _Timer1;
            }

            set
            {
                if (_Timer1 is not null)
                {
                    _Timer1.Tick -= Timer1_Tick;
                }

                _Timer1 = value;
                if (_Timer1 is not null)
                {
                    _Timer1.Tick += Timer1_Tick;
                }
            }
        }

        private global::System.Windows.Forms.GroupBox groupBox1 {
            get
            {
                return _groupBox1;
            }

            set
            {
                _groupBox1 = value;
            }
        }

        private global::System.Windows.Forms.TextBox ErrorID_M03 {
            get
            {
                return _ErrorID_M03;
            }

            set
            {
                _ErrorID_M03 = value;
            }
        }

        private global::System.Windows.Forms.TextBox AlarmCode_M03 {
            get
            {
                return _AlarmCode_M03;
            }

            set
            {
                _AlarmCode_M03 = value;
            }
        }

        private global::System.Windows.Forms.TextBox DO_M03 {
            get
            {
                return _DO_M03;
            }

            set
            {
                _DO_M03 = value;
            }
        }

        private global::System.Windows.Forms.TextBox DI_M03 {
            get
            {
                return _DI_M03;
            }

            set
            {
                _DI_M03 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Torque_M03 {
            get
            {
                return _Torque_M03;
            }

            set
            {
                _Torque_M03 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Pos_M03 {
            get
            {
                return _Pos_M03;
            }

            set
            {
                _Pos_M03 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Vel_M03 {
            get
            {
                return _Vel_M03;
            }

            set
            {
                _Vel_M03 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Servo_Status_M03 {
            get
            {
                return _Servo_Status_M03;
            }

            set
            {
                _Servo_Status_M03 = value;
            }
        }

        private global::System.Windows.Forms.Label label28 {
            get
            {
                return _label28;
            }

            set
            {
                _label28 = value;
            }
        }

        private global::System.Windows.Forms.TextBox ErrorID_M02 {
            get
            {
                return _ErrorID_M02;
            }

            set
            {
                _ErrorID_M02 = value;
            }
        }

        private global::System.Windows.Forms.TextBox AlarmCode_M02 {
            get
            {
                return _AlarmCode_M02;
            }

            set
            {
                _AlarmCode_M02 = value;
            }
        }

        private global::System.Windows.Forms.TextBox DO_M02 {
            get
            {
                return _DO_M02;
            }

            set
            {
                _DO_M02 = value;
            }
        }

        private global::System.Windows.Forms.TextBox DI_M02 {
            get
            {
                return _DI_M02;
            }

            set
            {
                _DI_M02 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Torque_M02 {
            get
            {
                return _Torque_M02;
            }

            set
            {
                _Torque_M02 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Pos_M02 {
            get
            {
                return _Pos_M02;
            }

            set
            {
                _Pos_M02 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Vel_M02 {
            get
            {
                return _Vel_M02;
            }

            set
            {
                _Vel_M02 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Servo_Status_M02 {
            get
            {
                return _Servo_Status_M02;
            }

            set
            {
                _Servo_Status_M02 = value;
            }
        }

        private global::System.Windows.Forms.Label label27 {
            get
            {
                return _label27;
            }

            set
            {
                _label27 = value;
            }
        }

        private global::System.Windows.Forms.TextBox ErrorID_M01 {
            get
            {
                return _ErrorID_M01;
            }

            set
            {
                _ErrorID_M01 = value;
            }
        }

        private global::System.Windows.Forms.TextBox AlarmCode_M01 {
            get
            {
                return _AlarmCode_M01;
            }

            set
            {
                _AlarmCode_M01 = value;
            }
        }

        private global::System.Windows.Forms.TextBox DO_M01 {
            get
            {
                return _DO_M01;
            }

            set
            {
                _DO_M01 = value;
            }
        }

        private global::System.Windows.Forms.TextBox DI_M01 {
            get
            {
                return _DI_M01;
            }

            set
            {
                _DI_M01 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Torque_M01 {
            get
            {
                return _Torque_M01;
            }

            set
            {
                _Torque_M01 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Pos_M01 {
            get
            {
                return _Pos_M01;
            }

            set
            {
                _Pos_M01 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Vel_M01 {
            get
            {
                return _Vel_M01;
            }

            set
            {
                _Vel_M01 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Servo_Status_M01 {
            get
            {
                return _Servo_Status_M01;
            }

            set
            {
                _Servo_Status_M01 = value;
            }
        }

        private global::System.Windows.Forms.Label label26 {
            get
            {
                return _label26;
            }

            set
            {
                _label26 = value;
            }
        }

        private global::System.Windows.Forms.Label label25 {
            get
            {
                return _label25;
            }

            set
            {
                _label25 = value;
            }
        }

        private global::System.Windows.Forms.Label label24 {
            get
            {
                return _label24;
            }

            set
            {
                _label24 = value;
            }
        }

        private global::System.Windows.Forms.Label label23 {
            get
            {
                return _label23;
            }

            set
            {
                _label23 = value;
            }
        }

        private global::System.Windows.Forms.TextBox ErrorID_M00 {
            get
            {
                return _ErrorID_M00;
            }

            set
            {
                _ErrorID_M00 = value;
            }
        }

        private global::System.Windows.Forms.Label label22 {
            get
            {
                return _label22;
            }

            set
            {
                _label22 = value;
            }
        }

        private global::System.Windows.Forms.Label label21 {
            get
            {
                return _label21;
            }

            set
            {
                _label21 = value;
            }
        }

        private global::System.Windows.Forms.Label label20 {
            get
            {
                return _label20;
            }

            set
            {
                _label20 = value;
            }
        }

        private global::System.Windows.Forms.Label label19 {
            get
            {
                return _label19;
            }

            set
            {
                _label19 = value;
            }
        }

        private global::System.Windows.Forms.Label label18 {
            get
            {
                return _label18;
            }

            set
            {
                _label18 = value;
            }
        }

        private global::System.Windows.Forms.TextBox AlarmCode_M00 {
            get
            {
                return _AlarmCode_M00;
            }

            set
            {
                _AlarmCode_M00 = value;
            }
        }

        private global::System.Windows.Forms.TextBox DO_M00 {
            get
            {
                return _DO_M00;
            }

            set
            {
                _DO_M00 = value;
            }
        }

        private global::System.Windows.Forms.TextBox DI_M00 {
            get
            {
                return _DI_M00;
            }

            set
            {
                _DI_M00 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Torque_M00 {
            get
            {
                return _Torque_M00;
            }

            set
            {
                _Torque_M00 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Pos_M00 {
            get
            {
                return _Pos_M00;
            }

            set
            {
                _Pos_M00 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Vel_M00 {
            get
            {
                return _Vel_M00;
            }

            set
            {
                _Vel_M00 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Servo_Status_M00 {
            get
            {
                return _Servo_Status_M00;
            }

            set
            {
                _Servo_Status_M00 = value;
            }
        }

        private global::System.Windows.Forms.Label label7 {
            get
            {
                return _label7;
            }

            set
            {
                _label7 = value;
            }
        }

        private global::System.Windows.Forms.Label label49 {
            get
            {
                return _label49;
            }

            set
            {
                _label49 = value;
            }
        }

        private global::System.Windows.Forms.GroupBox groupBox4 {
            get
            {
                return _groupBox4;
            }

            set
            {
                _groupBox4 = value;
            }
        }

        private global::System.Windows.Forms.TextBox REL_ErrorID {
            get
            {
                return _REL_ErrorID;
            }

            set
            {
                _REL_ErrorID = value;
            }
        }

        private global::System.Windows.Forms.Label Label1 {
            get
            {
                return _Label1;
            }

            set
            {
                _Label1 = value;
            }
        }

        private global::System.Windows.Forms.TextBox REL_Error {
            get
            {
                return _REL_Error;
            }

            set
            {
                _REL_Error = value;
            }
        }

        private global::System.Windows.Forms.Label Label2 {
            get
            {
                return _Label2;
            }

            set
            {
                _Label2 = value;
            }
        }

        private global::System.Windows.Forms.TextBox REL_Aborted {
            get
            {
                return _REL_Aborted;
            }

            set
            {
                _REL_Aborted = value;
            }
        }

        private global::System.Windows.Forms.Label label45 {
            get
            {
                return _label45;
            }

            set
            {
                _label45 = value;
            }
        }

        private global::System.Windows.Forms.TextBox REL_Active {
            get
            {
                return _REL_Active;
            }

            set
            {
                _REL_Active = value;
            }
        }

        private global::System.Windows.Forms.Label label46 {
            get
            {
                return _label46;
            }

            set
            {
                _label46 = value;
            }
        }

        private global::System.Windows.Forms.TextBox REL_Busy {
            get
            {
                return _REL_Busy;
            }

            set
            {
                _REL_Busy = value;
            }
        }

        private global::System.Windows.Forms.Label label47 {
            get
            {
                return _label47;
            }

            set
            {
                _label47 = value;
            }
        }

        private global::System.Windows.Forms.TextBox REL_Done {
            get
            {
                return _REL_Done;
            }

            set
            {
                _REL_Done = value;
            }
        }

        private global::System.Windows.Forms.Label label48 {
            get
            {
                return _label48;
            }

            set
            {
                _label48 = value;
            }
        }

        private global::System.Windows.Forms.TextBox ABS_ErrorID {
            get
            {
                return _ABS_ErrorID;
            }

            set
            {
                _ABS_ErrorID = value;
            }
        }

        private global::System.Windows.Forms.Label label42 {
            get
            {
                return _label42;
            }

            set
            {
                _label42 = value;
            }
        }

        private global::System.Windows.Forms.TextBox ABS_Error {
            get
            {
                return _ABS_Error;
            }

            set
            {
                _ABS_Error = value;
            }
        }

        private global::System.Windows.Forms.Label label41 {
            get
            {
                return _label41;
            }

            set
            {
                _label41 = value;
            }
        }

        private global::System.Windows.Forms.TextBox ABS_Aborted {
            get
            {
                return _ABS_Aborted;
            }

            set
            {
                _ABS_Aborted = value;
            }
        }

        private global::System.Windows.Forms.Label label40 {
            get
            {
                return _label40;
            }

            set
            {
                _label40 = value;
            }
        }

        private global::System.Windows.Forms.TextBox ABS_Active {
            get
            {
                return _ABS_Active;
            }

            set
            {
                _ABS_Active = value;
            }
        }

        private global::System.Windows.Forms.Label label39 {
            get
            {
                return _label39;
            }

            set
            {
                _label39 = value;
            }
        }

        private global::System.Windows.Forms.TextBox ABS_Busy {
            get
            {
                return _ABS_Busy;
            }

            set
            {
                _ABS_Busy = value;
            }
        }

        private global::System.Windows.Forms.Label label38 {
            get
            {
                return _label38;
            }

            set
            {
                _label38 = value;
            }
        }

        private global::System.Windows.Forms.TextBox ABS_Done {
            get
            {
                return _ABS_Done;
            }

            set
            {
                _ABS_Done = value;
            }
        }

        private global::System.Windows.Forms.Label label37 {
            get
            {
                return _label37;
            }

            set
            {
                _label37 = value;
            }
        }

        private global::System.Windows.Forms.Button Btn_Absolute {
            get
            {
                return _Btn_Absolute;
            }

            set
            {
                if (_Btn_Absolute is not null)
                {
                    _Btn_Absolute.Click -= Btn_Absolute_Click;
                }

                _Btn_Absolute = value;
                if (_Btn_Absolute is not null)
                {
                    _Btn_Absolute.Click += Btn_Absolute_Click;
                }
            }
        }

        private global::System.Windows.Forms.Button Btn_Relative {
            get
            {
                return _Btn_Relative;
            }

            set
            {
                if (_Btn_Relative is not null)
                {
                    _Btn_Relative.Click -= Btn_Relative_Click;
                }

                _Btn_Relative = value;
                if (_Btn_Relative is not null)
                {
                    _Btn_Relative.Click += Btn_Relative_Click;
                }
            }
        }

        private global::System.Windows.Forms.TextBox Rel_Axis {
            get
            {
                return _Rel_Axis;
            }

            set
            {
                _Rel_Axis = value;
            }
        }

        private global::System.Windows.Forms.TextBox Rel_Velocity {
            get
            {
                return _Rel_Velocity;
            }

            set
            {
                _Rel_Velocity = value;
            }
        }

        private global::System.Windows.Forms.TextBox Rel_Position {
            get
            {
                return _Rel_Position;
            }

            set
            {
                _Rel_Position = value;
            }
        }

        private global::System.Windows.Forms.Label label4 {
            get
            {
                return _label4;
            }

            set
            {
                _label4 = value;
            }
        }

        private global::System.Windows.Forms.Label label5 {
            get
            {
                return _label5;
            }

            set
            {
                _label5 = value;
            }
        }

        private global::System.Windows.Forms.Label label6 {
            get
            {
                return _label6;
            }

            set
            {
                _label6 = value;
            }
        }

        private global::System.Windows.Forms.TextBox Abs_Axis {
            get
            {
                return _Abs_Axis;
            }

            set
            {
                _Abs_Axis = value;
            }
        }

        private global::System.Windows.Forms.TextBox Abs_Velocity {
            get
            {
                return _Abs_Velocity;
            }

            set
            {
                _Abs_Velocity = value;
            }
        }

        private global::System.Windows.Forms.TextBox Abs_Positon {
            get
            {
                return _Abs_Positon;
            }

            set
            {
                _Abs_Positon = value;
            }
        }

        private global::System.Windows.Forms.Label label3 {
            get
            {
                return _label3;
            }

            set
            {
                _label3 = value;
            }
        }

        private global::System.Windows.Forms.Label Label8 {
            get
            {
                return _Label8;
            }

            set
            {
                _Label8 = value;
            }
        }

        private global::System.Windows.Forms.Label Label9 {
            get
            {
                return _Label9;
            }

            set
            {
                _Label9 = value;
            }
        }

        private global::System.Windows.Forms.GroupBox groupBox2 {
            get
            {
                return _groupBox2;
            }

            set
            {
                _groupBox2 = value;
            }
        }

        private global::System.Windows.Forms.Label label13 {
            get
            {
                return _label13;
            }

            set
            {
                _label13 = value;
            }
        }

        private global::System.Windows.Forms.Label label12 {
            get
            {
                return _label12;
            }

            set
            {
                _label12 = value;
            }
        }

        private global::System.Windows.Forms.Label label11 {
            get
            {
                return _label11;
            }

            set
            {
                _label11 = value;
            }
        }

        private global::System.Windows.Forms.Label label10 {
            get
            {
                return _label10;
            }

            set
            {
                _label10 = value;
            }
        }

        private global::System.Windows.Forms.Label Label14 {
            get
            {
                return _Label14;
            }

            set
            {
                _Label14 = value;
            }
        }

        private global::System.Windows.Forms.Label Label15 {
            get
            {
                return _Label15;
            }

            set
            {
                _Label15 = value;
            }
        }

        private global::System.Windows.Forms.Button MC_STOP_M03 {
            get
            {
                return _MC_STOP_M03;
            }

            set
            {
                if (_MC_STOP_M03 is not null)
                {
                    _MC_STOP_M03.Click -= MC_STOP_M03_Click;
                }

                _MC_STOP_M03 = value;
                if (_MC_STOP_M03 is not null)
                {
                    _MC_STOP_M03.Click += MC_STOP_M03_Click;
                }
            }
        }

        private global::System.Windows.Forms.Button Btn_Velocity_Plus_M03 {
            get
            {
                return _Btn_Velocity_Plus_M03;
            }

            set
            {
                if (_Btn_Velocity_Plus_M03 is not null)
                {
                    _Btn_Velocity_Plus_M03.Click -= Btn_Velocity_Plus_M03_Click;
                }

                _Btn_Velocity_Plus_M03 = value;
                if (_Btn_Velocity_Plus_M03 is not null)
                {
                    _Btn_Velocity_Plus_M03.Click += Btn_Velocity_Plus_M03_Click;
                }
            }
        }
    }
}
