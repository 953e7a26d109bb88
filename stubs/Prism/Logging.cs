// Stands in for Prism 4 (no package registry serves it): only the members this project calls.
using System;
using System.IO;

namespace Microsoft.Practices.Prism.Logging
{
    public enum Category
    {
        Debug
    }

    public enum Priority
    {
        Low
    }

    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }

    /// <summary>
    /// Writes each entry as a line to the given writer.
    /// </summary>
    public class TextLogger : ILoggerFacade
    {
        private readonly TextWriter writer;

        public TextLogger(TextWriter writer)
        {
            this.writer = writer;
        }

        public void Log(string message, Category category, Priority priority)
        {
            this.writer.WriteLine("{0:u} {1}({2}): {3}", DateTime.Now, category, priority, message);
            this.writer.Flush();
        }
    }
}
