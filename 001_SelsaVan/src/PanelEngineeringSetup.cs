using System;
using System.Windows;

namespace SelsaVan
{
    /// <summary>
    /// The engineering setup pop-up. MainWindow only creates it (popUpEngSetup); the toolbar's
    /// Engineering button handler (btEngSetup_Click) is empty, so nothing shows it.
    /// </summary>
    public class PanelEngineeringSetup : Window
    {
    }
}
