using System.Collections.Generic;
using System.Windows;
using Zensaro.AnalysisApplication.Infrastructure;

namespace Zensaro.AnalysisApplication.Shell
{
    /// <summary>
    /// The folder selection dialog: a new window, modal to the shell, on each call.
    /// </summary>
    public class SelectLocationService : IIxmelorAnalysisSelectLocationService
    {
        public bool ShowEnableOtherLocations { get; set; }

        public bool EnableInputBox { get; set; }

        public string InitialDirectory { get; set; }

        public List<string> SpecialFolders { get; set; }

        public string FileName { get; private set; }

        public IIxmelorAnalysisSelectLocationService New()
        {
            return new SelectLocationService();
        }

        /// <summary>
        /// OK sets FileName to the chosen path; Cancel leaves it empty.
        /// </summary>
        public void ShowModalDialog()
        {
            var window = new LocationWindow { Owner = Application.Current.MainWindow };
            window.Folders.ItemsSource = this.SpecialFolders;
            window.PathBox.Text = this.InitialDirectory;
            window.PathBox.Visibility = this.EnableInputBox ? Visibility.Visible : Visibility.Collapsed;
            this.FileName = window.ShowDialog() == true ? window.PathBox.Text : string.Empty;
        }

        public void ShowModalDialog(List<string> paths)
        {
            this.SpecialFolders = paths;
            this.ShowModalDialog();
        }
    }
}
