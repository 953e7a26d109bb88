/*
 * Shows the standard WPF message box with a fixed caption, owned by the application's main window
 * so that it stays modal over the shell. The methods with only an OK button return nothing, while
 * ShowYesNo keeps the user's answer in DialogState for the caller to read afterwards.
 */
using System.Windows;
using Zensaro.AnalysisApplication.Infrastructure;

namespace Zensaro.AnalysisApplication.Shell
{
    /// <summary>
    /// Message boxes, modal to the shell window.
    /// </summary>
    public class MessageBoxService : IMessageBoxService
    {
        private const string Caption = "System Configuration";

        public DialogState DialogState { get; private set; }

        /// <summary>
        /// The new instance's DialogState starts at Yes, the default value of the enum, until
        /// ShowYesNo runs.
        /// </summary>
        public IMessageBoxService New()
        {
            return new MessageBoxService();
        }

        public void ShowWarning(string message)
        {
            Show(message, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        public void ShowError(string message)
        {
            Show(message, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void ShowInformation(string message)
        {
            Show(message, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Asks a question; DialogState holds the answer.
        /// </summary>
        public void ShowYesNo(string message, CustomDialogIcons icon)
        {
            // Any result other than Yes is stored as No.
            this.DialogState = Show(message, MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes ? DialogState.Yes : DialogState.No;
        }

        private static MessageBoxResult Show(string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            return MessageBox.Show(Application.Current.MainWindow, message, Caption, buttons, image);
        }
    }
}
