/*
 * User control whose three buttons only forward their clicks as the evtCtrlSpeed, evtCtrlLoop and
 * evtCtrlCurrent events, so the host decides what each button does. EnterPanel and ExitPanel set
 * the flag that isPanelActive returns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Timers;

namespace SelsaVan
{
    public partial class PanelCtrlOverview : UserControl
    {
        bool isActive;

        public event EventHandler evtCtrlLoop;
        public event EventHandler evtCtrlSpeed;
        public event EventHandler evtCtrlCurrent;

        public PanelCtrlOverview()
        {
            InitializeComponent();
        }

        public void EnterPanel()
        {
            isActive = true;
        }

        public void ExitPanel()
        {
            isActive = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// The velocity button raises evtCtrlSpeed and the position button raises evtCtrlLoop. The
        /// null check skips raising the event when no handler is attached.
        /// </summary>
        private void btVelLoop_Click(object sender, RoutedEventArgs e)
        {
            if (evtCtrlSpeed != null)
                evtCtrlSpeed(sender, e);
        }

        private void btPosLoop_Click(object sender, RoutedEventArgs e)
        {
            if (evtCtrlLoop != null)
                evtCtrlLoop(sender, e);
        }

        private void btCurrLoop_Click(object sender, RoutedEventArgs e)
        {
            if (evtCtrlCurrent != null)
                evtCtrlCurrent(sender, e);
        }
    }
}
