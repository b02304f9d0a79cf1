using System;
using System.Windows.Forms;

namespace VeldeBex
{
    static class Program
    {
        /// <summary>
        /// Opens the local database locator.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new DBLocator());
        }
    }
}
