/*
 * Lets installation tools find, through RunInstaller, the service installers that
 * InitializeComponent sets up.
 */
namespace VeldeBex.Scheduler
{
    using System.Configuration.Install;

    [System.ComponentModel.RunInstaller(true)]
    public partial class ProjectInstaller : System.Configuration.Install.Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
