using System;
using System.Windows.Forms;

namespace VeldeBex
{
    static class Program
    {
        /// <summary>
        /// Opens the web database locator.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new WebDataBaseLocator());
        }
    }
}
