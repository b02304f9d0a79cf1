namespace IXLEDEX.Report.UI
{
    /// <summary>
    /// The text report engine and class used when a terminal has no text format of its own.
    /// </summary>
    internal class TextReportDefaultFormatConfiguration
    {
        public TextReportDefaultFormatConfiguration(TextReportDefaultEngine defaultEngine, string assemblyQualifiedTextReportClassName)
        {
            DefaultEngine = defaultEngine;
            AssemblyQualifiedTextReportClassName = assemblyQualifiedTextReportClassName;
        }

        public TextReportDefaultEngine DefaultEngine { get; private set; }

        public string AssemblyQualifiedTextReportClassName { get; private set; }
    }
}
