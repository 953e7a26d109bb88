/*
 * Gives each test its own configuration file: a folder under the temp path, named by a new GUID,
 * holds SystemConfiguration.config with one appSettings entry for each key and value pair.
 */
using System;
using System.IO;
using System.Linq;

namespace Zensaro.Tests
{
    /// <summary>
    /// Writes a configuration file with the given appSettings into a new temporary folder.
    /// </summary>
    internal static class ConfigFile
    {
        public static string Write(params string[] keysAndValues)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "SystemConfiguration.config");
            // Arguments pair up as key, value, key, value; an odd count drops the last key, so
            // five arguments give two entries and none give an empty appSettings element.
            var settings = Enumerable.Range(0, keysAndValues.Length / 2)
                .Select(i => string.Format("<add key=\"{0}\" value=\"{1}\" />", keysAndValues[2 * i], keysAndValues[2 * i + 1]));
            File.WriteAllText(file, "<configuration><appSettings>" + string.Concat(settings) + "</appSettings></configuration>");
            return file;
        }
    }
}
