/*
 * Keeps the texts shown to the user as constants, grouped in three static classes under separate
 * namespaces.
 */
namespace Zensaro.AnalysisApplication.Infrastructure
{
    public static class MessageResource
    {
        public const string ConfigurationNotSavedMessage = "The system configuration has been changed and not saved.";
        public const string ActionConfirm = "Do you want to discard the changes?";
        /// <summary>
        /// {0} takes the path; AnalysisData and SystemConfigurationInfo fill it with string.Format.
        /// </summary>
        public const string LibraryPathNotFound = "The library path \"{0}\" does not exist.";
        public const string FileNotFound = "The file \"{0}\" does not exist.";
    }
}

namespace Utilities
{
    public static class ConstResource
    {
        /// <summary>
        /// {0} takes the folder path.
        /// </summary>
        public const string MessageInvalidOutputFolderPath = "Read and write access to the folder \"{0}\" could not be granted.";
        public const string FileCannotSelected = "This path is already in the list.";
        public const string SelectFile = "Please select a path first.";
    }
}

namespace IxmelorUtils
{
    public static class IxmelorResource
    {
        public const string ConfigSetProxyServerKey = "SetProxyServer";
    }
}
