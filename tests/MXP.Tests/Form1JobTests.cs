/*
 * Each test opens Form1 through Form1Driver, starts the kernel, usually powers the servos, then
 * clicks the form's buttons, types into its boxes and waits on the monitor boxes that the form's
 * timer refreshes. Started is the common set-up and WriteParameter the common parameter write;
 * both go through the same controls a user would. Assertions compare the boxes' texts as strings,
 * so numbers must match the form's own formatting exactly. Each driver is disposed at the end of
 * its block, which closes the form.
 */
using System.IO;
using System.Linq;
using Xunit;
using MXP_A5_VB2010;

namespace MXP.Tests
{
    /// <summary>
    /// One test a job of Form1, driven through its own buttons, timer and boxes against the
    /// motion kernel's stand-in.
    /// </summary>
    public class Form1JobTests
    {
        /// <summary>
        /// Suffixes of the per-axis control names; "Readstatus_" + "M03" names the status box of
        /// the fourth axis.
        /// </summary>
        private static readonly string[] Axes = { "M00", "M01", "M02", "M03" };

        /// <summary>
        /// With servoOn it clicks Btn_ServoOn and then pumps until M03's status reads Standstill
        /// before handing the form over.
        /// </summary>
        private static Form1Driver Started(bool servoOn = true)
        {
            var ui = new Form1Driver();
            ui.InitKernel();
            if (servoOn)
            {
                ui.Click("Btn_ServoOn");
                ui.WaitFor("Readstatus_M03", "Standstill");
            }
            return ui;
        }

        /// <summary>
        /// Type converts with the invariant culture, so 50000 arrives as "50000"; index is passed
        /// as typed, a hex string such as "607D".
        /// </summary>
        private static void WriteParameter(Form1Driver ui, int slave, string index, int sub, int bytes, long data)
        {
            ui.Type("Param_Slave_No", slave);
            ui.Type("Param_Index", index);
            ui.Type("Param_Sub_Index", sub);
            ui.Type("Param_Num_Of_Bytes", bytes);
            ui.Type("Param_Data_To_Write", data);
            ui.Click("Btn_Param_Write");
        }

        [Fact]
        public void InitKernel_RunsTheKernelFillsTheDefaultsAndStartsTheMonitor()
        {
            using var ui = new Form1Driver();
            ui.InitKernel();
            Assert.Contains(ui.Messages, m => m.Contains("Kernel Load Success"));
            Assert.Equal(new[] { "333333", "500000", "0", "333333", "-500000", "0", "333333", "100" },
                new[] { "Abs_Velocity", "Abs_Positon", "Abs_Axis", "Rel_Velocity", "Rel_Position", "Rel_Axis", "Jog_Velocity", "Jog_ADec" }.Select(ui.Text));
            // The servos are still off here, so a running monitor shows M00 as Disabled rather
            // than Standstill.
            ui.WaitFor("Readstatus_M00", "Disabled");
        }

        [Fact]
        public void CloseKernel_ByButtonAndByClosingTheForm()
        {
            using (var ui = Started())
            {
                ui.Click("Btn_Close");
                Assert.Contains(ui.Messages, m => m.Contains("Kernel Close Success"));
                Assert.All(Axes, a => Assert.Equal("Power Off", ui.Text("Servo_Status_" + a)));
                Assert.Equal(0, Form1.MXP_GetKernelStatus());
            }
            // The second case skips the servo and closes the form itself rather than clicking
            // Btn_Close; the kernel status must still fall to 0.
            using (var ui = Started(servoOn: false))
            {
                ui.Form.Close();
                Assert.Equal(0, Form1.MXP_GetKernelStatus());
            }
        }

        [Fact]
        public void ServoOnAndOff_PowersAllFourAxes()
        {
            using var ui = Started();
            Assert.All(Axes, a => ui.WaitFor("Servo_Status_" + a, "Power On"));
            ui.Click("Btn_ServoOff");
            Assert.All(Axes, a => ui.WaitFor("Servo_Status_" + a, "Power Off"));
            Assert.All(Axes, a => ui.WaitFor("Readstatus_" + a, "Disabled"));
        }

        [Fact]
        public void Reset_ClearsAnErrorStopAndItsAlarm()
        {
            using var ui = Started();
            WriteParameter(ui, 0, "607D", 2, 4, 50000);   // positive software limit of axis 0
            // With the positive limit at 50000 the plus jog runs into it, so the axis halts at
            // exactly 50000 with POT set and an error stop.
            ui.Click("Btn_Velocity_Plus_M00");
            ui.WaitFor("Readstatus_M00", "ERROR STOP");
            Assert.Equal("50000", ui.Text("Pos_M00"));
            // The alarm code reaches its box on a later timer tick than the status, so the test
            // waits for it rather than asserting at once.
            ui.WaitUntil("AlarmCode_M00", t => t != "0" && t != "", "an alarm code");
            Assert.DoesNotContain(ui.Text("ErrorID_M00"), new[] { "", "0" });
            Assert.Equal("1", ui.Text("POT_M00"));
            ui.Click("Btn_Reset");
            ui.WaitFor("Readstatus_M00", "Standstill");
            ui.WaitFor("AlarmCode_M00", "0");
            Assert.Equal("0", ui.Text("ErrorID_M00"));
        }

        [Fact]
        public void Home_ReferencesAllFourAxesAtZero()
        {
            using var ui = Started();
            // Moving to 1000 first leaves the axis off zero, so the zero positions checked after
            // homing come from the homing itself.
            ui.Type("Abs_Positon", 1000);
            ui.Type("Abs_Velocity", 100000);
            ui.Click("Btn_Absolute");
            ui.WaitFor("ABS_Done", "1");
            ui.Click("Btn_Home");
            ui.WaitFor("Readstatus_M00", "Homing");
            Assert.All(Axes, a => ui.WaitFor("HOME_" + a, "1"));
            Assert.All(Axes, a => Assert.Equal("0", ui.Text("Pos_" + a)));
            Assert.All(Axes, a => Assert.Equal("Standstill", ui.Text("Readstatus_" + a)));
        }

        [Fact]
        public void AbsoluteMove_ShowsItsProgressAndItsError()
        {
            using var ui = Started();
            ui.Click("Btn_Absolute");
            ui.WaitFor("ABS_Busy", "1");
            Assert.Equal("1", ui.Text("ABS_Active"));
            Assert.Equal("DiscreteMotion", ui.Text("Readstatus_M00"));
            Assert.Equal("333333", ui.Text("Vel_M00"));
            ui.WaitFor("Pos_M00", "500000");
            ui.WaitFor("ABS_Done", "1");
            Assert.Equal("0", ui.Text("ABS_Busy"));
            Assert.Equal("0", ui.Text("ABS_Error"));

            // With the servo off the absolute move fails: ABS_Error turns 1 with ErrorID 2, and
            // the position stays at the 500000 reached before.
            ui.Click("Btn_ServoOff");
            ui.Click("Btn_Absolute");
            ui.WaitFor("ABS_Error", "1");
            Assert.Equal("2", ui.Text("ABS_ErrorID"));
            Assert.Equal("500000", ui.Text("Pos_M00"));
        }

        [Fact]
        public void RelativeMove_MovesByTheDistanceAndAbortsTheAbsoluteMove()
        {
            using var ui = Started();
            // A target of 9000000 keeps the absolute move busy long enough for the relative move
            // to start while it runs and abort it.
            ui.Type("Abs_Positon", 9000000);
            ui.Click("Btn_Absolute");
            ui.WaitFor("ABS_Busy", "1");
            ui.Type("Rel_Velocity", 1000000);
            ui.Type("Rel_Position", -100000);
            string from = ui.Text("Pos_M00");
            ui.Click("Btn_Relative");
            ui.WaitFor("ABS_Aborted", "1");
            ui.WaitFor("REL_Done", "1");
            Assert.Equal("0", ui.Text("REL_Busy"));
            float start = float.Parse(from), end = float.Parse(ui.Text("Pos_M00"));
            // Worked range: -100000 up to -100000 + 66666.6 = -33333.4, allowing up to 0.2 s of
            // the absolute move at 333333 per second.
            Assert.InRange(end - start, -100000, -100000 + 333333 * 0.2f);   // plus what the absolute move ran meanwhile
        }

        [Fact]
        public void JogAndStop_EachAxisBothWays()
        {
            using var ui = Started();
            foreach (string a in Axes)
            {
                ui.Click("Btn_Velocity_Plus_" + a);
                ui.WaitFor("Vel_" + a, "333333");
                Assert.Equal("ContinuousMotion", ui.Text("Readstatus_" + a));
                ui.Click("MC_STOP_" + a);
                ui.WaitFor("Readstatus_" + a, "Standstill");
                Assert.Equal("0", ui.Text("Vel_" + a));
                ui.Click("Btn_Velocity_Minus_" + a);
                ui.WaitFor("Vel_" + a, "-333333");
                ui.Click("MC_STOP_" + a);
                ui.WaitFor("Readstatus_" + a, "Standstill");
            }
        }

        private static void LinearPoints(Form1Driver ui)
        {
            // Points 1 to 3 at X = 100000, 20000 and 300000; Y, Z and U add 1, 2 and 3, so each
            // axis's end position tells the axes apart.
            foreach (var (row, x) in new[] { ("1", 100000), ("2", 20000), ("3", 300000) })
            {
                ui.Type("LIN_X" + row, x);
                ui.Type("LIN_Y" + row, x + 1);
                ui.Type("LIN_Z" + row, x + 2);
                ui.Type("LIN_U" + row, x + 3);
                ui.Type("LIN_VEL" + row, 400000);
            }
        }

        [Fact]
        public void LinearInterpolation_OnceEndsAtTheLastPointAndRepeatGoesOn()
        {
            using var ui = Started();
            LinearPoints(ui);
            // Only rows 1 and 2 are ticked, so a single run ends at point 2, which is why the
            // positions expected are 20000 to 20003.
            ui.Check("Linear_Check1");
            ui.Check("Linear_Check2");
            ui.Click("LinearAbsoluteRun");
            ui.WaitFor("Readstatus_M00", "SynchronizedMotion");
            ui.WaitFor("Readstatus_M03", "Standstill");
            Assert.Equal(new[] { "20000", "20001", "20002", "20003" }, Axes.Select(a => ui.Text("Pos_" + a)));
            // Pumping a further 300 ms and still reading Standstill shows the single run did not
            // start again.
            ui.Pump(300);
            Assert.Equal("Standstill", ui.Text("Readstatus_M00"));

            ui.Check("Repeat_Check");
            ui.Click("LinearAbsoluteRun");
            for (int leg = 0; leg < 2; leg++)   // out to point 1 and back toward point 2, twice
            {
                // Thresholds of 80000 and 40000 lie between the two points, 100000 and 20000, so
                // each wait passes once the axis is well on its way.
                ui.WaitUntil("Pos_M00", t => float.Parse(t) > 80000, "near point 1");
                ui.WaitUntil("Pos_M00", t => float.Parse(t) < 40000, "near point 2");
            }
        }

        [Fact]
        public void LinearStop_StopsTheRepeatedInterpolation()
        {
            using var ui = Started();
            LinearPoints(ui);
            ui.Check("Linear_Check1");
            // Rows 1 and 3 with repeat ticked give a motion that keeps going until Btn_LinearStop
            // ends it.
            ui.Check("Linear_Check3");
            ui.Check("Repeat_Check");
            ui.Click("LinearAbsoluteRun");
            ui.WaitFor("Readstatus_M00", "SynchronizedMotion");
            ui.Click("Btn_LinearStop");
            Assert.All(Axes, a => ui.WaitFor("Readstatus_" + a, "Standstill"));
            string stopped = ui.Text("Pos_M00");
            ui.Pump(300);
            // An unchanged position after 300 ms shows the stop also ended the repeat, not just
            // the current segment.
            Assert.Equal(stopped, ui.Text("Pos_M00"));
            Assert.Equal("Standstill", ui.Text("Readstatus_M00"));
        }

        [Fact]
        public void Parameters_WrittenReadAndKeptBySave()
        {
            // Deleting the file before and after means the second session can only read the value
            // back if PSave wrote it.
            File.Delete("MXP_SoftMotion.par");
            try
            {
                using (var ui = Started(servoOn: false))
                {
                    WriteParameter(ui, 2, "2000", 3, 4, 123456);
                    ui.Click("Btn_Param_Read");
                    ui.WaitFor("Param_Data_Receive", "123456");
                    ui.Click("Btn_Param_PSave");
                    ui.Click("Btn_Close");
                }
                using (var ui = Started(servoOn: false))
                {
                    ui.Type("Param_Slave_No", 2);
                    ui.Type("Param_Index", "2000");
                    ui.Type("Param_Sub_Index", 3);
                    // Reading 2 bytes of the saved 4-byte value gives its low word: 123456 &
                    // 0xFFFF = 57920.
                    ui.Type("Param_Num_Of_Bytes", 2);
                    ui.Click("Btn_Param_Read");
                    ui.WaitFor("Param_Data_Receive", (123456 & 0xFFFF).ToString());
                }
            }
            finally
            {
                File.Delete("MXP_SoftMotion.par");
            }
        }

        [Fact]
        public void Monitor_ShowsEachAxisFromTheKernel()
        {
            using var ui = Started();
            WriteParameter(ui, 1, "60FE", 1, 4, 5);   // digital outputs of axis 1
            ui.WaitFor("DO_M01", "5");
            // DO_M01 shows 5 while DO_M00 stays 0, so the monitor fills each axis's boxes from
            // that axis alone.
            Assert.Equal("0", ui.Text("DO_M00"));
            ui.Click("Btn_Velocity_Minus_M02");
            ui.WaitFor("Vel_M02", "-333333");
            // After the minus jog the position box must already be below zero.
            Assert.True(float.Parse(ui.Text("Pos_M02")) < 0);
            ui.Click("Btn_Home");
            // Home is clicked while M02 is still jogging, and the test waits for HOME_M00 to show
            // 1.
            ui.WaitFor("HOME_M00", "1");
        }
    }
}
