using System.Collections.Generic;
using System.IO;

namespace Zensaro.AnalysisApplication.Infrastructure
{
    /// <summary>
    /// Checks the files and the library path that the analysis data are read from.
    /// </summary>
    public class AnalysisData : IAnalysisData
    {
        /// <summary>
        /// A message for each missing file and for a library path that is set but no folder;
        /// isAppClose is true when the system configuration file is missing.
        /// </summary>
        public void InitializeDataContent(string userSettingsFile, string systemConfigurationFile, string awConfigurationFile, string libraryPath, out bool isAppClose, out IList<string> errorMessageList)
        {
            errorMessageList = new List<string>();
            foreach (string file in new[] { userSettingsFile, systemConfigurationFile, awConfigurationFile })
            {
                if (!File.Exists(file))
                {
                    errorMessageList.Add(string.Format(MessageResource.FileNotFound, file));
                }
            }
            if (!string.IsNullOrEmpty(libraryPath) && !Directory.Exists(libraryPath))
            {
                errorMessageList.Add(string.Format(MessageResource.LibraryPathNotFound, libraryPath));
            }
            isAppClose = !File.Exists(systemConfigurationFile);
        }
    }
}
