/*
 * Checks that SystemConfigurationInfo and ProxyInfo survive a save to a ConfigFile-made file and a
 * fresh read. They also check that a clone is independent of its source, how a library path is
 * judged and how AnalysisData reports missing files. Each test writes its own file, so no test
 * sees another's changes.
 */
using System;
using System.IO;
using Xunit;
using Zensaro.AnalysisApplication.Infrastructure;
using Zensaro.WorkflowFramework;

namespace Zensaro.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Five edits, picked by the theory's InlineData 0 to 4, each touching a different setting;
        /// the last appends to the sample path list instead of replacing a value.
        /// </summary>
        private static readonly Action<ISystemConfigurationInfo>[] Edits =
        {
            info => info.OutputResultsPath = @"C:\Other",
            info => info.CentralQCHistoryFile = @"C:\OtherQC",
            info => info.LibraryFilePath = @"C:\OtherLibrary",
            info => info.SelectedTheme = "Dark",
            info => info.InputSamplePaths.Add(@"C:\Samples3")
        };

        [Fact]
        public void SettingsAreWrittenAndReadBackKeepingOtherKeys()
        {
            // SetProxyServer is a key that none of the setters below touch, and OutputResultsPath
            // starts stale, so the save must overwrite one key and keep the other.
            string file = ConfigFile.Write("SetProxyServer", "false", "OutputResultsPath", "old");
            var info = new SystemConfigurationInfo(file);
            info.OutputResultsPath = @"C:\Results";
            info.CentralQCHistoryFile = @"C:\QC";
            info.LibraryFilePath = @"C:\Library";
            info.SelectedTheme = "Dark";
            info.InputSamplePaths.Add(@"C:\Samples1");
            info.InputSamplePaths.Add(@"C:\Samples2");

            info.SaveIntoConfigurationFile();

            // A new instance reads the file again, so a CompareTo result of 0 shows the values
            // reached disk and not only the object in memory.
            var read = new SystemConfigurationInfo(file);
            Assert.Equal(0, read.CompareTo(info));
            // The sample paths must come back in the order they were added.
            Assert.Equal(new[] { @"C:\Samples1", @"C:\Samples2" }, read.InputSamplePaths);
            Assert.Equal("false", UtilitiesHelper.GetConfigValueByKey(file, "SetProxyServer"));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void EditedCloneLeavesOriginalAndComparesUnequal(int edit)
        {
            // The file holds the sample paths as one value separated by a semicolon.
            string file = ConfigFile.Write("InputSamplePaths", @"C:\Samples1;C:\Samples2", "SelectedTheme", "Light");
            var original = new SystemConfigurationInfo(file);
            // The clone is checked equal first, so any later inequality comes from the edit alone.
            var clone = (ISystemConfigurationInfo)original.Clone();
            Assert.Equal(0, original.CompareTo(clone));

            Edits[edit](clone);

            Assert.NotEqual(0, original.CompareTo(clone));
            // Matching a fresh read of the file shows that the edit to the clone left the original
            // untouched, its sample path list included.
            Assert.Equal(0, original.CompareTo(new SystemConfigurationInfo(file)));
        }

        /// <summary>
        /// An empty path or an existing folder is valid; a missing folder is not. needDoNothing is
        /// set only when LibraryPathConfigurable is false, and the warning is null exactly when the
        /// path is valid.
        /// </summary>
        [Theory]
        [InlineData("", "true", true, false)]
        [InlineData("existing", "true", true, false)]
        [InlineData("missing", "true", false, false)]
        [InlineData("missing", "false", false, true)]
        public void LibraryPathIsVerified(string library, string configurable, bool valid, bool doNothing)
        {
            string file = ConfigFile.Write("LibraryPathConfigurable", configurable);
            string folder = Path.GetDirectoryName(file);
            var info = new SystemConfigurationInfo(file);
            // Turns the case name into a path: an empty string, the temp folder itself, or a child
            // folder named missing that is never created.
            info.LibraryFilePath = library == "" ? "" : library == "existing" ? folder : Path.Combine(folder, "missing");

            string warning;
            bool needDoNothing;
            Assert.Equal(valid, info.VerifyLibraryPath(out warning, out needDoNothing));
            Assert.Equal(doNothing, needDoNothing);
            Assert.Equal(valid, warning == null);
            if (!valid)
            {
                // A warning must name the path it rejects.
                Assert.Contains(info.LibraryFilePath, warning);
            }
        }

        [Fact]
        public void AnalysisDataReportsMissingFilesAndLibraryPath()
        {
            string file = ConfigFile.Write();
            string folder = Path.GetDirectoryName(file);
            string missing = Path.Combine(folder, "missing");
            var analysisData = new AnalysisData();
            bool isAppClose;
            System.Collections.Generic.IList<string> messages;

            // Passing the same existing file three times and an existing folder gives no messages
            // and no request to close.
            analysisData.InitializeDataContent(file, file, file, folder, out isAppClose, out messages);
            Assert.False(isAppClose);
            Assert.Empty(messages);

            // Making the second file and the folder missing sets isAppClose and gives two messages
            // in argument order: the file first, then the folder.
            analysisData.InitializeDataContent(file, missing + ".config", file, missing, out isAppClose, out messages);
            Assert.True(isAppClose);
            Assert.Equal(2, messages.Count);
            Assert.Contains(missing + ".config", messages[0]);
            Assert.Contains(missing, messages[1]);
        }

        [Fact]
        public void ProxyIsWrittenAndReadBack()
        {
            // ProxyEnable starts false, so reading back true shows that the save overwrote it.
            string file = ConfigFile.Write("ProxyEnable", "false");
            var proxy = new ProxyInfo(file);
            proxy.ProxyEnable = true;
            proxy.ProxyAddress = "proxy.example";
            proxy.ProxyPort = "8080";
            proxy.ProxyUser = "user";
            proxy.ProxyPassword = "secret";

            proxy.SaveProxy();

            var read = new ProxyInfo(file);
            Assert.True(read.ProxyEnable);
            Assert.Equal(new[] { "proxy.example", "8080", "user", "secret" }, new[] { read.ProxyAddress, read.ProxyPort, read.ProxyUser, read.ProxyPassword });
        }
    }
}
