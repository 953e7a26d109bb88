using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Zensaro.AnalysisApplication.Shell
{
    /// <summary>
    /// Applies the theme resource dictionaries of the folder Themes.
    /// </summary>
    public class ThemeManager : Infrastructure.IThemeManager
    {
        private static readonly string[] Themes = { "Light", "Dark" };

        public IEnumerable<string> GetThemes()
        {
            return Themes;
        }

        /// <summary>
        /// Puts the named theme in place of the current one; a name it doesn't know changes nothing.
        /// </summary>
        public void ApplyTheme(Application application, string themeName)
        {
            if (!Themes.Contains(themeName))
            {
                return;
            }
            application.Resources.MergedDictionaries.Clear();
            application.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("Themes/" + themeName + ".xaml", UriKind.Relative) });
        }
    }
}
