using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Zensaro.WorkflowFramework
{
    /// <summary>
    /// Reads and writes the appSettings of configuration files, and grants folder access.
    /// </summary>
    public static class UtilitiesHelper
    {
        private const string LibraryPathConfigurableKey = "LibraryPathConfigurable";

        /// <summary>
        /// The value of the key in the file's appSettings; null when the file or the key is missing.
        /// </summary>
        public static string GetConfigValueByKey(string configFile, string key)
        {
            var setting = OpenConfiguration(configFile).AppSettings.Settings[key];
            return setting == null ? null : setting.Value;
        }

        /// <summary>
        /// True, with the value, when the file says whether the library path is configurable.
        /// </summary>
        public static bool LibraryPathIsConfigurable(string configFile, out bool configurable)
        {
            return bool.TryParse(GetConfigValueByKey(configFile, LibraryPathConfigurableKey), out configurable);
        }

        /// <summary>
        /// Creates the folder when missing and gives the local Users group read and write access,
        /// inherited by its sub-folders and files. False on any failure.
        /// </summary>
        public static bool AddUserDirectoryReadWriteOnlyAccess(string folder)
        {
            try
            {
                DirectoryInfo directory = Directory.CreateDirectory(folder);
                DirectorySecurity security = directory.GetAccessControl();
                security.AddAccessRule(new FileSystemAccessRule(
                    new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null),
                    FileSystemRights.Read | FileSystemRights.Write,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow));
                directory.SetAccessControl(security);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the values into the file's appSettings, keeping its other keys.
        /// </summary>
        internal static void SetConfigValues(string configFile, IDictionary<string, string> values)
        {
            Configuration configuration = OpenConfiguration(configFile);
            KeyValueConfigurationCollection settings = configuration.AppSettings.Settings;
            foreach (var pair in values)
            {
                if (settings[pair.Key] == null)
                {
                    settings.Add(pair.Key, pair.Value);
                }
                else
                {
                    settings[pair.Key].Value = pair.Value;
                }
            }
            configuration.Save(ConfigurationSaveMode.Modified);
        }

        private static Configuration OpenConfiguration(string configFile)
        {
            var map = new ExeConfigurationFileMap { ExeConfigFilename = configFile };
            return ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
        }
    }
}
