/*
 * Loads the proxy settings from one configuration file's appSettings when it is constructed, and
 * writes them back to the same file on SaveProxy. Between the two calls, the properties are plain
 * in-memory values that callers may edit.
 */
using System.Collections.Generic;
using Zensaro.WorkflowFramework;

namespace Zensaro.AnalysisApplication.Infrastructure
{
    /// <summary>
    /// The proxy settings of one configuration file.
    /// </summary>
    public class ProxyInfo : IProxyInfo
    {
        private readonly string configurationFile;

        public ProxyInfo(string configurationFile)
        {
            this.configurationFile = configurationFile;
            bool proxyEnable;
            // A missing or unparsable ProxyEnable value leaves proxyEnable false, because TryParse
            // sets its out value to false on failure.
            bool.TryParse(UtilitiesHelper.GetConfigValueByKey(configurationFile, "ProxyEnable"), out proxyEnable);
            this.ProxyEnable = proxyEnable;
            // A missing key becomes an empty string, so each property starts non-null.
            this.ProxyAddress = UtilitiesHelper.GetConfigValueByKey(configurationFile, "ProxyAddress") ?? string.Empty;
            this.ProxyPort = UtilitiesHelper.GetConfigValueByKey(configurationFile, "ProxyPort") ?? string.Empty;
            this.ProxyUser = UtilitiesHelper.GetConfigValueByKey(configurationFile, "ProxyUser") ?? string.Empty;
            this.ProxyPassword = UtilitiesHelper.GetConfigValueByKey(configurationFile, "ProxyPassword") ?? string.Empty;
        }

        public bool ProxyEnable { get; set; }

        public string ProxyAddress { get; set; }

        public string ProxyPort { get; set; }

        public string ProxyUser { get; set; }

        public string ProxyPassword { get; set; }

        public void SaveProxy()
        {
            // Keys that are absent from the file are added, and its other keys are kept.
            UtilitiesHelper.SetConfigValues(this.configurationFile, new Dictionary<string, string>
            {
                { "ProxyEnable", this.ProxyEnable ? "true" : "false" },
                { "ProxyAddress", this.ProxyAddress },
                { "ProxyPort", this.ProxyPort },
                { "ProxyUser", this.ProxyUser },
                { "ProxyPassword", this.ProxyPassword }
            });
        }
    }
}
