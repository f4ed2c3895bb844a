/*
 * Declares the state of MainWindow: a modeler object, the MVVMTrace chart view model, one field
 * per panel control, the current panel held as an IPanel, a dispatcher timer and two enums. The
 * panel fields hold control instances. activePanel can refer to any of them that implements
 * IPanel, such as PanelTuning. COMMAND_DRIVE gives each drive command an explicit numeric code.
 * PANEL numbers the panels one after another from zero.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Media;
using System.Diagnostics;
using System.IO;
using System.Timers;
using System.Windows.Threading;

namespace SelsaVan
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    /// 
    #region Variables & Structure
    public partial class MainWindow : Window
    {
        ModelerDynamics _modtrace;
        /// <summary>
        /// View model whose shared X ranges, pan/zoom flags and cursor/rollover flags are bound to
        /// the plot controls.
        /// </summary>
        MVVMTrace _plotter;


        PanelCtrlOverview panelCtrlOverview;
        PanelCtrlLoop panelCtrlLoop;
        PanelCtrlSpeed panelCtrlSpeed;
        PanelCtrlCurrent panelCtrlCurrent;
        PanelGainLoop panelGainLoop;
        PanelGainSpeed panelGainSpeed;
        PanelGainCurrent panelGainCurrent;
        PanelGainEncoder panelGainEncoder;
        PanelSafety panelSafety;
        PanelScaleAnalog panelScaleAnalog;
        PanelControlTable panelControlTable;
        PanelCommand panelCommand1;
        PanelCurrentResponse panelCurrentResponse;
        PanelJog panelJog;
        PanelSpeedResponse panelSpeedResponse;
        PanelPositionResponse panelPositionResponse;
        PanelFricCompensation panelFricCompensation;
        PanelResonanceCompensation panelResonanceCompensation;
        PanelMultiGain panelMultiGain;
        PanelMultiStep panelMultiStep;
        PanelCustomGain panelCustomGain;
        PanelTuning panelTuning;
        PanelInterface panelInterface;
        PanelMAPNET panelMAPNET;
        /// <summary>
        /// panelUser402 and panelUser are two separate fields of the same PanelCiaObject type.
        /// </summary>
        PanelCiaObject panelUser402;
        

        PanelMonitoringMulti panelMonitoringMulti;
        PanelDriveInfo panelDriveInfo;
        PanelHwSettting panelHwSettting;
        PanelIncrementalEncoder panelIncrementalEncoder;
        PanelAbsoluteEncoder panelAbsoluteEncoder;
        PanelCiaObject panelUser;

        /// <summary>
        /// Typed as IPanel, so it can refer to any panel class that implements that interface,
        /// PanelTuning being one of them.
        /// </summary>
        IPanel activePanel;

        /// <summary>
        /// 드라이브와의 Parameter comparision을 체크
        /// </summary>
        System.Windows.Threading.DispatcherTimer dispatcherTimer;

        /// <summary>
        /// Process: ON/OFF Process
        /// Save: Drive Data가 변경되면 변경된 Data Display를 Highilight. Save버튼을 누르면 원상복귀
        /// </summary>
        enum COMMAND_DRIVE
        {
            /// <summary>
            /// The codes are explicit and not in declaration order: fltCLR is 8, SVON is 2, and a
            /// second block starts at MON = 16, with 20 left out before AXS = 21. A new entry needs
            /// a number that is not already taken.
            /// </summary>
            COMOFF = 0,
            COMON = 1,
            fltCLR = 8,
            RESET = 10,
            SVON = 2,
            WR = 3,
            RD = 4,
            FWR = 5,
            FRD = 6,
            SAV = 7,
            DEF = 9,
            MON = 16,
            CMD = 17,
            PRM = 18,
            IOF = 19,
            AXS = 21
        }

        enum PANEL
        {
            /// <summary>
            /// Safety is fixed at 0 and every later member takes the next integer in order.
            /// Inserting a member in the middle changes the value of every member after it.
            /// </summary>
            Safety=0,
            ControlTable,
            CmdAccSfactor,
            Usr,
            Command,
            CurrentResponse,
            Jog,
            SpeedResponse,
            PositionResponse,
            FriqCompensation,
            Torque,
            MultiGain,
            MultiStep,
            CustomGain,
            GainPI,
            GainLoop,
            GainSpeed,
            GainCurrent,
            GainEncoder,
            DriveInfo,
            ScopeMulti,
            ScaleAnalog,
            DefaultSettings,
            Encoder,
            TUNING,
            INTERFACE,
            WELCH,
            MolAbs,
            MolInc,
            CiaObject
        }

        #endregion
    }
}
