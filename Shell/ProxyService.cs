/*
 * Shows the proxy settings dialog over the main window, filling it from the service's properties
 * and copying the edited values back only when the user confirms. Callers set the properties, call
 * ShowModalDialog, and then read DialogResult and the properties.
 */
using System.Windows;
using Zensaro.AnalysisApplication.Infrastructure;

namespace Zensaro.AnalysisApplication.Shell
{
    /// <summary>
    /// The proxy dialog: a new window, modal to the shell, on each call.
    /// </summary>
    public class ProxyService : IProxyService
    {
        public bool ProxyEnable { get; set; }

        public string ProxyAddress { get; set; }

        public string ProxyPort { get; set; }

        public string ProxyUser { get; set; }

        public string ProxyPassword { get; set; }

        public bool? DialogResult { get; private set; }

        /// <summary>
        /// Shows the properties; OK copies the edited values back.
        /// </summary>
        public void ShowModalDialog()
        {
            // A new window is made for each call, because a closed WPF window cannot be shown
            // again.
            var window = new ProxyWindow { Owner = Application.Current.MainWindow };
            window.ProxyEnable.IsChecked = this.ProxyEnable;
            window.ProxyAddress.Text = this.ProxyAddress;
            window.ProxyPort.Text = this.ProxyPort;
            window.ProxyUser.Text = this.ProxyUser;
            window.ProxyPassword.Password = this.ProxyPassword;
            // ShowDialog blocks until the window closes; it returns true only when OK has set
            // DialogResult.
            this.DialogResult = window.ShowDialog();
            if (this.DialogResult == true)
            {
                // IsChecked is a nullable bool, so an indeterminate box counts as disabled.
                this.ProxyEnable = window.ProxyEnable.IsChecked == true;
                this.ProxyAddress = window.ProxyAddress.Text;
                this.ProxyPort = window.ProxyPort.Text;
                this.ProxyUser = window.ProxyUser.Text;
                this.ProxyPassword = window.ProxyPassword.Password;
            }
        }
    }
}
