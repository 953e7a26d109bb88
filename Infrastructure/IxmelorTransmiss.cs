using System.Collections.Generic;

namespace Zensaro.AnalysisApplication.Infrastructure
{
    /// <summary>
    /// The object that the modules share; the program fills it at start.
    /// </summary>
    public class IxmelorTransmiss : IIxmelorTransmiss
    {
        public string SystemConfigurationFullName { get; set; }

        public string UserSettingsFilePath { get; set; }

        public string AWConfigurationFullName { get; set; }

        public string LibraryPath { get; set; }

        public bool IsAppClose { get; set; }

        public IList<string> ErrorMessageList { get; set; }
    }
}
