// Stands in for Prism 4 (no package registry serves it): only the members this project calls.
using System.Collections.Generic;
using System.Windows.Controls;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        IDictionary<string, IRegion> Regions { get; }
    }

    public interface IRegion
    {
        object GetView(string viewName);

        void Add(object view, string viewName);

        void Activate(object view);

        void Deactivate(object view);
    }

    public class RegionManager : IRegionManager
    {
        private readonly IDictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

        public IDictionary<string, IRegion> Regions
        {
            get { return this.regions; }
        }
    }

    /// <summary>
    /// Keeps its views by name and shows the active one in a ContentControl.
    /// </summary>
    public class ContentControlRegion : IRegion
    {
        private readonly ContentControl host;
        private readonly Dictionary<string, object> views = new Dictionary<string, object>();

        public ContentControlRegion(ContentControl host)
        {
            this.host = host;
        }

        public object GetView(string viewName)
        {
            object view;
            return this.views.TryGetValue(viewName, out view) ? view : null;
        }

        public void Add(object view, string viewName)
        {
            this.views.Add(viewName, view);
        }

        /// <summary>
        /// This stub shows any object, even one never given to Add; Prism's region throws for a
        /// view it does not hold.
        /// </summary>
        public void Activate(object view)
        {
            this.host.Content = view;
        }

        public void Deactivate(object view)
        {
            if (this.host.Content == view)
            {
                this.host.Content = null;
            }
        }
    }
}
