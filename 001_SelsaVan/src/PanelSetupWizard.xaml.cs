/*
 * Partial WPF user control implementing IPanel, holding a static lock object and a static array of
 * seven flags.
 */
using System.Management;
using System.Windows;
using System.Windows.Controls;

using DriveCM;
namespace SelsaVan
{
    /// <summary>
    /// PanelWizardMain.xaml 的交互逻辑
    /// </summary>
    public partial class PanelWizardMain : UserControl, IPanel
    {
//-------------------
// Define - Constant
//------------------
        private static readonly object lockObj = new object();
        /// <summary>
        /// Static, so every instance shares these seven flags; each starts false and is indexed 0
        /// to 6.
        /// </summary>
        private static bool[] Write_Mark_Section = new bool[7];
    }
}
