/*
 * Backs a settings screen that edits the system configuration: output, QC history and library
 * paths, input sample folders, the UI theme and proxy settings. The constructor builds the view,
 * wires the commands, takes a Clone of the configuration object resolved from the container as an
 * editable working copy, and only then binds the view to itself. Edits touch only the working
 * copy, and Save is enabled only while the working copy compares unequal to the original. Saving
 * copies the working fields back to the original, writes them to the configuration file, reloads
 * the analysis data and publishes change events; Cancel rebuilds the working copy from the
 * original. Both end by deactivating the view in the main region and publishing a response event,
 * while proxy settings are stored at once through their own dialog.
 */
using System;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Data;
using Microsoft.Win32;
using Unity;
using Zensaro.AnalysisApplication.Infrastructure;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Zensaro.WorkflowFramework;
using IxmelorUtils;
using Utilities;

namespace Zensaro.AnalysisApplication.SystemConfiguration
{
    /// <summary>
    /// The ViewModel for the SystemConfiguration class.
    /// </summary>
    public class SystemConfigurationViewModel : ViewModelBase, IViewModel, IDisposable
    {
        private const string diskall = @"Computer";
        private readonly IUnityContainer container;
        private readonly IEventAggregator eventAggregator;
        private readonly ILoggerFacade logger;
        private readonly IRegionManager regionManager;
        /// <summary>
        /// The container's configuration instance; it changes only inside SaveCommandFunction, when
        /// the edited fields are copied into it.
        /// </summary>
        private ISystemConfigurationInfo _originalSystemInfo;
        /// <summary>
        /// Clone of the original that every property setter and list edit writes to; comparing it
        /// with the original decides whether Save is enabled.
        /// </summary>
        private ISystemConfigurationInfo _currentSystemInfo;
        private ObservableCollection<string> themes;
        private ICollectionView _themesSource;
        private ICollectionView _inputSamplePaths;
        /// <summary>
        /// Created in the constructor and returned by View; NotifyClose deactivates this same
        /// instance in the main region.
        /// </summary>
        private readonly SystemConfigurationView _view;
        private ICommand _SaveCommand;
        private ICommand _CancelCommand;
        private ICommand _SetCentralQCHistoryFileCommand;
        private ICommand _SetLibraryFilePathCommand;
        private ICommand _SetProxyCommand;
        private ICommand _AddInputSamplePathCommand;
        private ICommand _RemoveInputSamplePathCommand;
        private ICommand _SetOutputRootPathCommand;

        /// <summary>
        /// The root of output on the system running this application
        /// </summary>
        public string OutputResultsPath
        {
            get { return _currentSystemInfo.OutputResultsPath; }
            set 
            {
                // These path setters do not re-query Save, so the browse commands raise
                // CanExecuteChanged on the Save command themselves after assigning.
                _currentSystemInfo.OutputResultsPath = value;
                OnPropertyChanged("OutputResultsPath");
            }
        }

        /// <summary>
        /// The central QC History file on the system running this application
        /// </summary>
        public string CentralQCHistoryFile
        {
            get { return _currentSystemInfo.CentralQCHistoryFile; }
            set 
            {
                _currentSystemInfo.CentralQCHistoryFile = value;
                OnPropertyChanged("CentralQCHistoryFile");
            }
        }

        /// <summary>
        /// The central Library path on the system running this application
        /// </summary>
        public string LibraryFilePath
        {
            get { return _currentSystemInfo.LibraryFilePath; }
            set
            {
                _currentSystemInfo.LibraryFilePath = value;
                OnPropertyChanged("LibraryFilePath");
            }
        }
        
        public ICollectionView ThemesSource
        {
            get { return _themesSource; }
            set
            {
                _themesSource = value;
                OnPropertyChanged("ThemesSource");
            }
        }

        /// <summary>
        /// The selected Theme name
        /// </summary>
        public string SelectedTheme 
        { 
            get { return _currentSystemInfo.SelectedTheme; }
            private set
            {
                _currentSystemInfo.SelectedTheme = value;
                // Moving the themes view keeps its selected item in step with the stored name; a
                // move to another item raises CurrentChanged and so runs SelectedThemeChanged,
                // which applies the theme.
                ThemesSource.MoveCurrentTo(value);
            }
        }

        /// <summary>
        /// InputSamplePaths of current system.
        /// </summary>
        public ICollectionView InputSamplePaths
        {
            get { return _inputSamplePaths; }
            private set
            {
                _inputSamplePaths = value;
                OnPropertyChanged("InputSamplePaths");
            }
        }
        /// <summary>
        /// Runs when the working copy's sample-path list gains or loses an item. It re-queries
        /// Remove, whose predicate depends on the list being non-empty, and re-queries Save.
        /// </summary>
        private void InputSamplePaths_CollectionChanged(object sender, EventArgs e)
        {
            ((DelegateCommand<object>)_RemoveInputSamplePathCommand).RaiseCanExecuteChanged();
            // Setting SaveEnabled only raises CanExecuteChanged; the button's real state comes
            // from CanSaveCommandFunction comparing the two copies, so adding and then removing
            // the same path leaves Save disabled.
            SaveEnabled = true;
        }
        /// <summary>
        /// Fires when the selected sample path changes, so the Remove button's CanExecute is
        /// queried again.
        /// </summary>
        private void SelectedInputSamplePathChanged(object sender, EventArgs e)
        {
            ((DelegateCommand<object>)_RemoveInputSamplePathCommand).RaiseCanExecuteChanged();
        }

        private void SelectedThemeChanged(object sender, EventArgs e)
        {
            // This runs on every change of the current theme, whether from the user or from
            // SelectedTheme. The theme is applied immediately, before the user saves, and Save is
            // re-evaluated.
            SelectedTheme = ThemesSource.CurrentItem as string;
            // The theme manager is resolved on each change, and the theme goes to the whole
            // running Application, not just this view.
            var themeManager = container.Resolve<IThemeManager>();
            themeManager.ApplyTheme(System.Windows.Application.Current, SelectedTheme);
            OnPropertyChanged("SelectedTheme");
            ((DelegateCommand<object>)_SaveCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The constructor for the SystemConfigurationViewModel.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="regionManager"></param>
        /// <param name="eventAggregator"></param>
        /// <param name="logger"></param>
        public SystemConfigurationViewModel(IUnityContainer container,
                                 IRegionManager regionManager, IEventAggregator eventAggregator, ILoggerFacade logger)
            : base()
        {
            // The view model creates and owns its view and sets itself as the view's DataContext
            // last, once the settings and commands that the bindings read exist.
            _view = new SystemConfigurationView();

            this.logger = logger;
            this.regionManager = regionManager;
            this.container = container;
            // InitializeCommands must run first, because InitializeControlStatus sets SaveEnabled,
            // whose setter casts _SaveCommand to DelegateCommand<object> and raises
            // CanExecuteChanged on it.
            InitializeCommands();
            InitializeDataContent();
            // The CanExecuteChanged raised by this call reaches no bound button, since the
            // DataContext is set last, so CanSaveCommandFunction is not run here.
            InitializeControlStatus();
            SetConfigurationTab();

            // eventAggregator is assigned before the view is bound, and nothing above may raise
            // CanExecute for Save, since that would dereference it while it is still null.
            this.eventAggregator = eventAggregator;
            _view.DataContext = this;
        }

        /// <summary>
        /// Adjusts view controls from keys in the system configuration file, whose path comes from
        /// the resolved IIxmelorTransmiss.
        /// </summary>
        private void SetConfigurationTab()
        {
            var ixmelorTransmiss = container.Resolve<IIxmelorTransmiss>();
            string setProxyServer = Zensaro.WorkflowFramework.UtilitiesHelper.GetConfigValueByKey(ixmelorTransmiss.SystemConfigurationFullName, IxmelorResource.ConfigSetProxyServerKey); 
            // The proxy group is hidden only for the exact value "false"; a missing, empty or
            // differently cased value leaves it visible.
            if (!String.IsNullOrEmpty(setProxyServer) && setProxyServer == "false")
            {
                _view.GroupBoxProxyServer.Visibility = Visibility.Hidden;
            }

            bool isLibraryPathConfigurable = false;
            // When LibraryPathIsConfigurable returns false, no setting could be read and the
            // library controls keep the state defined in the view; otherwise the out flag chooses
            // between a read-only box with no browse button and an editable box with one.
            if (Zensaro.WorkflowFramework.UtilitiesHelper.LibraryPathIsConfigurable(ixmelorTransmiss.SystemConfigurationFullName, out isLibraryPathConfigurable))
            {
                if (!isLibraryPathConfigurable)
                {
                    _view.LibPathText.Text = "";
                    _view.txtLibraryFilePath.IsReadOnly = true;
                    _view.BtnBrowseLibPath.Visibility = Visibility.Hidden;
                }
                else
                {
                    _view.LibPathText.Text = "Please select library file path";
                    _view.txtLibraryFilePath.IsReadOnly = false;
                    _view.BtnBrowseLibPath.Visibility = Visibility.Visible;
                }
            }            
        }

        /// <summary>
        /// Initialize the commands
        /// </summary>
        public void InitializeCommands()
        {
            // Save and Cancel are stored through their fields, the rest through the property
            // setters. The class later casts these to DelegateCommand<object>, so putting another
            // ICommand type in through a public setter would make those casts throw.
            _SaveCommand = new DelegateCommand<object>(
                SaveCommandFunction, CanSaveCommandFunction);
            _CancelCommand = new DelegateCommand<object>(
                CancelCommandFunction, CanCancelCommandFunction);

            SetCentralQCHistoryFileCommand = new DelegateCommand<object>(
                CentralQCHistoryFileFunction, CanCentralQCHistoryFileFunction);
            SetOutputRootPathCommand = new DelegateCommand<object>(
                SetOutputRootPathCommandFunction, CanSetOutputRootPathCommandFunction);
            SetLibraryFilePathCommand = new DelegateCommand<object>(
                SetLibraryFilePathCommandFunction, CanSetLibraryFilePathCommandFunction);
            AddInputSamplePathCommand = new DelegateCommand<object>(
                AddInputSamplePathCommandFunction, CanAddInputSamplePathCommandFunction);
            RemoveInputSamplePathCommand = new DelegateCommand<object>(
                RemoveInputSamplePathCommandFunction, CanRemoveInputSamplePathCommandFunction);
            SetProxyCommand = new DelegateCommand<object>(SetProxyCommandFunction,CanSetProxyCommandFunction);
        }

        /// <summary>
        /// Initialize themes
        /// </summary>
        public void InitializeDataContent()
        {
            var themeManager = container.Resolve<IThemeManager>();
            // The theme names are copied into a local collection; the view below wraps that copy,
            // not the theme manager's list.
            themes = new ObservableCollection<string>(themeManager.GetThemes());
            ThemesSource = new ListCollectionView(themes);
            _originalSystemInfo = container.Resolve<ISystemConfigurationInfo>();
            // Because of the as cast, a Clone result that is not an ISystemConfigurationInfo
            // leaves the working copy null.
            _currentSystemInfo = _originalSystemInfo.Clone() as ISystemConfigurationInfo;

            // IndexOf gives -1 for an unknown name, which falls back to position 0. With themes A,
            // B, C, a saved C gives 2, while an unknown Z gives 0 and shows A; the working copy
            // keeps Z until the user picks a theme.
            int themeIndex = themes.IndexOf(_currentSystemInfo.SelectedTheme) > 0 ? themes.IndexOf(_currentSystemInfo.SelectedTheme) : 0;
            ThemesSource.MoveCurrentToPosition(themeIndex);
            // Subscribed after positioning, so the initial move neither reapplies the theme nor
            // queries Save.
            ThemesSource.CurrentChanged += SelectedThemeChanged;

            // The view wraps the working copy's own list, so the Add and Remove calls on
            // _currentSystemInfo.InputSamplePaths below change what the view shows.
            InputSamplePaths = new ListCollectionView(_currentSystemInfo.InputSamplePaths);
            InputSamplePaths.CurrentChanged += SelectedInputSamplePathChanged;
            InputSamplePaths.CollectionChanged += InputSamplePaths_CollectionChanged;
        }

        /// <summary>
        /// Initialize control status
        /// </summary>
        public void InitializeControlStatus()
        {
            // Starts the screen with Save disabled; the field's own initial value is true.
            SaveEnabled = false;
        }

        /// <summary>
        /// Return View
        /// </summary>
        public object View
        {
            // The view created in the constructor; a region or host uses this object to display
            // the screen.
            get { return _view; }

        }

        /// <summary>
        /// Save command
        /// </summary>
        public ICommand SaveCommand
        {
            get { return _SaveCommand; }
            set
            {
                _SaveCommand = value;
                OnPropertyChanged("SaveCommand");
            }
        }

        /// <summary>
        /// Cancel command
        /// </summary>
        public ICommand CancelCommand
        {
            get { return _CancelCommand; }
            set
            {
                _CancelCommand = value;
                OnPropertyChanged("CancelCommand");
            }
        }

        /// <summary>
        /// Set CentralQCHistory file command
        /// </summary>
        public ICommand SetCentralQCHistoryFileCommand
        {
            get { return _SetCentralQCHistoryFileCommand; }
            // Unlike SaveCommand and CancelCommand, these setters raise no PropertyChanged, so a
            // bound control would keep the command it already holds.
            set
            {
                _SetCentralQCHistoryFileCommand = value;
            }
        }

        public ICommand SetLibraryFilePathCommand
        {
            get { return _SetLibraryFilePathCommand; }
            set
            {
                _SetLibraryFilePathCommand = value;
            }
        }

        public ICommand SetProxyCommand
        {
            get { return _SetProxyCommand;}
            set
            {
                _SetProxyCommand = value;
            }
        }

        /// <summary>
        /// Add input sample path command
        /// </summary>
        public ICommand AddInputSamplePathCommand
        {
            get { return _AddInputSamplePathCommand; }
            set
            {
                _AddInputSamplePathCommand = value;
            }
        }

        /// <summary>
        /// Remove input sample path command
        /// </summary>
        public ICommand RemoveInputSamplePathCommand
        {
            get { return _RemoveInputSamplePathCommand; }
            set
            {
                _RemoveInputSamplePathCommand = value;
            }
        }

        /// <summary>
        /// Set OutputRootPath command
        /// </summary>
        public ICommand SetOutputRootPathCommand
        {
            get { return _SetOutputRootPathCommand; }
            set
            {
                _SetOutputRootPathCommand = value;
            }
        }

        /// <summary>
        /// CanSaveCommandFunction writes this field directly, so after a CanExecute query it holds
        /// whether the copies differ; CancelCommandFunction reads it to decide whether to ask for
        /// confirmation.
        /// </summary>
        private bool _SaveEnabled = true;
        public bool SaveEnabled
        {
            get { return _SaveEnabled; }
            set
            {
                _SaveEnabled = value;
                ((DelegateCommand<object>)_SaveCommand).RaiseCanExecuteChanged();
            }
        }

        private bool _CancelEnabled = true;

        public bool CancelEnabled
        {
            get { return _CancelEnabled; }
            set
            {
                // The Cancel predicate always returns true, so this value does not change whether
                // Cancel can run.
                _CancelEnabled = value;
                ((DelegateCommand<object>)_CancelCommand).RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="sender"></param>
        private void SaveCommandFunction(object sender)
        {
            // New() is called on the resolved service to get a separate message box instance for
            // this save.
            var messageBoxService = container.Resolve<IMessageBoxService>().New();

            string warningMessage;
            bool needDoNothing;
            // The library path is checked first; on failure nothing is copied or written and the
            // view stays open.
            if (!_currentSystemInfo.VerifyLibraryPath(out warningMessage, out needDoNothing))
            {
                messageBoxService.ShowError(warningMessage);
                if (needDoNothing)
                {
                    // When the check also reports needDoNothing, the error is shown and then the
                    // whole application shuts down.
                    System.Windows.Application.Current.Shutdown();
                }
                return;
            }

            // Computed before the assignment to ixmelorTransmiss.LibraryPath below, since it
            // compares the new path with the one still stored there.
            bool libraryPathChanged = CheckWhetherLibraryPathChanged();

            _originalSystemInfo.CentralQCHistoryFile = CentralQCHistoryFile;
            _originalSystemInfo.OutputResultsPath = OutputResultsPath;
            // A new collection is built so the original does not share a list with the working
            // copy; later add or remove edits then make the two differ again.
            _originalSystemInfo.InputSamplePaths = new ObservableCollection<string>(_currentSystemInfo.InputSamplePaths);
            _originalSystemInfo.SelectedTheme = _currentSystemInfo.SelectedTheme;
            _originalSystemInfo.LibraryFilePath = LibraryFilePath;

            // Only the five fields copied above are written from the working copy into the
            // original before saving.
            _originalSystemInfo.SaveIntoConfigurationFile();
            IIxmelorTransmiss ixmelorTransmiss = this.container.Resolve<IIxmelorTransmiss>();
            ixmelorTransmiss.LibraryPath = LibraryFilePath;

            IAnalysisData analysisData = container.Resolve<IAnalysisData>();
            bool isAppClose = false;
            IList<String> errorMessageList = new List<String>();
            // The analysis data is reloaded from the configuration files with the new library
            // path; its close flag and error list are stored on IIxmelorTransmiss for other code
            // to read.
            analysisData.InitializeDataContent(ixmelorTransmiss.UserSettingsFilePath, ixmelorTransmiss.SystemConfigurationFullName, ixmelorTransmiss.AWConfigurationFullName, ixmelorTransmiss.LibraryPath, out isAppClose, out errorMessageList);
            ixmelorTransmiss.IsAppClose = isAppClose;
            ixmelorTransmiss.ErrorMessageList = errorMessageList;
            if (errorMessageList.Count > 0)
            {
                // All load errors are shown in one information box, separated by blank lines; the
                // save itself has already been written.
                messageBoxService.ShowInformation(string.Join("\n\n", errorMessageList));
            }
        
            SaveEnabled = false;
            // The event carries no content; subscribers learn only that the system configuration
            // changed.
            var systemConfigurationChangedEvent = eventAggregator.GetEvent<SystemConfigurationChangedEvent>();
            TransferEventArgs e = new TransferEventArgs();
            e.ModuleName = "SystemConfigurationModule";
            e.TransType = TransferType.Send;
            e.SendContent = null;
            systemConfigurationChangedEvent.Publish(e);

            //if library path configuration has changed, broadcast Library Path Changed Event
            if (libraryPathChanged)
            {
                // A separate event with the new library path, published only when
                // CheckWhetherLibraryPathChanged found a difference.
                eventAggregator.GetEvent<LibraryPathChangedEvent>().Publish(LibraryFilePath);
            }
            NotifyClose();
        }

        /// <summary>
        /// Check whether library path setting has changed.
        /// </summary>
        /// <returns>true: has been changed; false: has not been changed </returns>
        private bool CheckWhetherLibraryPathChanged()
        {
            IIxmelorTransmiss ixmelorTransmiss = this.container.Resolve<IIxmelorTransmiss>();
            // Blank means null, empty or whitespace. Both blank returns false; exactly one blank
            // returns true; otherwise the two normalized paths are compared.
            if (string.IsNullOrWhiteSpace(ixmelorTransmiss.LibraryPath))
            {
                if (string.IsNullOrWhiteSpace(LibraryFilePath))
                    return false;
                else
                    return true;
            }
            else
            {
                if (string.IsNullOrWhiteSpace(LibraryFilePath))
                    return true;
                else
                {
                    //return path without trailing backslash, for eg C:\Temp\Library\
                    string originalPath = Path.GetFullPath(ixmelorTransmiss.LibraryPath).ToUpper().TrimEnd('\\');
                    // Paths are made absolute, upper-cased and stripped of trailing backslashes,
                    // so c:\temp\library and C:\Temp\Library\ both become C:\TEMP\LIBRARY and
                    // count as unchanged.
                    string currentPath = Path.GetFullPath(LibraryFilePath).ToUpper().TrimEnd('\\');
                    return !originalPath.Equals(currentPath);
                }                    
            }
        }

        /// <summary>
        /// Check whether the save function can be called
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private bool CanSaveCommandFunction(object sender)
        {
            // Relies on the configuration type implementing IComparable<ISystemConfigurationInfo>;
            // a result of 0 means no unsaved change.
            bool equals = ((IComparable<ISystemConfigurationInfo>)_originalSystemInfo).CompareTo(_currentSystemInfo) == 0;
            bool result = !equals;
            // Every CanExecute query publishes this event, with SendContent true when nothing
            // differs, so other modules can track unsaved edits.
            var configurationChangedEvent = eventAggregator.GetEvent<ConfigurationChangedAndNotSaved>();
            TransferEventArgs t = new TransferEventArgs();
            t.ModuleName = "SystemConfigurationModule";
            t.TransType = TransferType.Render;
            t.SendContent = !result;
            configurationChangedEvent.Publish(t);
            // Writes the field, not the property, because the property setter would raise
            // CanExecuteChanged and re-enter this method.
            _SaveEnabled = result;
            return result;
        }

        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="sender"></param>
        private void CancelCommandFunction(object sender)
        {
            // Only when the last Save query found unsaved changes is the user asked to confirm;
            // answering No keeps the edits and leaves the view open.
            if (_SaveEnabled)
            {
                IMessageBoxService service = container.Resolve<IMessageBoxService>().New();
                service.ShowYesNo(MessageResource.ConfigurationNotSavedMessage + "\n" + MessageResource.ActionConfirm, CustomDialogIcons.Warning);
                if (service.DialogState == DialogState.No)
                {
                    return;
                }
            }
            // Rebuilds the working copy from the original; the null check guards against the as
            // cast failing.
            _currentSystemInfo = _originalSystemInfo.Clone() as ISystemConfigurationInfo;
            if (_currentSystemInfo != null)
            {
                // The private setter moves the themes view back to the saved name, and the theme
                // is applied again directly in case no move took place.
                SelectedTheme = _currentSystemInfo.SelectedTheme;
                var themeManager = container.Resolve<IThemeManager>();
                themeManager.ApplyTheme(System.Windows.Application.Current, _currentSystemInfo.SelectedTheme);
                // These notifications make bound path fields re-read the restored working copy.
                OnPropertyChanged("OutputResultsPath");
                OnPropertyChanged("CentralQCHistoryFile");
                OnPropertyChanged("LibraryFilePath");

                // Re-resolves the configuration from the container, clones it again and builds new
                // theme and sample-path views, replacing the clone made above.
                InitializeDataContent();
                ((DelegateCommand<object>)_RemoveInputSamplePathCommand).RaiseCanExecuteChanged();
            }
            // Setting this re-queries Save before the view is closed.
            SaveEnabled = false;
            NotifyClose();
        }

        /// <summary>
        /// Notify close.
        /// </summary>
        private void NotifyClose()
        {
            // Uses the region named MainRegion; the view is deactivated there, not removed.
            IRegion mainRegion = regionManager.Regions["MainRegion"];
            mainRegion.Deactivate(_view);

            // Published on every close, after Save and after Cancel, with no content.
            var responseEvent = eventAggregator.GetEvent<ResponseEvent>();
            TransferEventArgs t = new TransferEventArgs();
            t.ModuleName = "SystemConfigurationModule";
            t.TransType = TransferType.Send;
            t.SendContent = null;
            responseEvent.Publish(t);
        }

        /// <summary>
        /// Check whether the cancel function can be called
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private bool CanCancelCommandFunction(object sender)
        {
            return true;
        }

        /// <summary>
        /// Check whether the setCentralQCHistoryFile function can be called
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private bool CanCentralQCHistoryFileFunction(object sender)
        {
            return true;
        }

        /// <summary>
        /// Set CentralQCHistoryFile.
        /// </summary>
        /// <param name="sender"></param>

        private void CentralQCHistoryFileFunction(object sender)
        {
            // The location dialog starts at the current value, which is also its only special
            // folder; other locations are turned off and typed input is allowed.
            var dialog = container.Resolve<IIxmelorAnalysisSelectLocationService>().New();
            dialog.ShowEnableOtherLocations = false;
            dialog.EnableInputBox = true;
            dialog.InitialDirectory = this.CentralQCHistoryFile;
            dialog.SpecialFolders = new List<string>() { this.CentralQCHistoryFile };
            dialog.ShowModalDialog();
            // An empty FileName means the dialog was closed without a choice, and the setting is
            // left unchanged.
            if (string.IsNullOrEmpty(dialog.FileName))
            {
                return;
            }

            string outputFolder = dialog.FileName;
            var messageBoxService = container.Resolve<IMessageBoxService>().New();

            IxmelorValidCharCheck validCheck = new IxmelorValidCharCheck();
            // Paths with characters rejected by IxmelorValidCharCheck are refused with its own
            // message.
            if (!validCheck.CheckValidAndWideCharacters(outputFolder))
            {
                messageBoxService.ShowWarning(validCheck.InvalidCharactersMsg);
                return;
            }
            // The chosen folder must also pass AddUserDirectoryReadWriteOnlyAccess; if it returns
            // false the setting is not changed.
            if (!UtilitiesHelper.AddUserDirectoryReadWriteOnlyAccess(outputFolder))
            {
                messageBoxService.ShowWarning(string.Format(ConstResource.MessageInvalidOutputFolderPath, outputFolder));
                return;
            }

            // Assigning through the property raises PropertyChanged; Save is re-queried separately
            // because the setter does not do it.
            this.CentralQCHistoryFile = outputFolder;
            ((DelegateCommand<object>)_SaveCommand).RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Check whether the SetLibraryFilePathCommandFunction function can be called
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private bool CanSetLibraryFilePathCommandFunction(object sender)
        {
            return true;
        }

        /// <summary>
        /// Set Library file path.
        /// </summary>
        /// <param name="sender"></param>

        private void SetLibraryFilePathCommandFunction(object sender)
        {
            // Follows the same dialog, validation and access steps as
            // CentralQCHistoryFileFunction, but for the library path.
            var dialog = container.Resolve<IIxmelorAnalysisSelectLocationService>().New();
            dialog.ShowEnableOtherLocations = false;
            dialog.EnableInputBox = true;
            dialog.InitialDirectory = this.LibraryFilePath;
            dialog.SpecialFolders = new List<string>() { this.LibraryFilePath };
            dialog.ShowModalDialog();
            if (string.IsNullOrEmpty(dialog.FileName))
            {
                return;
            }

            string outputFolder = dialog.FileName;
            var messageBoxService = container.Resolve<IMessageBoxService>().New();

            IxmelorValidCharCheck validCheck = new IxmelorValidCharCheck();
            if (!validCheck.CheckValidAndWideCharacters(outputFolder))
            {
                messageBoxService.ShowWarning(validCheck.InvalidCharactersMsg);
                return;
            }
            if (!UtilitiesHelper.AddUserDirectoryReadWriteOnlyAccess(outputFolder))
            {
                messageBoxService.ShowWarning(string.Format(ConstResource.MessageInvalidOutputFolderPath, outputFolder));
                return;
            }
            
            // Only updates the working copy; the new path reaches IIxmelorTransmiss and
            // subscribers once Save succeeds.
            this.LibraryFilePath = outputFolder;
            ((DelegateCommand<object>)_SaveCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Check whether the setOutpurRootPath function can be called
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private bool CanSetOutputRootPathCommandFunction(object sender)
        {
            return true;
        }

        /// <summary>
        /// Set Output root path.
        /// </summary>
        /// <param name="sender"></param>

        private void SetOutputRootPathCommandFunction(object sender)
        {
            // Follows the same dialog, validation and access steps as
            // CentralQCHistoryFileFunction, but for the output root.
            var dialog = container.Resolve<IIxmelorAnalysisSelectLocationService>().New();
            dialog.ShowEnableOtherLocations = false;
            dialog.EnableInputBox = true;
            dialog.InitialDirectory = this.OutputResultsPath;
            dialog.SpecialFolders = new List<string>() { this.OutputResultsPath };
            dialog.ShowModalDialog();
            if (string.IsNullOrEmpty(dialog.FileName))
            {
                return;
            }

            string outputFolder = dialog.FileName;
            var messageBoxService = container.Resolve<IMessageBoxService>().New();

            IxmelorValidCharCheck validCheck = new IxmelorValidCharCheck();
            if (!validCheck.CheckValidAndWideCharacters(outputFolder))
            {
                messageBoxService.ShowWarning(validCheck.InvalidCharactersMsg);
                return;
            }
            if (!UtilitiesHelper.AddUserDirectoryReadWriteOnlyAccess(outputFolder))
            {
                messageBoxService.ShowWarning(string.Format(ConstResource.MessageInvalidOutputFolderPath, outputFolder));
                return;
            }
            this.OutputResultsPath = outputFolder;
            ((DelegateCommand<object>)_SaveCommand).RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Check whether the AddInputSamplePathCommand function can be called
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private bool CanAddInputSamplePathCommandFunction(object sender)
        {
            return true;
        }

        /// <summary>
        /// InputSamplePaths.
        /// </summary>
        /// <param name="sender"></param>
        private void AddInputSamplePathCommandFunction(object sender)
        {
            var dialog = container.Resolve<IIxmelorAnalysisSelectLocationService>().New();
            List<string> inputSamplePaths = null;
            // Takes a snapshot of the current paths; the first becomes the dialog's starting
            // folder, and the list is passed to the dialog as special folders.
            if (_inputSamplePaths != null)
                inputSamplePaths = _inputSamplePaths.SourceCollection.Cast<string>().ToList();
            if (inputSamplePaths != null && inputSamplePaths.Count > 0)
                dialog.InitialDirectory = inputSamplePaths.FirstOrDefault();

            dialog.SpecialFolders = inputSamplePaths;
            dialog.ShowEnableOtherLocations = false;
            dialog.EnableInputBox = true;
            dialog.ShowModalDialog(inputSamplePaths);
            if (string.IsNullOrEmpty(dialog.FileName))
            {
                return;
            }

            var messageBoxService = container.Resolve<IMessageBoxService>().New();

            string inputSamplePath = dialog.FileName;
            IxmelorValidCharCheck validCheck = new IxmelorValidCharCheck();
            if (!validCheck.CheckValidAndWideCharacters(inputSamplePath))
            {
                messageBoxService.ShowWarning(validCheck.InvalidCharactersMsg);
                return;
            }
            // A duplicate is never added. With only one path in the list it is ignored silently,
            // and with more the user is warned.
            if (IsExistingInputPath(inputSamplePath))
            {
                if (_currentSystemInfo.InputSamplePaths.Count > 1)
                {
                    messageBoxService.ShowWarning(ConstResource.FileCannotSelected);
                }
                return;
            }

            if (!UtilitiesHelper.AddUserDirectoryReadWriteOnlyAccess(inputSamplePath))
            {
                messageBoxService.ShowWarning(string.Format(ConstResource.MessageInvalidOutputFolderPath, inputSamplePath));
                return;
            }

            // Adding to the working copy's list reaches the view and its CollectionChanged
            // handler; the new path then becomes the selected item.
            _currentSystemInfo.InputSamplePaths.Add(inputSamplePath);
            InputSamplePaths.MoveCurrentTo(inputSamplePath);
        }

        private bool IsExistingInputPath(string newPath)
        {
            // An exact, case-sensitive string match, unlike the library path check, which ignores
            // case and trailing backslashes.
            return _currentSystemInfo.InputSamplePaths.Contains(newPath);
        }

        /// <summary>
        /// Tests write access by creating a file named with a new GUID in the folder, writing one
        /// line and deleting it. Any exception, including from the delete, puts its message in
        /// errorMsg and returns false; on success errorMsg is left untouched.
        /// </summary>
        private bool CanWriteFolder(string folder, ref string errorMsg)
        {
            try
            {
                string tempTestFileName = System.IO.Path.Combine(folder, System.Guid.NewGuid().ToString());
                using (StreamWriter sw = new StreamWriter(tempTestFileName))
                {
                    sw.WriteLine("Write testing...");
                    sw.Close();
                    System.IO.File.Delete(tempTestFileName);
                    return true;
                }
            }
            catch (Exception exception)
            {
                errorMsg = exception.Message;
            }
            return false;
        }

        /// <summary>
        /// Check whether the RemoveInputSamplePathCommand function can be called
        /// </summary>
        /// <param name="sender"></param>
        /// <returns></returns>
        private bool CanRemoveInputSamplePathCommandFunction(object sender)
        {
            // Enabled whenever any path exists; whether one is selected is checked when the
            // command runs.
            return _currentSystemInfo.InputSamplePaths.Any();
        }

        /// <summary>
        /// Remove InputSamplePath.
        /// </summary>
        /// <param name="sender"></param>
        private void RemoveInputSamplePathCommandFunction(object sender)
        {
            // With no selected path, only a warning is shown.
            if (string.IsNullOrEmpty(InputSamplePaths.CurrentItem as string))
            {
                var messageBoxService = container.Resolve<IMessageBoxService>().New();
                messageBoxService.ShowWarning(ConstResource.SelectFile);
                return;
            }
            // Removes the first entry equal to the selected string from the working copy, which
            // reaches the view and re-enables the Save check.
            _currentSystemInfo.InputSamplePaths.Remove(InputSamplePaths.CurrentItem as String);
        }

        public bool IsBusy
        {
            get;
            set;
        }

        public string Message
        {
            get;
            set;
        }

        public void Closing()
        {
        }

        private bool CanSetProxyCommandFunction(object sender)
        {
            return true;
        }

        private void SetProxyCommandFunction(object sender)
        {
            // Proxy settings live in IProxyInfo, not the configuration copies, so they are not
            // part of the Save comparison or Cancel.
            IProxyInfo proxyInfo = container.Resolve<IProxyInfo>();
            IProxyService proxyService = container.Resolve<IProxyService>();
            proxyService.ProxyEnable = proxyInfo.ProxyEnable;
            proxyService.ProxyAddress = proxyInfo.ProxyAddress;
            proxyService.ProxyPort = proxyInfo.ProxyPort;
            proxyService.ProxyUser = proxyInfo.ProxyUser;
            proxyService.ProxyPassword = proxyInfo.ProxyPassword;
            proxyService.ShowModalDialog();

            // Continues only when DialogResult equals true; false or no result leaves the stored
            // proxy settings untouched.
            if (!proxyService.DialogResult.Equals(true))
            {
                return;
            }
            //the OK button on dialog is clicked
            proxyInfo.ProxyEnable = proxyService.ProxyEnable;
            proxyInfo.ProxyAddress = proxyService.ProxyAddress;
            proxyInfo.ProxyPort = proxyService.ProxyPort;
            proxyInfo.ProxyUser = proxyService.ProxyUser;
            proxyInfo.ProxyPassword = proxyService.ProxyPassword;
            // The edited values are copied back and saved at once, whatever the user later does
            // with Save or Cancel on this view.
            proxyInfo.SaveProxy();
        }
    }
}
