using System.Windows;

namespace Zensaro.AnalysisApplication.Shell
{
    /// <summary>
    /// The main window; its ContentControl is the region MainRegion.
    /// </summary>
    public partial class ShellWindow : Window
    {
        public ShellWindow()
        {
            InitializeComponent();
        }
    }
}
