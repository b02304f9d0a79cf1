using AppContext = VeldeBex.AppContext;

namespace NPOSMain
{
    /// <summary>
    /// Shown when the program does not run from its own application folder on this machine;
    /// startup ends after it.
    /// </summary>
    public class SharedModeMessageBox : InfoDialog
    {
        public SharedModeMessageBox()
            : base("TORDARIX POS",
                "TORDARIX POS cannot be started from this location:\n\n" + AppContext.ApplicationPath +
                "\n\nTORDARIX POS runs only from its application folder on this machine, not from a network path. " +
                "Please start it from the folder in which it is installed.")
        {
        }
    }
}
