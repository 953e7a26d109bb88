/*
 * Declares the contracts that the shell and the modules share: the system and proxy settings
 * backed by a configuration file, the shared start-up state, the start-up file check, theme
 * switching and the dialog services. At start the program registers the settings objects and the
 * shared state in the container as single shared instances, and the dialog services as types
 * resolved anew each time. Dialog services hand back their outcome through properties that the
 * caller reads after the modal call returns: DialogState, FileName, or DialogResult together with
 * the edited proxy values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace Zensaro.AnalysisApplication.Infrastructure
{
    /// <summary>
    /// The system settings kept in the system configuration file.
    /// </summary>
    public interface ISystemConfigurationInfo : ICloneable
    {
        string OutputResultsPath { get; set; }

        string CentralQCHistoryFile { get; set; }

        string LibraryFilePath { get; set; }

        string SelectedTheme { get; set; }

        ObservableCollection<string> InputSamplePaths { get; set; }

        /// <summary>
        /// Returns true when the library path is empty or an existing folder; otherwise
        /// warningMessage names the path, and needDoNothing is true only when the file explicitly
        /// marks the path as not configurable.
        /// </summary>
        bool VerifyLibraryPath(out string warningMessage, out bool needDoNothing);

        /// <summary>
        /// Writes the current values back to the file they were read from and keeps the file's
        /// other appSettings keys.
        /// </summary>
        void SaveIntoConfigurationFile();
    }

    /// <summary>
    /// The object that the modules share: the configuration files and the state read from them.
    /// </summary>
    public interface IIxmelorTransmiss
    {
        string SystemConfigurationFullName { get; set; }

        string UserSettingsFilePath { get; set; }

        string AWConfigurationFullName { get; set; }

        string LibraryPath { get; set; }

        bool IsAppClose { get; set; }

        IList<string> ErrorMessageList { get; set; }
    }

    public interface IAnalysisData
    {
        void InitializeDataContent(string userSettingsFile, string systemConfigurationFile, string awConfigurationFile, string libraryPath, out bool isAppClose, out IList<string> errorMessageList);
    }

    public interface IProxyInfo
    {
        bool ProxyEnable { get; set; }

        string ProxyAddress { get; set; }

        string ProxyPort { get; set; }

        string ProxyUser { get; set; }

        string ProxyPassword { get; set; }

        /// <summary>
        /// Writes all five properties to the configuration file in one save; ProxyEnable is stored
        /// as lowercase true or false.
        /// </summary>
        void SaveProxy();
    }

    public interface IThemeManager
    {
        IEnumerable<string> GetThemes();

        /// <summary>
        /// ThemeManager changes nothing for a name that GetThemes does not return.
        /// </summary>
        void ApplyTheme(Application application, string themeName);
    }

    public interface IMessageBoxService
    {
        DialogState DialogState { get; }

        /// <summary>
        /// Returns a fresh instance, so the DialogState of one question is kept apart from the
        /// answers to earlier ones.
        /// </summary>
        IMessageBoxService New();

        void ShowWarning(string message);

        void ShowError(string message);

        void ShowInformation(string message);

        /// <summary>
        /// Only the answer to this call is kept in DialogState; read it after the call returns.
        /// </summary>
        void ShowYesNo(string message, CustomDialogIcons icon);
    }

    /// <summary>
    /// A dialog in which the user picks or types a folder; FileName stays empty when none is chosen.
    /// </summary>
    public interface IIxmelorAnalysisSelectLocationService
    {
        bool ShowEnableOtherLocations { get; set; }

        bool EnableInputBox { get; set; }

        string InitialDirectory { get; set; }

        List<string> SpecialFolders { get; set; }

        string FileName { get; }

        IIxmelorAnalysisSelectLocationService New();

        void ShowModalDialog();

        /// <summary>
        /// Replaces SpecialFolders with the given paths, then shows the dialog.
        /// </summary>
        void ShowModalDialog(List<string> paths);
    }

    public interface IProxyService
    {
        bool ProxyEnable { get; set; }

        string ProxyAddress { get; set; }

        string ProxyPort { get; set; }

        string ProxyUser { get; set; }

        string ProxyPassword { get; set; }

        /// <summary>
        /// Null until ShowModalDialog has run; the proxy properties are replaced only when it is
        /// true.
        /// </summary>
        bool? DialogResult { get; }

        void ShowModalDialog();
    }
}
