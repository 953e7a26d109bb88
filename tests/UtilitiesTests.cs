/*
 * Checks how UtilitiesHelper reads single appSettings values and the LibraryPathConfigurable flag,
 * and how IxmelorValidCharCheck judges the characters of a path.
 */
using System.IO;
using IxmelorUtils;
using Xunit;
using Zensaro.WorkflowFramework;

namespace Zensaro.Tests
{
    public class UtilitiesTests
    {
        [Fact]
        public void ConfigValueIsReadAndMissingKeyOrFileGivesNull()
        {
            string file = ConfigFile.Write("OutputResultsPath", @"C:\Results");

            Assert.Equal(@"C:\Results", UtilitiesHelper.GetConfigValueByKey(file, "OutputResultsPath"));
            // A key absent from the file and a file that does not exist both give null instead of
            // throwing.
            Assert.Null(UtilitiesHelper.GetConfigValueByKey(file, "ProxyAddress"));
            Assert.Null(UtilitiesHelper.GetConfigValueByKey(Path.Combine(Path.GetDirectoryName(file), "none.config"), "OutputResultsPath"));
        }

        /// <summary>
        /// Only the strings true and false are readable; any other value makes the call return
        /// false and leaves result false.
        /// </summary>
        [Theory]
        [InlineData("true", true, true)]
        [InlineData("false", true, false)]
        [InlineData("maybe", false, false)]
        public void LibraryPathConfigurableIsReadOnlyFromTrueOrFalse(string value, bool readable, bool configurable)
        {
            string file = ConfigFile.Write("LibraryPathConfigurable", value);

            bool result;
            Assert.Equal(readable, UtilitiesHelper.LibraryPathIsConfigurable(file, out result));
            Assert.Equal(configurable, result);
        }

        /// <summary>
        /// A plain path passes. A path with a forbidden character, or with a character outside
        /// ASCII such as é, fails, and the message names that character quoted or by its Unicode
        /// code point.
        /// </summary>
        [Theory]
        [InlineData(@"C:\Data\Samples", null)]
        [InlineData(@"C:\Data\Sam|ples", "'|'")]
        [InlineData("C:\\Data\\Sampl\u00e9s", "U+00E9")]
        public void PathCharactersAreChecked(string path, string named)
        {
            var check = new IxmelorValidCharCheck();

            Assert.Equal(named == null, check.CheckValidAndWideCharacters(path));
            if (named != null)
            {
                Assert.Contains(named, check.InvalidCharactersMsg);
            }
        }
    }
}
