/*
 * Holds the system settings read from one configuration file, together with change detection and a
 * library path check. The constructor reads all five keys and turns missing ones into empty
 * strings. InputSamplePaths is stored in the file as a single string separated by semicolons.
 * Clone gives a copy that can be edited on its own, CompareTo tells whether such a copy differs
 * from this object, and SaveIntoConfigurationFile writes the current values back to the same file.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Zensaro.WorkflowFramework;

namespace Zensaro.AnalysisApplication.Infrastructure
{
    /// <summary>
    /// The system settings of one configuration file.
    /// </summary>
    public class SystemConfigurationInfo : ISystemConfigurationInfo, IComparable<ISystemConfigurationInfo>
    {
        /// <summary>
        /// Joins the paths when saving and splits them when reading, so a path containing ';' is
        /// read back as two paths.
        /// </summary>
        private const char PathSeparator = ';';
        private readonly string configurationFile;

        public SystemConfigurationInfo(string configurationFile)
        {
            this.configurationFile = configurationFile;
            this.OutputResultsPath = this.Read("OutputResultsPath");
            this.CentralQCHistoryFile = this.Read("CentralQCHistoryFile");
            this.LibraryFilePath = this.Read("LibraryFilePath");
            this.SelectedTheme = this.Read("SelectedTheme");
            // RemoveEmptyEntries drops empty segments: "C:\a;;C:\b;" yields two paths, and an
            // empty value yields an empty collection.
            this.InputSamplePaths = new ObservableCollection<string>(this.Read("InputSamplePaths").Split(new[] { PathSeparator }, StringSplitOptions.RemoveEmptyEntries));
        }

        public string OutputResultsPath { get; set; }

        public string CentralQCHistoryFile { get; set; }

        public string LibraryFilePath { get; set; }

        public string SelectedTheme { get; set; }

        public ObservableCollection<string> InputSamplePaths { get; set; }

        /// <summary>
        /// A copy with its own search path collection.
        /// </summary>
        public object Clone()
        {
            // Strings are immutable, so sharing them leaves the copies independent; the collection
            // itself would be shared, so it is replaced below.
            var copy = (SystemConfigurationInfo)this.MemberwiseClone();
            copy.InputSamplePaths = new ObservableCollection<string>(this.InputSamplePaths);
            return copy;
        }

        /// <summary>
        /// 0 when all five settings are equal, the search paths in the same order; 1 otherwise.
        /// </summary>
        public int CompareTo(ISystemConfigurationInfo other)
        {
            // A null other counts as different. The path lists must match element by element, so a
            // reordering alone makes the result 1.
            bool equal = other != null
                && this.OutputResultsPath == other.OutputResultsPath
                && this.CentralQCHistoryFile == other.CentralQCHistoryFile
                && this.LibraryFilePath == other.LibraryFilePath
                && this.SelectedTheme == other.SelectedTheme
                && this.InputSamplePaths.SequenceEqual(other.InputSamplePaths);
            // The result is only ever 0 or 1, so this method serves as a change test and not as a
            // sort order.
            return equal ? 0 : 1;
        }

        /// <summary>
        /// True when the library path is empty or an existing folder. Otherwise the warning names
        /// the path, and needDoNothing tells that the file does not let the user change it.
        /// </summary>
        public bool VerifyLibraryPath(out string warningMessage, out bool needDoNothing)
        {
            warningMessage = null;
            needDoNothing = false;
            // An empty path counts as valid, so an unset library path raises no warning.
            if (string.IsNullOrEmpty(this.LibraryFilePath) || Directory.Exists(this.LibraryFilePath))
            {
                return true;
            }

            warningMessage = string.Format(MessageResource.LibraryPathNotFound, this.LibraryFilePath);
            bool configurable;
            // needDoNothing is true only when LibraryPathConfigurable parses as a boolean and is
            // false; a missing or unparsable key leaves it false.
            needDoNothing = UtilitiesHelper.LibraryPathIsConfigurable(this.configurationFile, out configurable) && !configurable;
            return false;
        }

        public void SaveIntoConfigurationFile()
        {
            // The paths are joined with ';' to match the split in the constructor; keys absent
            // from the file are added.
            UtilitiesHelper.SetConfigValues(this.configurationFile, new Dictionary<string, string>
            {
                { "OutputResultsPath", this.OutputResultsPath },
                { "CentralQCHistoryFile", this.CentralQCHistoryFile },
                { "LibraryFilePath", this.LibraryFilePath },
                { "SelectedTheme", this.SelectedTheme },
                { "InputSamplePaths", string.Join(PathSeparator.ToString(), this.InputSamplePaths) }
            });
        }

        private string Read(string key)
        {
            // A missing key reads as an empty string, so the constructor's Split never receives
            // null.
            return UtilitiesHelper.GetConfigValueByKey(this.configurationFile, key) ?? string.Empty;
        }
    }
}
