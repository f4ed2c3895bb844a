/*
 * Builds the lists of trace signals that can be chosen on this panel, and moves queued channel
 * samples into its charts. FillList appends one code-and-label item per signal. It picks Korean,
 * Chinese or English labels from ParserFile.Culture, but every language gets the same codes in the
 * same order. Per-channel entries are added only for the channel it is asked about. OnNewData_1
 * and OnNewData_2 have identical bodies: each schedules work on the UI dispatcher that, under the
 * shared lockObj, drains one channel's queue in dataLogCh into that channel's series. That work
 * then advances the channel's running sample index in nX and slides the chart's X window to follow
 * the newest data. Samples move only if the channel is flagged in bIsCfgChConfigured and its queue
 * holds data when the dispatched work runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Timers;
using Abt.Controls.SciChart.Model.DataSeries;
using Abt.Controls.SciChart.Visuals.Axes;
using Abt.Controls.SciChart.Visuals.RenderableSeries;
using System.Windows.Threading;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.ChartModifiers;
using MessageBox = System.Windows.MessageBox;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelTraceSciChart.xaml
    /// </summary>
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        /// <summary>
        /// Appends the signal choices to l1 without clearing it, so calling it twice on one list
        /// yields every code twice, and a null l1 throws at the first Add. Each branch adds 125
        /// fixed items plus four, one or none of codes 250 to 253, depending on ch: 129 items for
        /// ch 0, 126 for ch 1 to 4, and 125 for any other ch. The culture changes only the label
        /// text, so a code picked under one language names the same signal under another.
        /// </summary>
        private void FillList(List<ComboboxItem> l1, bool flag, int ch)
        {
            // The culture string is matched exactly and case-sensitively. Only "ko-KR" and "zh-CN"
            // have their own branches; any other value, including null, falls to the English
            // default.
            switch (ParserFile.Culture)
            {
                case "ko-KR":
                    {
                        // Code 255 is always the first item. When flag is true it is labelled "Not
                        // Selected"; otherwise it gets the Korean label for the false case. The
                        // code stays 255 either way, so only its text depends on flag.
                        if (flag == true) l1.Add(new ComboboxItem(255, "Not Selected"));
                        else l1.Add(new ComboboxItem(255, "즉시 트리거"));
                        // Codes 0 to 27 form an unbroken run of measured quantities with units in
                        // each label's brackets. The labels in this branch are Korean, and each
                        // code matches the same position in the other two branches.
                        l1.Add(new ComboboxItem(0, "현재 속도 [rpm, mm/s]"));
                        l1.Add(new ComboboxItem(1, "지령 속도 [rpm, mm/s]"));
                        l1.Add(new ComboboxItem(2, "속도 오차 [rpm, mm/s]"));
                        l1.Add(new ComboboxItem(3, "현재 토크 [%]"));
                        l1.Add(new ComboboxItem(4, "지령 토크 [%]"));
                        l1.Add(new ComboboxItem(5, "위치 오차 [pulse]"));
                        l1.Add(new ComboboxItem(6, "누적 과부하 [%]"));
                        l1.Add(new ComboboxItem(7, "DC Link 전압 V]"));
                        l1.Add(new ComboboxItem(8, "누적 회생 과부하 [%]"));
                        l1.Add(new ComboboxItem(9, "엔코더 싱글턴 데이터 [pulse]"));
                        l1.Add(new ComboboxItem(10, "관성비 [%]"));
                        l1.Add(new ComboboxItem(11, "실제 위치 오차값 [UU]"));
                        l1.Add(new ComboboxItem(12, "드라이브 온도1 [°C]"));
                        l1.Add(new ComboboxItem(13, "드라이브 온도2 [°C]"));
                        l1.Add(new ComboboxItem(14, "엔코더 온도 [°C]"));
                        l1.Add(new ComboboxItem(15, "홀센서 신호"));
                        l1.Add(new ComboboxItem(16, "U상 전류 [A]"));
                        l1.Add(new ComboboxItem(17, "V상 전류 [A]"));
                        l1.Add(new ComboboxItem(18, "W상 전류 [A]"));
                        l1.Add(new ComboboxItem(19, "실제 위치값 [UU]"));
                        l1.Add(new ComboboxItem(20, "요구 위치값 [UU]"));
                        l1.Add(new ComboboxItem(21, "위치 명령 속도 [rpm, mm/s]"));
                        l1.Add(new ComboboxItem(22, "U상 홀센서 신호"));
                        l1.Add(new ComboboxItem(23, "V상 홀센서 신호"));
                        l1.Add(new ComboboxItem(24, "W상 홀센서 신호"));
                        l1.Add(new ComboboxItem(25, "설정된 모터 위상각"));
                        l1.Add(new ComboboxItem(26, "홀 위상각"));
                        l1.Add(new ComboboxItem(27, "전기각"));
                        // Numbering jumps from 27 to 32, so codes 28 to 31 are never offered.
                        // Codes 32 to 44 follow without gaps, and several keep English labels even
                        // in this branch.
                        l1.Add(new ComboboxItem(32, "좌측 센서 위치값"));
                        l1.Add(new ComboboxItem(33, "우측 센서 위치값"));
                        l1.Add(new ComboboxItem(34, "센서간 위치 오차값"));
                        l1.Add(new ComboboxItem(35, "센서 내부 위치값"));
                        l1.Add(new ComboboxItem(36, "좌측 센서 유효성"));
                        l1.Add(new ComboboxItem(37, "우측 센서 유효성"));
                        l1.Add(new ComboboxItem(38, "좌측 센서 싱글턴 데이터"));
                        l1.Add(new ComboboxItem(39, "좌측 센서 싱글턴 데이터"));
                        l1.Add(new ComboboxItem(40, "LMS READY"));
                        l1.Add(new ComboboxItem(41, "Reserved 1(LMS StateMachine)"));
                        l1.Add(new ComboboxItem(42, "ROS"));
                        l1.Add(new ComboboxItem(43, "Reserved 3(Left Sensor Valid Raw)"));
                        l1.Add(new ComboboxItem(44, "Reserved 4(Right Sensor Valid Raw)"));
                        // Between 45 and 99, only 54 and 55 are offered.
                        l1.Add(new ComboboxItem(54, "FFTinput"));
                        l1.Add(new ComboboxItem(55, "FFTOutput"));
                        // Codes 100 to 112 run without gaps, then the list resumes at 116, so 113
                        // to 115 are not offered.
                        l1.Add(new ComboboxItem(100, "POT"));
                        l1.Add(new ComboboxItem(101, "NOT"));
                        l1.Add(new ComboboxItem(102, "HOME"));
                        l1.Add(new ComboboxItem(103, "STOP"));
                        l1.Add(new ComboboxItem(104, "PCON"));
                        l1.Add(new ComboboxItem(105, "GAIN"));
                        l1.Add(new ComboboxItem(106, "P_CL"));
                        l1.Add(new ComboboxItem(107, "N_CL"));
                        l1.Add(new ComboboxItem(108, "PROBE1"));
                        l1.Add(new ComboboxItem(109, "PROBE2"));
                        l1.Add(new ComboboxItem(110, "EMG"));
                        l1.Add(new ComboboxItem(111, "A_RST"));
                        l1.Add(new ComboboxItem(112, "SV_ON"));
                        l1.Add(new ComboboxItem(116, "START"));
                        l1.Add(new ComboboxItem(117, "PAUSE"));
                        l1.Add(new ComboboxItem(118, "REGT"));
                        l1.Add(new ComboboxItem(119, "HSTART"));
                        l1.Add(new ComboboxItem(120, "ISEL0"));
                        l1.Add(new ComboboxItem(121, "ISEL1"));
                        l1.Add(new ComboboxItem(122, "ISEL2"));
                        l1.Add(new ComboboxItem(123, "ISEL3"));
                        l1.Add(new ComboboxItem(124, "ISEL4"));
                        l1.Add(new ComboboxItem(125, "ISEL5"));
                        l1.Add(new ComboboxItem(126, "ABS_RQ"));
                        l1.Add(new ComboboxItem(127, "JSTART"));
                        l1.Add(new ComboboxItem(128, "JDIR"));
                        l1.Add(new ComboboxItem(129, "PCLR"));
                        l1.Add(new ComboboxItem(130, "AVOR"));
                        l1.Add(new ComboboxItem(131, "INHIB"));
                        l1.Add(new ComboboxItem(132, "BRAKE"));
                        l1.Add(new ComboboxItem(133, "ALARM"));
                        l1.Add(new ComboboxItem(134, "READY"));
                        l1.Add(new ComboboxItem(135, "ZSPD"));
                        l1.Add(new ComboboxItem(136, "INPOS1"));
                        l1.Add(new ComboboxItem(137, "TLMT"));
                        l1.Add(new ComboboxItem(138, "VLMT"));
                        l1.Add(new ComboboxItem(139, "INSPD"));
                        l1.Add(new ComboboxItem(140, "WARN"));
                        l1.Add(new ComboboxItem(141, "TGON"));
                        l1.Add(new ComboboxItem(142, "INPOS2"));
                        // Code 208 sits between 142 and 148 rather than in numeric order. The list
                        // keeps insertion order, so it shows up at this position. Codes 143 to 147
                        // are skipped before it, and 156 to 163 are skipped after the 150 to 155
                        // run.
                        l1.Add(new ComboboxItem(208, "Z상 출력"));
                        l1.Add(new ComboboxItem(148, "ORG"));
                        l1.Add(new ComboboxItem(149, "EOS"));
                        l1.Add(new ComboboxItem(150, "IOUT0"));
                        l1.Add(new ComboboxItem(151, "IOUT1"));
                        l1.Add(new ComboboxItem(152, "IOUT2"));
                        l1.Add(new ComboboxItem(153, "IOUT3"));
                        l1.Add(new ComboboxItem(154, "IOUT4"));
                        l1.Add(new ComboboxItem(155, "IOUT5"));
                        // Codes 164 to 179 are sixteen entries whose label suffix counts 0 to 15,
                        // so the code minus 164 equals the suffix; for example 170 carries suffix
                        // .6.
                        l1.Add(new ComboboxItem(164, "컨트롤워드.0"));
                        l1.Add(new ComboboxItem(165, "컨트롤워드.1"));
                        l1.Add(new ComboboxItem(166, "컨트롤워드.2"));
                        l1.Add(new ComboboxItem(167, "컨트롤워드.3"));
                        l1.Add(new ComboboxItem(168, "컨트롤워드.4"));
                        l1.Add(new ComboboxItem(169, "컨트롤워드.5"));
                        l1.Add(new ComboboxItem(170, "컨트롤워드.6"));
                        l1.Add(new ComboboxItem(171, "컨트롤워드.7"));
                        l1.Add(new ComboboxItem(172, "컨트롤워드.8"));
                        l1.Add(new ComboboxItem(173, "컨트롤워드.9"));
                        l1.Add(new ComboboxItem(174, "컨트롤워드.10"));
                        l1.Add(new ComboboxItem(175, "컨트롤워드.11"));
                        l1.Add(new ComboboxItem(176, "컨트롤워드.12"));
                        l1.Add(new ComboboxItem(177, "컨트롤워드.13"));
                        l1.Add(new ComboboxItem(178, "컨트롤워드.14"));
                        l1.Add(new ComboboxItem(179, "컨트롤워드.15"));
                        // Codes 180 to 195 follow the same pattern, with 180 subtracted to get the
                        // suffix; for example 195 carries .15.
                        l1.Add(new ComboboxItem(180, "스테이스워드.0"));
                        l1.Add(new ComboboxItem(181, "스테이스워드.1"));
                        l1.Add(new ComboboxItem(182, "스테이스워드.2"));
                        l1.Add(new ComboboxItem(183, "스테이스워드.3"));
                        l1.Add(new ComboboxItem(184, "스테이스워드.4"));
                        l1.Add(new ComboboxItem(185, "스테이스워드.5"));
                        l1.Add(new ComboboxItem(186, "스테이스워드.6"));
                        l1.Add(new ComboboxItem(187, "스테이스워드.7"));
                        l1.Add(new ComboboxItem(188, "스테이스워드.8"));
                        l1.Add(new ComboboxItem(189, "스테이스워드.9"));
                        l1.Add(new ComboboxItem(190, "스테이스워드.10"));
                        l1.Add(new ComboboxItem(191, "스테이스워드.11"));
                        l1.Add(new ComboboxItem(192, "스테이스워드.12"));
                        l1.Add(new ComboboxItem(193, "스테이스워드.13"));
                        l1.Add(new ComboboxItem(194, "스테이스워드.14"));
                        l1.Add(new ComboboxItem(195, "스테이스워드.15"));
                        // Codes 250 to 253 are filtered by ch. Ch 0 adds all four; ch 1 to 4 adds
                        // only code 249 plus ch, so ch 3 gives 252; any other ch, such as 5 or -1,
                        // adds none of them.
                        if (ch == 0 || ch == 1) l1.Add(new ComboboxItem(250, "Object monitor 1"));
                        if (ch == 0 || ch == 2) l1.Add(new ComboboxItem(251, "Object monitor 2"));
                        if (ch == 0 || ch == 3) l1.Add(new ComboboxItem(252, "Object monitor 3"));
                        if (ch == 0 || ch == 4) l1.Add(new ComboboxItem(253, "Object monitor 4"));
                        break;
                    }

                // The Chinese branch adds exactly the same codes in the same order as the Korean
                // branch, so only the labels differ, and many labels here are English.
                case "zh-CN":
                    {
                        // Unlike the Korean branch, the flag-false label for code 255 is in
                        // English here.
                        if (flag == true) l1.Add(new ComboboxItem(255, "Not Selected"));
                        else l1.Add(new ComboboxItem(255, "Immediate Trigger"));
                        l1.Add(new ComboboxItem(0, "当前速度 [rpm, mm/s]"));
                        l1.Add(new ComboboxItem(1, "指令速度 [rpm, mm/s]"));
                        l1.Add(new ComboboxItem(2, "速度误差 [rpm, mm/s]"));
                        l1.Add(new ComboboxItem(3, "当前扭矩 [%]"));
                        l1.Add(new ComboboxItem(4, "指令扭矩 [%]"));
                        l1.Add(new ComboboxItem(5, "位置误差 [pulse]"));
                        l1.Add(new ComboboxItem(6, "累计超负载 [%]"));
                        l1.Add(new ComboboxItem(7, "DC Link电压 [V]"));
                        l1.Add(new ComboboxItem(8, "累计再生超负载 [%]"));
                        l1.Add(new ComboboxItem(9, "编码器单圈数据 [pulse]"));
                        l1.Add(new ComboboxItem(10, "惯量比 [%]"));
                        l1.Add(new ComboboxItem(11, "实际位置误差值 [UU]"));
                        l1.Add(new ComboboxItem(12, "驱动温度1 [°C]"));
                        l1.Add(new ComboboxItem(13, "驱动温度2 [°C]"));
                        l1.Add(new ComboboxItem(14, "编码器温度 [°C]"));
                        l1.Add(new ComboboxItem(15, "hall传感器信号"));
                        l1.Add(new ComboboxItem(16, "U相电流 [A]"));
                        l1.Add(new ComboboxItem(17, "V相电流 [A]"));
                        l1.Add(new ComboboxItem(18, "W相电流 [A]"));
                        l1.Add(new ComboboxItem(19, "实际位置值 [UU]"));
                        l1.Add(new ComboboxItem(20, "要求位置值 [UU]"));
                        l1.Add(new ComboboxItem(21, "位置指令速度 [rpm, mm/s]"));
                        l1.Add(new ComboboxItem(22, "U相hall传感器信号"));
                        l1.Add(new ComboboxItem(23, "V相hall传感器信号"));
                        l1.Add(new ComboboxItem(24, "W相hall传感器信号"));
                        l1.Add(new ComboboxItem(25, "设定的Hall相位角度"));
                        l1.Add(new ComboboxItem(26, "Hall 相位角度"));
                        l1.Add(new ComboboxItem(27, "电气角"));
                        // The sensor group 32 to 44 uses the same English labels, word for word,
                        // as the default branch.
                        l1.Add(new ComboboxItem(32, "Left Sensor Position"));
                        l1.Add(new ComboboxItem(33, "Right Sensor Position"));
                        l1.Add(new ComboboxItem(34, "L/R Position Difference"));
                        l1.Add(new ComboboxItem(35, "Sensor Position Internal Value"));
                        l1.Add(new ComboboxItem(36, "Left Sensor Valid"));
                        l1.Add(new ComboboxItem(37, "Left Sensor Valid"));
                        l1.Add(new ComboboxItem(38, "Left Sensor Singleturn Data"));
                        l1.Add(new ComboboxItem(39, "Right Sensor Singleturn Data"));
                        l1.Add(new ComboboxItem(40, "LMS READY"));
                        l1.Add(new ComboboxItem(41, "Reserved 1(LMS StateMachine)"));
                        l1.Add(new ComboboxItem(42, "ROS"));
                        l1.Add(new ComboboxItem(43, "Reserved 3(Left Sensor Valid Raw)"));
                        l1.Add(new ComboboxItem(44, "Reserved 4(Right Sensor Valid Raw)"));
                        l1.Add(new ComboboxItem(54, "FFTinput"));
                        l1.Add(new ComboboxItem(55, "FFTOutput"));
                        l1.Add(new ComboboxItem(100, "POT"));
                        l1.Add(new ComboboxItem(101, "NOT"));
                        l1.Add(new ComboboxItem(102, "HOME"));
                        l1.Add(new ComboboxItem(103, "STOP"));
                        l1.Add(new ComboboxItem(104, "PCON"));
                        l1.Add(new ComboboxItem(105, "GAIN"));
                        l1.Add(new ComboboxItem(106, "P_CL"));
                        l1.Add(new ComboboxItem(107, "N_CL"));
                        l1.Add(new ComboboxItem(108, "PROBE1"));
                        l1.Add(new ComboboxItem(109, "PROBE2"));
                        l1.Add(new ComboboxItem(110, "EMG"));
                        l1.Add(new ComboboxItem(111, "A_RST"));
                        l1.Add(new ComboboxItem(112, "SV_ON"));
                        l1.Add(new ComboboxItem(116, "START"));
                        l1.Add(new ComboboxItem(117, "PAUSE"));
                        l1.Add(new ComboboxItem(118, "REGT"));
                        l1.Add(new ComboboxItem(119, "HSTART"));
                        l1.Add(new ComboboxItem(120, "ISEL0"));
                        l1.Add(new ComboboxItem(121, "ISEL1"));
                        l1.Add(new ComboboxItem(122, "ISEL2"));
                        l1.Add(new ComboboxItem(123, "ISEL3"));
                        l1.Add(new ComboboxItem(124, "ISEL4"));
                        l1.Add(new ComboboxItem(125, "ISEL5"));
                        l1.Add(new ComboboxItem(126, "ABS_RQ"));
                        l1.Add(new ComboboxItem(127, "JSTART"));
                        l1.Add(new ComboboxItem(128, "JDIR"));
                        l1.Add(new ComboboxItem(129, "PCLR"));
                        l1.Add(new ComboboxItem(130, "AVOR"));
                        l1.Add(new ComboboxItem(131, "INHIB"));
                        l1.Add(new ComboboxItem(132, "BRAKE"));
                        l1.Add(new ComboboxItem(133, "ALARM"));
                        l1.Add(new ComboboxItem(134, "READY"));
                        l1.Add(new ComboboxItem(135, "ZSPD"));
                        l1.Add(new ComboboxItem(136, "INPOS1"));
                        l1.Add(new ComboboxItem(137, "TLMT"));
                        l1.Add(new ComboboxItem(138, "VLMT"));
                        l1.Add(new ComboboxItem(139, "INSPD"));
                        l1.Add(new ComboboxItem(140, "WARN"));
                        l1.Add(new ComboboxItem(141, "TGON"));
                        l1.Add(new ComboboxItem(142, "INPOS2"));
                        l1.Add(new ComboboxItem(208, "索引脉冲输出"));
                        l1.Add(new ComboboxItem(148, "ORG"));
                        l1.Add(new ComboboxItem(149, "EOS"));
                        l1.Add(new ComboboxItem(150, "IOUT0"));
                        l1.Add(new ComboboxItem(151, "IOUT1"));
                        l1.Add(new ComboboxItem(152, "IOUT2"));
                        l1.Add(new ComboboxItem(153, "IOUT3"));
                        l1.Add(new ComboboxItem(154, "IOUT4"));
                        l1.Add(new ComboboxItem(155, "IOUT5"));
                        // The control-word and status-word bit labels here are identical to those
                        // in the English default.
                        l1.Add(new ComboboxItem(164, "ControlWord.0"));
                        l1.Add(new ComboboxItem(165, "ControlWord.1"));
                        l1.Add(new ComboboxItem(166, "ControlWord.2"));
                        l1.Add(new ComboboxItem(167, "ControlWord.3"));
                        l1.Add(new ComboboxItem(168, "ControlWord.4"));
                        l1.Add(new ComboboxItem(169, "ControlWord.5"));
                        l1.Add(new ComboboxItem(170, "ControlWord.6"));
                        l1.Add(new ComboboxItem(171, "ControlWord.7"));
                        l1.Add(new ComboboxItem(172, "ControlWord.8"));
                        l1.Add(new ComboboxItem(173, "ControlWord.9"));
                        l1.Add(new ComboboxItem(174, "ControlWord.10"));
                        l1.Add(new ComboboxItem(175, "ControlWord.11"));
                        l1.Add(new ComboboxItem(176, "ControlWord.12"));
                        l1.Add(new ComboboxItem(177, "ControlWord.13"));
                        l1.Add(new ComboboxItem(178, "ControlWord.14"));
                        l1.Add(new ComboboxItem(179, "ControlWord.15"));
                        l1.Add(new ComboboxItem(180, "StatuslWord.0"));
                        l1.Add(new ComboboxItem(181, "StatuslWord.1"));
                        l1.Add(new ComboboxItem(182, "StatuslWord.2"));
                        l1.Add(new ComboboxItem(183, "StatuslWord.3"));
                        l1.Add(new ComboboxItem(184, "StatuslWord.4"));
                        l1.Add(new ComboboxItem(185, "StatuslWord.5"));
                        l1.Add(new ComboboxItem(186, "StatuslWord.6"));
                        l1.Add(new ComboboxItem(187, "StatuslWord.7"));
                        l1.Add(new ComboboxItem(188, "StatuslWord.8"));
                        l1.Add(new ComboboxItem(189, "StatuslWord.9"));
                        l1.Add(new ComboboxItem(190, "StatuslWord.10"));
                        l1.Add(new ComboboxItem(191, "StatuslWord.11"));
                        l1.Add(new ComboboxItem(192, "StatuslWord.12"));
                        l1.Add(new ComboboxItem(193, "StatuslWord.13"));
                        l1.Add(new ComboboxItem(194, "StatuslWord.14"));
                        l1.Add(new ComboboxItem(195, "StatuslWord.15"));
                        // The ch filter matches the Korean branch, so the item count for a given
                        // ch is the same in every language.
                        if (ch == 0 || ch == 1) l1.Add(new ComboboxItem(250, "Object monitor 1"));
                        if (ch == 0 || ch == 2) l1.Add(new ComboboxItem(251, "Object monitor 2"));
                        if (ch == 0 || ch == 3) l1.Add(new ComboboxItem(252, "Object monitor 3"));
                        if (ch == 0 || ch == 4) l1.Add(new ComboboxItem(253, "Object monitor 4"));
                        break;
                    }

                // Every culture other than the two above lands here with English labels, including
                // an unset or unknown one. The codes and their order still match the other
                // branches.
                default:
                    {
                        // Both values of flag give English labels for code 255 in this branch.
                        if (flag == true) l1.Add(new ComboboxItem(255, "Not Selected"));
                        else l1.Add(new ComboboxItem(255, "Immediate Trigger"));
                        l1.Add(new ComboboxItem(0, "Velocity Feedback[rpm, mm/s]"));
                        l1.Add(new ComboboxItem(1, "Velocity Command[rpm, mm/s]"));
                        l1.Add(new ComboboxItem(2, "Velocity Error[rpm, mm/s]"));
                        l1.Add(new ComboboxItem(3, "Torque Feedback[%]"));
                        l1.Add(new ComboboxItem(4, "Torque Command[%]"));
                        l1.Add(new ComboboxItem(5, "Following Error[pulse]"));
                        l1.Add(new ComboboxItem(6, "Accumulated Operation Overload[%]"));
                        l1.Add(new ComboboxItem(7, "DC Link Voltage[V]"));
                        l1.Add(new ComboboxItem(8, "Accumulated Regenerative Overload[%]"));
                        l1.Add(new ComboboxItem(9, "Encoder SingleTurn Data[pulse]"));
                        l1.Add(new ComboboxItem(10, "Inertia Ratio[%]"));
                        l1.Add(new ComboboxItem(11, "Following Error Actual Value[UU]"));
                        l1.Add(new ComboboxItem(12, "Drive Temperature 1[°C]"));
                        l1.Add(new ComboboxItem(13, "Drive Temperature 2[°C]"));
                        l1.Add(new ComboboxItem(14, "Encoder Temperature[°C]"));
                        l1.Add(new ComboboxItem(15, "Hall Signal Value"));
                        l1.Add(new ComboboxItem(16, "U Phase Current[A]"));
                        l1.Add(new ComboboxItem(17, "V Phase Current[A]"));
                        l1.Add(new ComboboxItem(18, "W Phase Current[A]"));
                        l1.Add(new ComboboxItem(19, "Position Actual Value[UU]"));
                        l1.Add(new ComboboxItem(20, "Position Demand Value[UU]"));
                        l1.Add(new ComboboxItem(21, "Position Command Velocity[rpm, mm/s]"));
                        l1.Add(new ComboboxItem(22, "Hall U Value"));
                        l1.Add(new ComboboxItem(23, "Hall V Value"));
                        l1.Add(new ComboboxItem(24, "Hall W Value"));
                        l1.Add(new ComboboxItem(25, "Commanded Motor Phase Angle"));
                        l1.Add(new ComboboxItem(26, "Hall Phase Angle"));
                        l1.Add(new ComboboxItem(27, "Electric Angle"));
                        l1.Add(new ComboboxItem(32, "Left Sensor Position"));
                        l1.Add(new ComboboxItem(33, "Right Sensor Position"));
                        l1.Add(new ComboboxItem(34, "L/R Position Difference"));
                        l1.Add(new ComboboxItem(35, "Sensor Position Internal Value"));
                        l1.Add(new ComboboxItem(36, "Left Sensor Valid"));
                        l1.Add(new ComboboxItem(37, "Left Sensor Valid"));
                        l1.Add(new ComboboxItem(38, "Left Sensor Singleturn Data"));
                        l1.Add(new ComboboxItem(39, "Right Sensor Singleturn Data"));
                        l1.Add(new ComboboxItem(40, "LMS READY"));
                        l1.Add(new ComboboxItem(41, "Reserved 1(LMS StateMachine)"));
                        l1.Add(new ComboboxItem(42, "ROS"));
                        l1.Add(new ComboboxItem(43, "Reserved 3(Left Sensor Valid Raw)"));
                        l1.Add(new ComboboxItem(44, "Reserved 4(Right Sensor Valid Raw)"));
                        l1.Add(new ComboboxItem(54, "FFTinput"));
                        l1.Add(new ComboboxItem(55, "FFTOutput"));
                        l1.Add(new ComboboxItem(100, "POT"));
                        l1.Add(new ComboboxItem(101, "NOT"));
                        l1.Add(new ComboboxItem(102, "HOME"));
                        l1.Add(new ComboboxItem(103, "STOP"));
                        l1.Add(new ComboboxItem(104, "PCON"));
                        l1.Add(new ComboboxItem(105, "GAIN"));
                        l1.Add(new ComboboxItem(106, "P_CL"));
                        l1.Add(new ComboboxItem(107, "N_CL"));
                        l1.Add(new ComboboxItem(108, "PROBE1"));
                        l1.Add(new ComboboxItem(109, "PROBE2"));
                        l1.Add(new ComboboxItem(110, "EMG"));
                        l1.Add(new ComboboxItem(111, "A_RST"));
                        l1.Add(new ComboboxItem(112, "SV_ON"));
                        l1.Add(new ComboboxItem(116, "START"));
                        l1.Add(new ComboboxItem(117, "PAUSE"));
                        l1.Add(new ComboboxItem(118, "REGT"));
                        l1.Add(new ComboboxItem(119, "HSTART"));
                        l1.Add(new ComboboxItem(120, "ISEL0"));
                        l1.Add(new ComboboxItem(121, "ISEL1"));
                        l1.Add(new ComboboxItem(122, "ISEL2"));
                        l1.Add(new ComboboxItem(123, "ISEL3"));
                        l1.Add(new ComboboxItem(124, "ISEL4"));
                        l1.Add(new ComboboxItem(125, "ISEL5"));
                        l1.Add(new ComboboxItem(126, "ABS_RQ"));
                        l1.Add(new ComboboxItem(127, "JSTART"));
                        l1.Add(new ComboboxItem(128, "JDIR"));
                        l1.Add(new ComboboxItem(129, "PCLR"));
                        l1.Add(new ComboboxItem(130, "AVOR"));
                        l1.Add(new ComboboxItem(131, "INHIB"));
                        l1.Add(new ComboboxItem(132, "BRAKE"));
                        l1.Add(new ComboboxItem(133, "ALARM"));
                        l1.Add(new ComboboxItem(134, "READY"));
                        l1.Add(new ComboboxItem(135, "ZSPD"));
                        l1.Add(new ComboboxItem(136, "INPOS1"));
                        l1.Add(new ComboboxItem(137, "TLMT"));
                        l1.Add(new ComboboxItem(138, "VLMT"));
                        l1.Add(new ComboboxItem(139, "INSPD"));
                        l1.Add(new ComboboxItem(140, "WARN"));
                        l1.Add(new ComboboxItem(141, "TGON"));
                        l1.Add(new ComboboxItem(142, "INPOS2"));
                        // Code 208 keeps the same out-of-order slot after 142 as in the other
                        // branches, so each code's position in the list is identical across
                        // languages.
                        l1.Add(new ComboboxItem(208, "INDEX(Z-PHASE)"));
                        l1.Add(new ComboboxItem(148, "ORG"));
                        l1.Add(new ComboboxItem(149, "EOS"));
                        l1.Add(new ComboboxItem(150, "IOUT0"));
                        l1.Add(new ComboboxItem(151, "IOUT1"));
                        l1.Add(new ComboboxItem(152, "IOUT2"));
                        l1.Add(new ComboboxItem(153, "IOUT3"));
                        l1.Add(new ComboboxItem(154, "IOUT4"));
                        l1.Add(new ComboboxItem(155, "IOUT5"));
                        l1.Add(new ComboboxItem(164, "ControlWord.0"));
                        l1.Add(new ComboboxItem(165, "ControlWord.1"));
                        l1.Add(new ComboboxItem(166, "ControlWord.2"));
                        l1.Add(new ComboboxItem(167, "ControlWord.3"));
                        l1.Add(new ComboboxItem(168, "ControlWord.4"));
                        l1.Add(new ComboboxItem(169, "ControlWord.5"));
                        l1.Add(new ComboboxItem(170, "ControlWord.6"));
                        l1.Add(new ComboboxItem(171, "ControlWord.7"));
                        l1.Add(new ComboboxItem(172, "ControlWord.8"));
                        l1.Add(new ComboboxItem(173, "ControlWord.9"));
                        l1.Add(new ComboboxItem(174, "ControlWord.10"));
                        l1.Add(new ComboboxItem(175, "ControlWord.11"));
                        l1.Add(new ComboboxItem(176, "ControlWord.12"));
                        l1.Add(new ComboboxItem(177, "ControlWord.13"));
                        l1.Add(new ComboboxItem(178, "ControlWord.14"));
                        l1.Add(new ComboboxItem(179, "ControlWord.15"));
                        l1.Add(new ComboboxItem(180, "StatuslWord.0"));
                        l1.Add(new ComboboxItem(181, "StatuslWord.1"));
                        l1.Add(new ComboboxItem(182, "StatuslWord.2"));
                        l1.Add(new ComboboxItem(183, "StatuslWord.3"));
                        l1.Add(new ComboboxItem(184, "StatuslWord.4"));
                        l1.Add(new ComboboxItem(185, "StatuslWord.5"));
                        l1.Add(new ComboboxItem(186, "StatuslWord.6"));
                        l1.Add(new ComboboxItem(187, "StatuslWord.7"));
                        l1.Add(new ComboboxItem(188, "StatuslWord.8"));
                        l1.Add(new ComboboxItem(189, "StatuslWord.9"));
                        l1.Add(new ComboboxItem(190, "StatuslWord.10"));
                        l1.Add(new ComboboxItem(191, "StatuslWord.11"));
                        l1.Add(new ComboboxItem(192, "StatuslWord.12"));
                        l1.Add(new ComboboxItem(193, "StatuslWord.13"));
                        l1.Add(new ComboboxItem(194, "StatuslWord.14"));
                        l1.Add(new ComboboxItem(195, "StatuslWord.15"));
                        if (ch == 0 || ch == 1) l1.Add(new ComboboxItem(250, "Object monitor 1"));
                        if (ch == 0 || ch == 2) l1.Add(new ComboboxItem(251, "Object monitor 2"));
                        if (ch == 0 || ch == 3) l1.Add(new ComboboxItem(252, "Object monitor 3"));
                        if (ch == 0 || ch == 4) l1.Add(new ComboboxItem(253, "Object monitor 4"));
                        break;
                    }
            }

        }

        /// <summary>
        /// Queues a UI-thread update for channel nChn and returns at once. The transfer happens
        /// later, when the dispatcher runs the lambda, so the configured flag and queue length are
        /// read then, not at call time. nChn indexes bIsCfgChConfigured, dataLogCh, nX, _dataSeries
        /// and Plot alike, so it must be in range for all of them. Each run appends every sample
        /// counted in the queue, spaced baseTime apart on X, continuing from where the previous
        /// update for this channel stopped.
        /// </summary>
        private void OnNewData_1(int nChn)
        {
            // These locals are captured by the lambda, which assigns each one before reading it,
            // so the starting values written here do not reach the chart.
            int nFramesCnt = 0;
            UInt32 nXStart = 0;
            int nFramesToAdd = 2;

            // BeginInvoke hands the work to the thread that owns this control, where WPF chart
            // objects may be touched. The caller does not wait, and queued updates do not overlap
            // because they all run on that one thread.
            Dispatcher.BeginInvoke(new UpdaterDelegate1(
            () =>
            {
                // lockObj covers the whole read, append and advance sequence for the queue, the
                // index array and the series, so other code taking the same lock never sees a
                // half-appended batch.
                lock (lockObj)
                {
                    nFramesCnt = 0;
                    // For an unconfigured channel the count stays 0, so nothing is dequeued and
                    // its queue is left as it is even if it holds samples.
                    if (this.bIsCfgChConfigured[nChn])
                        nFramesCnt = dataLogCh[nChn].Count;
                    // nXStart is the index the first new sample will take; with nX at 1000, the
                    // batch's first point lands at X = baseTime × 1000.
                    nXStart = nX[nChn];

                    // With an empty queue or an unconfigured channel, nothing changes, not even
                    // the visible range.
                    if (nFramesCnt > 0)
                    {
                        // The batch size comes from the single Count read above, so the loop
                        // dequeues exactly that many items and takes none beyond that count.
                        nFramesToAdd = nFramesCnt;
                        // While updates are suspended the surface holds off redrawing. Disposing
                        // the suspender at the end of the block redraws once, so a batch of N
                        // points plus the new range costs one render rather than N.
                        using (Plot[nChn].SuspendUpdates())
                        {
                            nX[nChn] = nXStart;
                            for (int i = 0; i < nFramesToAdd; i++)
                            {
                                // Dequeue returns the oldest sample first, so points are plotted
                                // in the order they were queued.
                                var val = dataLogCh[nChn].Dequeue();
                                // X is the running sample index times baseTime, so consecutive
                                // samples sit exactly baseTime apart on the axis; the sample goes
                                // in wrapped in a one-element array.
                                _dataSeries[nChn].Append(baseTime * nX[nChn], new double[] { val });
                                nX[nChn]++;
                            }

                            // The window is _xRangePlot steps wide and ends one step past the last
                            // appended point. With nXStart 1000, 50 new samples and _xRangePlot
                            // 500, the points land at indexes 1000 to 1049 and the range runs from
                            // baseTime × 550 to baseTime × 1050. A uint plus an int is evaluated
                            // as a long, so the subtraction does not wrap. Early on, for example
                            // nXStart 0 with 100 samples, the left edge is baseTime × -400.
                            Plot[nChn].XAxes[0].VisibleRange = new DoubleRange(baseTime * (nXStart + nFramesToAdd - _xRangePlot), baseTime * (nXStart + nFramesToAdd));
                        }

                        // Leaves nX at the index just after the last appended sample, the same
                        // value the loop reached. The next batch for this channel therefore
                        // continues with no gap or overlap in X.
                        nX[nChn] = nXStart + (UInt32)nFramesToAdd;
                        using (Plot[4].SuspendUpdates())
                        {
                        }
                    }
                }
            }
            )
            );

        }

        /// <summary>
        /// Every step matches OnNewData_1, including the lock and the per-channel nX entry. Calls
        /// to either method for the same channel therefore take turns and extend a single X
        /// sequence rather than two separate ones.
        /// </summary>
        private void OnNewData_2(int nChn)
        {
            int nFramesCnt = 0;
            UInt32 nXStart = 0;
            int nFramesToAdd = 2;

            Dispatcher.BeginInvoke(new UpdaterDelegate1(
            () =>
            {
                lock (lockObj)
                {
                    nFramesCnt = 0;
                    // Count is read only when the dispatched lambda runs, so samples queued
                    // between the call and this point are part of the batch.
                    if (this.bIsCfgChConfigured[nChn])
                        nFramesCnt = dataLogCh[nChn].Count;
                    nXStart = nX[nChn];

                    if (nFramesCnt > 0)
                    {
                        nFramesToAdd = nFramesCnt;
                        // Appending and moving the window both happen inside one suspension, so
                        // the chart never draws the new points against the old range.
                        using (Plot[nChn].SuspendUpdates())
                        {
                            nX[nChn] = nXStart;
                            for (int i = 0; i < nFramesToAdd; i++)
                            {
                                var val = dataLogCh[nChn].Dequeue();
                                // X comes from the sample counter, not from a timestamp, so each
                                // sample takes one baseTime step regardless of when it arrived,
                                // and pauses in arrival do not show as gaps.
                                _dataSeries[nChn].Append(baseTime * nX[nChn], new double[] { val });
                                nX[nChn]++;
                            }

                            // The right edge advances by baseTime times the batch size on each
                            // update; for example, a batch of 20 samples moves the view right by
                            // 20 × baseTime.
                            Plot[nChn].XAxes[0].VisibleRange = new DoubleRange(baseTime * (nXStart + nFramesToAdd - _xRangePlot), baseTime * (nXStart + nFramesToAdd));
                        }

                        // With nX[nChn] ending at nXStart plus the batch size, the next call from
                        // either method places its first point one baseTime after this batch's
                        // last.
                        nX[nChn] = nXStart + (UInt32)nFramesToAdd;
                        using (Plot[4].SuspendUpdates())
                        {
                        }
                    }
                }
            }
            )
            );

        }
    }
}
