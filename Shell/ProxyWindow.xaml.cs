/*
 * Code-behind for the proxy settings dialog; ProxyService fills its fields and reads them back.
 */
using System.Windows;

namespace Zensaro.AnalysisApplication.Shell
{
    /// <summary>
    /// The proxy settings dialog.
    /// </summary>
    public partial class ProxyWindow : Window
    {
        public ProxyWindow()
        {
            InitializeComponent();
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the modal window and makes ShowDialog return true.
            this.DialogResult = true;
        }
    }
}
