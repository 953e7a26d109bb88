/*
 * WPF user control whose constructor only loads its layout through InitializeComponent, with no
 * further code-behind logic.
 */
using System.Windows.Controls;

namespace Zensaro.AnalysisApplication.SystemConfiguration
{
    /// <summary>
    /// Interaction logic for SystemConfigurationView.xaml
    /// </summary>
    public partial class SystemConfigurationView : UserControl
    {
        public SystemConfigurationView()
        {
            InitializeComponent();
        }
    }
}
