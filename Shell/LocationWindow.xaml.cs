using System.Windows;
using System.Windows.Controls;

namespace Zensaro.AnalysisApplication.Shell
{
    /// <summary>
    /// Lists folders to pick from; the path box holds the chosen or typed path.
    /// </summary>
    public partial class LocationWindow : Window
    {
        public LocationWindow()
        {
            InitializeComponent();
        }

        private void OnFolderSelected(object sender, SelectionChangedEventArgs e)
        {
            this.PathBox.Text = this.Folders.SelectedItem as string;
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
