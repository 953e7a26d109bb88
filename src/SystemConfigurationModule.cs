/*
 * Shows the system configuration screen in the shell's "MainRegion" when Prism loads this module,
 * then logs a debug message. The constructor pulls the region manager, event aggregator and logger
 * from the Unity container. ActivateView passes them on to a new view model. A view already in the
 * region under "SystemConfigurationModule" is reused; otherwise a view model is built, registered,
 * and its View added.
 */
using Zensaro.AnalysisApplication.Infrastructure;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;

namespace Zensaro.AnalysisApplication.SystemConfiguration
{
    /// <summary>
    /// OnDemand = false makes Prism load and initialize this module at startup without an explicit
    /// load request.
    /// </summary>
    [Module(ModuleName = "SystemConfigurationModule", OnDemand = false)]
    public class SystemConfigurationModule : IModule
    {
        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;
        private readonly IEventAggregator eventAggregator;
        private readonly ILoggerFacade logger;

        public SystemConfigurationModule(IUnityContainer container)
        {
            this.container = container;
            // These services must already be registered in the container when the module is
            // constructed.
            this.regionManager = container.Resolve<IRegionManager>();
            this.eventAggregator = container.Resolve<IEventAggregator>();
            this.logger = container.Resolve<ILoggerFacade>();
        }

        public void Initialize()
        {
            this.ActivateView();
            this.logger.Log("Enter the module of SystemConfigurationViewModel", Category.Debug, Priority.Low);
        }

        private void ActivateView()
        {
            var region = this.regionManager.Regions["MainRegion"];
            // Looking the view up by name keeps repeated activation from adding a second copy to
            // the region.
            object view = region.GetView("SystemConfigurationModule");
            if (view == null)
            {
                var systemConfigurationViewModel = new SystemConfigurationViewModel(this.container, this.regionManager, this.eventAggregator, this.logger);
                // The container-controlled lifetime keeps this one instance, resolvable as
                // IViewModel by the module's name.
                container.RegisterInstance<IViewModel>("SystemConfigurationModule", systemConfigurationViewModel, new ContainerControlledLifetimeManager());
                region.Add(systemConfigurationViewModel.View, "SystemConfigurationModule");
                view = systemConfigurationViewModel.View;
            }

            // Runs for both a newly added and an existing view, bringing it to the front.
            region.Activate(view);
        }
    }
}
