/*
 * Starts the program by taking the three configuration file paths from the program folder and
 * reading the system configuration once. It then builds the shell window, its region, the event
 * aggregator and the container by hand. The configuration objects are registered as shared
 * instances, so every resolve returns the same object, while the dialog services are registered as
 * types. The theme is applied before the shell is shown, and the System Configuration module is
 * resolved and initialised last.
 */
using System;
using System.IO;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Zensaro.AnalysisApplication.Infrastructure;
using Zensaro.AnalysisApplication.SystemConfiguration;

namespace Zensaro.AnalysisApplication.Shell
{
    /// <summary>
    /// The program's start: creates the container and the services, shows the shell window and
    /// initialises the System Configuration module.
    /// </summary>
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            var transmiss = new IxmelorTransmiss
            {
                SystemConfigurationFullName = Path.Combine(folder, "SystemConfiguration.config"),
                UserSettingsFilePath = Path.Combine(folder, "UserSettings.config"),
                AWConfigurationFullName = Path.Combine(folder, "AWConfiguration.config")
            };
            var systemConfigurationInfo = new SystemConfigurationInfo(transmiss.SystemConfigurationFullName);
            // The library path is copied once at start, so later edits to the configuration object
            // do not change it here.
            transmiss.LibraryPath = systemConfigurationInfo.LibraryFilePath;

            var shell = new ShellWindow();
            var regionManager = new RegionManager();
            // Registers the shell's ContentControl with the region manager under the name
            // MainRegion.
            regionManager.Regions["MainRegion"] = new ContentControlRegion(shell.MainRegion);
            var eventAggregator = new EventAggregator();

            IUnityContainer container = new UnityContainer();
            container.RegisterInstance<IRegionManager>(regionManager);
            container.RegisterInstance<IEventAggregator>(eventAggregator);
            // AppendText opens Shell.log for appending and creates it when it is missing; the
            // writer stays open while the logger holds it.
            container.RegisterInstance<ILoggerFacade>(new TextLogger(File.AppendText(Path.Combine(folder, "Shell.log"))));
            container.RegisterInstance<IIxmelorTransmiss>(transmiss);
            container.RegisterInstance<ISystemConfigurationInfo>(systemConfigurationInfo);
            container.RegisterInstance<IProxyInfo>(new ProxyInfo(transmiss.SystemConfigurationFullName));
            container.RegisterType<IAnalysisData, AnalysisData>();
            container.RegisterInstance<IThemeManager>(new ThemeManager());
            container.RegisterType<IMessageBoxService, MessageBoxService>();
            container.RegisterType<IIxmelorAnalysisSelectLocationService, SelectLocationService>();
            container.RegisterType<IProxyService, ProxyService>();

            container.Resolve<IThemeManager>().ApplyTheme(this, systemConfigurationInfo.SelectedTheme);
            // Publishing ResponseEvent with any payload closes the shell window.
            eventAggregator.GetEvent<ResponseEvent>().Subscribe(args => shell.Close());
            this.MainWindow = shell;
            shell.Show();
            // Resolved last, so that every service is already registered and the shell's region
            // already exists.
            container.Resolve<SystemConfigurationModule>().Initialize();
        }
    }
}
