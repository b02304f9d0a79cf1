/*
 * Turns a "ClassName, AssemblyName" string into a renderer instance. It splits the string on
 * commas and loads the assembly file from the application folder or the custom assembly folder. It
 * then checks that the named type implements ITextReportRenderer and constructs it with
 * reportHeaderBasis as the single constructor argument.
 */
using System.Reflection;
using VeldeBex;
using VeldeBex.Core;

namespace IXLEDEX.TextReports
{
    internal static class TextReportFactory
    {
        static TextReportFactory()
        {
        }

        #region Internals
        internal static ITextReportRenderer CreateTextReportRenderer(string assemblyQualifiedReportClassName, string reportHeaderBasis)
        {
            return GetTextReportRenderer(assemblyQualifiedReportClassName, reportHeaderBasis);
        }
        #endregion

        #region Privates

        private static ITextReportRenderer GetTextReportRenderer(string assemblyQualifiedReportClassName, string reportHeaderBasis)
        {
            string filefullpath = string.Empty;
            System.Type reportRendererType = null;

            // Only the first two comma-separated parts are used, so extra parts such as version
            // details are ignored. For example, "IXLEDEX.TextReports.Reports.GVBillDefault,
            // IXLEDEX.TextReports" gives that class name and "IXLEDEX.TextReports.dll".
            string[] sParts = assemblyQualifiedReportClassName.Split(',');
            if (sParts.Length < 2)
                throw new System.Exception(string.Format("Assembly qualified class name {0} is not in proper format.", assemblyQualifiedReportClassName));

            string className = sParts[0].Trim();
            string dllName = (sParts[1].Trim() + ".dll");

            // check if report class is custom or not
            if (!dllName.StartsWith("IXLEDEX.TextReports"))
            {
                // Assemblies whose names do not start with "IXLEDEX.TextReports" are custom
                // plug-ins and must exist in the custom assembly folder.
                if (!System.IO.File.Exists(System.IO.Path.Combine(AppContext.CustomAssemblyPath, dllName)))
                    throw new BLLException("Text Report file not found.");

                filefullpath = System.IO.Path.Combine(AppContext.CustomAssemblyPath, dllName);
            }
            else
            {
                // Built-in report assemblies are loaded from the application folder with no
                // existence check, so a missing file surfaces as an exception from LoadFile.
                filefullpath = System.IO.Path.Combine(AppContext.ApplicationPath, dllName);
            }

            Assembly reportAssembly = Assembly.LoadFile(filefullpath);
            // With throwOnError set to false, GetType returns null instead of throwing. The class
            // name must be namespace-qualified to be found.
            reportRendererType = reportAssembly.GetType(className, false);
            if (reportRendererType == null)
                throw new System.Exception(string.Format("Could not get Type from '{0}'. Invalid name or file may be corrupted.", assemblyQualifiedReportClassName));

            if (!typeof (ITextReportRenderer).IsAssignableFrom(reportRendererType))
                throw new System.Exception(string.Format("Specified Type '{0}' does not implement ITextReportRenderer interface.", assemblyQualifiedReportClassName));

            // CreateInstance needs a constructor that accepts one string. The as cast cannot yield
            // null here because assignability was checked above.
            return (System.Activator.CreateInstance(reportRendererType, new object[] { reportHeaderBasis }) as ITextReportRenderer);
        }
        #endregion
    }
}
