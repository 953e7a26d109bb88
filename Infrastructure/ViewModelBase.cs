using System;
using System.ComponentModel;

namespace Zensaro.AnalysisApplication.Infrastructure
{
    /// <summary>
    /// The base of the view models: raises PropertyChanged.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Drops the PropertyChanged subscribers.
        /// </summary>
        public void Dispose()
        {
            this.PropertyChanged = null;
        }
    }

    /// <summary>
    /// A view model that owns its view.
    /// </summary>
    public interface IViewModel
    {
        object View { get; }

        bool IsBusy { get; set; }

        string Message { get; set; }

        void Closing();
    }
}
