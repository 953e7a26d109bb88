using System;
using Microsoft.Practices.Prism.Events;

namespace Zensaro.AnalysisApplication.Infrastructure
{
    /// <summary>
    /// A screen has finished.
    /// </summary>
    public class ResponseEvent : CompositePresentationEvent<TransferEventArgs>
    {
    }

    public class SystemConfigurationChangedEvent : CompositePresentationEvent<TransferEventArgs>
    {
    }

    /// <summary>
    /// SendContent is true when no configuration change is pending.
    /// </summary>
    public class ConfigurationChangedAndNotSaved : CompositePresentationEvent<TransferEventArgs>
    {
    }

    /// <summary>
    /// The payload is the new library path.
    /// </summary>
    public class LibraryPathChangedEvent : CompositePresentationEvent<string>
    {
    }

    public class TransferEventArgs : EventArgs
    {
        public string ModuleName { get; set; }

        public TransferType TransType { get; set; }

        public object SendContent { get; set; }
    }

    public enum TransferType
    {
        Send,
        Render
    }

    public enum CustomDialogIcons
    {
        Warning
    }

    public enum DialogState
    {
        Yes,
        No
    }
}
