using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    /// <summary>
    /// Advanced > Control Loops: one tab per control-loop panel. The panel of the selected tab is
    /// entered while the container is shown and left otherwise, so only it polls the drive. The
    /// overview and loop buttons switch tabs.
    /// </summary>
    public partial class PanelCtrlContainer : UserControl
    {
        public PanelCtrlContainer()
        {
            InitializeComponent();

            panelCtrlOverview.evtCtrlLoop += (sender, e) => tabCtrlLoop.SelectedItem = tabLoopPos;
            panelCtrlOverview.evtCtrlSpeed += (sender, e) => tabCtrlLoop.SelectedItem = tabLoopVelocity;
            panelCtrlOverview.evtCtrlCurrent += (sender, e) => tabCtrlLoop.SelectedItem = tabLoopCurrent;
            panelCtrlLoopPos.evtCtrlLoopSpeed += (sender, e) => tabCtrlLoop.SelectedItem = tabLoopVelocity;
            panelCtrlLoopVelocity.evtCtrlCurrent += (sender, e) => tabCtrlLoop.SelectedItem = tabLoopCurrent;
        }

        /// <summary>
        /// MainWindow calls this before it hides the container: every loop panel is left.
        /// </summary>
        public void HideTabControlsLoop()
        {
            panelCtrlOverview.ExitPanel();
            ExitIfActive(panelCtrlLoopPos);
            ExitIfActive(panelCtrlLoopVelocity);
            ExitIfActive(panelCtrlLoopCurrent);
            ExitIfActive(panelCtrlGainConversion);
        }

        private void ExitIfActive(IPanel panel)
        {
            if (panel.isPanelActive())
                panel.ExitPanel();
        }

        /// <summary>
        /// Enters the panel of the selected tab (when the container is shown) and leaves the
        /// others.
        /// </summary>
        private void UpdateActivePanel()
        {
            HideTabControlsLoop();
            if (!IsVisible)
                return;

            if (tabCtrlLoop.SelectedItem == tabOverview) panelCtrlOverview.EnterPanel();
            else if (tabCtrlLoop.SelectedItem == tabLoopPos) panelCtrlLoopPos.EnterPanel();
            else if (tabCtrlLoop.SelectedItem == tabLoopVelocity) panelCtrlLoopVelocity.EnterPanel();
            else if (tabCtrlLoop.SelectedItem == tabLoopCurrent) panelCtrlLoopCurrent.EnterPanel();
            else if (tabCtrlLoop.SelectedItem == tabGainConversion) panelCtrlGainConversion.EnterPanel();
        }

        private void tabCtrlLoop_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also bubbles up from the combo boxes inside the panels.
            if (e.OriginalSource != tabCtrlLoop)
                return;
            UpdateActivePanel();
        }

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateActivePanel();
        }
    }
}
