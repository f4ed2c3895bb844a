namespace SelsaVan
{
    // Slots of the setup wizard's level arrays (ObjectData / FileLoadData, _Object.cs). Each member's
    // value is the LEVEL_n slot its name fills: the slot PanelWizardMain.CheckFrameUsb stores the
    // object's reply into, the slot the pages read, and the slot the .cfg reader (WizardPanel.xaml.cs)
    // files the "Name : value" line under. Members ending in _L are the L7C layout, PHOX_ the PHOX
    // layout; where two layouts share a name, both members hold their own slot.

    /// <summary>
    /// Write_Mark_Section[] / "Level 0n" sections of the .cfg file (PanelWizardMain.cs SavetoFile).
    /// </summary>
    enum eWizardPageIndex { DRIVE = 0, MOTOR = 1, CONTROLMODE = 2, REFERENCE = 3, GENERAL = 4, IO = 5, HOMING = 6 }

    /// <summary>
    /// LEVEL_0: the selected drive model's name.
    /// </summary>
    enum EDriverChoiceList_L7 { EDriverChoice = 0 }

    /// <summary>
    /// LEVEL_1 (drive selection). Slot 1 holds the model code (written by literal index).
    /// </summary>
    enum eDriveIndex { USB_STATUS = 0, FAMILY = 2, SW_VERSION = 3, BOOT_VERSION = 4, FPGA_VERSION = 5, RATED_CURRENT = 6,
            NODE_ADDREESS = 7, USERNAME = 8
    }

    /// <summary>
    /// LEVEL_2 (motor and encoder). Slot 27 (ABS encoder configuration) is written by literal index.
    /// Slots 29 to 31 are the linear motor's (L7NH table) or the PHOX encoder settings.
    /// </summary>
    enum eMotorIndex { MOTOR_SETUP = 0, MOTOR_ID = 1, ENCODER_TYPE_IDX = 2, ENCODER_RESOLUTION_IDX = 3, MANUFACTURE = 4,
            MODEL = 5, TYPE = 6, NUMBER_POLES = 7, RATED_CURRENT = 8, MAX_CURRENT = 9, RATED_SPEED = 10, MAX_SPEED = 11,
            INERTIA_MASS = 12, TORQUE_CONSTANT = 13, PHASE_RESISTANCE = 14, PHASE_INDUCTANCE = 15, TN_1 = 16, TN_2 = 17,
            HALL_OFFSET = 18, MAGNETIC_POLE_PITCH = 19, LINEAR_SCALE_RESOLUTION = 20, COMMUNICATION_METHOD = 21,
            COMMUNICATION_CURRENT = 22, COMMUNICATION_TIME = 23, ENCODER_TYPE_L_IDX = 24, ENCODER_RESOLUTION_L_IDX = 25,
            GRATING_PERIOD = 26, LINEAR_MOTOR = 28, SENSOR_BORD_DISTANCE = 29, MOVER_LENGTH = 30,
            PHOX_MECONFIGURATION = 29, PHOX_LOADENCODER_TYPE = 30, PHOX_LOADENCODER_CONFIGURATION = 31
    }

    /// <summary>
    /// LEVEL_3 (control mode).
    /// </summary>
    enum eCompensIndex { CONTROL_MODE = 0 }

    /// <summary>
    /// LEVEL_4 (reference inputs). Slots 2 and 3 are not used.
    /// </summary>
    enum eCommandIndex { COORDINATE_SEL = 0, COMMAND_BAUD_RATE = 1, START_INDEX_NUMBER = 4, INDEX_BUFFER_MODE = 5,
            PULS_INPUT_LOGIC = 6, PULS_INPUT_FILETER = 7, PCLEAR_MODE = 8, ANALOG_TORQUE_CMD_SCALE = 9,
            ANALOG_TORQUE_CMD_OFFSET = 10, ANALOG_TORQUE_CMD_FILTER = 11, VEL_LIMIT_FUNC_SEL = 12, VEL_LIMIT_RIMIT_VALUE = 13,
            ANALOG_VEL_OVERRIDE_EN = 14, ANALOG_VELOCITY_CMD_SCALE = 15, ANALOG_VELOCITY_CMD_OFFSET = 16,
            ANALOG_VELOCITY_CMD_FILTER = 17, ANALOG_VELOCITY_CMD_CLAMP_LEVEL = 18, VELOCITY_CMD_SWITCH_SEL = 19,
            MULTIOP_SPEED_1 = 20, MULTIOP_SPEED_2 = 21, MULTIOP_SPEED_3 = 22, MULTIOP_SPEED_4 = 23, MULTIOP_SPEED_5 = 24,
            MULTIOP_SPEED_6 = 25, MULTIOP_SPEED_7 = 26, MULTIOP_SPEED_8 = 27, IOUT_CONFIGURATION = 28
    }

    /// <summary>
    /// LEVEL_5 (general). The L7C layout (electronic gear in 1 to 10) moves the common settings up by
    /// eight and the in-position/speed signals up by six. The torque limit values are written by
    /// literal index.
    /// </summary>
    enum eGeneralIndex { ROTATION_DIRECTION_SEL = 0,
            ELECTRIC_GEAR_NUMERATOR_1 = 1, ELECTRIC_GEAR_NUMERATOR_2 = 2, ELECTRIC_GEAR_NUMERATOR_3 = 3,
            ELECTRIC_GEAR_NUMERATOR_4 = 4, ELECTRIC_GEAR_DENOMINATOR_1 = 5, ELECTRIC_GEAR_DENOMINATOR_2 = 6,
            ELECTRIC_GEAR_DENOMINATOR_3 = 7, ELECTRIC_GEAR_DENOMINATOR_4 = 8, ELECTRIC_GEAR_MODE = 9, ELECTRIC_GEAR_OFFSET = 10,
            MOTOR_REVOLUTION = 1, SHAFT_REVOLUTION = 2,
            ENCODER_OUTPUT_PULSE_L = 11, ENCODER_OUTPUT_PULSE = 3, ENCODER_OUTPUT_MODE_L = 12, ENCODER_OUTPUT_MODE = 4,
            EMERGENCY_STOP_CONFIGURATION_L = 13, EMERGENCY_STOP_CONFIGURATION = 5, EMERGENCY_STOP_TORQUE_L = 14,
            EMERGENCY_STOP_TORQUE = 6, DYNAMIC_BRAKE_CONTROL_MODE_L = 15, DYNAMIC_BRAKE_CONTROL_MODE = 7,
            PWM_OFF_DELAY_TIME_L = 16, PWM_OFF_DELAY_TIME = 8, BRAKE_OUTPUT_SPEED_L = 17, BRAKE_OUTPUT_SPEED = 9,
            BRAKE_OUTPUT_DELAY_TIME_L = 18, BRAKE_OUTPUT_DELAY_TIME = 10, TORQUE_LIMIT_FUNCTION = 11,
            TORQUE_LIMIT_FUNCTION_SELECT = 19, ANALOG_TORQUE_LIMIT_SCALE_L = 28, ANALOG_TORQUE_LIMIT_SCALE = 22,
            ANALOG_TORQUE_LIMIT_OFFSET_L = 29, ANALOG_TORQUE_LIMIT_OFFSET = 23, INPOS1_OUTPUT_RANGE_L = 30,
            INPOS1_OUTPUT_RANGE = 24, INPOS1_OUTPUT_TIME_L = 31, INPOS1_OUTPUT_TIME = 25, INPOS2_OUTPUT_RANGE_L = 32,
            INPOS2_OUTPUT_RANGE = 26, ZSPD_OUTPUT_RANGE_L = 33, ZSPD_OUTPUT_RANGE = 27, TGON_OUTPUT_RANGE_L = 34,
            TGON_OUTPUT_RANGE = 28, INSPD_OUTPUT_RANGE_L = 35, INSPD_OUTPUT_RANGE = 29
    }

    /// <summary>
    /// LEVEL_6 (I/O). Inputs start at 0 on every model; outputs sit at 16 (10 on L7C, 4 on PHOX), the
    /// analog monitor at 26 (10 on PHOX).
    /// </summary>
    enum eIO_DIO_AI_Index { DI1 = 0, DI2 = 1, DI3 = 2, DI4 = 3, DI5 = 4, DI6 = 5, DI7 = 6, DI8 = 7, DI9 = 8, DI10 = 9,
            DI11 = 10, DI12 = 11, DI13 = 12, DI14 = 13, DI15 = 14, DI16 = 15,
            DO1_L = 10, PHOX_DO1_L = 4, DO1 = 16, DO2_L = 11, PHOX_DO2_L = 5, DO2 = 17, DO3_L = 12, PHOX_DO3_L = 6, DO3 = 18,
            DO4_L = 13, PHOX_DO4_L = 7, DO4 = 19, DO5_L = 14, DO5 = 20, DO6 = 21, DO7 = 22, DO8 = 23,
            PHOX_DO_BIT_MASK = 8, DO_BIT_MASK = 24, PHOX_PHYSICAL_OUTPUT = 9, PHYSICAL_OUTPUT = 25,
            PHOX_AI1_MODE = 10, AI1_MODE = 26, PHOX_AI1_SOURCE = 11, PHOX_AI2_SOURCE = 14, AI1_SOURCE = 27, AI2_SOURCE = 30,
            PHOX_AI1_OFFSET = 12, PHOX_AI2_OFFSET = 15, AI1_OFFSET = 28, AI2_OFFSET = 31,
            PHOX_AI1_SCALE = 13, PHOX_AI2_SCALE = 16, AI1_SCALE = 29, AI2_SCALE = 32, PHOX_AI_FUNC_SEL = 17
    }

    /// <summary>
    /// Which analog input block of a .cfg file is being read ("Source", "Offset", "Scale" repeat per
    /// input; the reader counts from 1).
    /// </summary>
    enum eIO_DIO_AI_Param_Index { AIN1 = 1, AIN2 = 2 }

    /// <summary>
    /// LEVEL_7 (homing). Slot 0 holds the position in Object.Homing_method (or L7MMT_Homing_method).
    /// </summary>
    enum eHommingIndex { HOMEMETHOD = 0, SWITCH_SEARCH_VEL = 1, MARKER_SEARCH_VEL = 2, ACCELERATION = 3, HOME_OFFSET = 4,
            QUICKSTOP_DECELARATION = 5, TORQUE_LIMIT = 6, DURATION_TIME = 7, MOVE_HOMEOFFSET = 8
    }
}
