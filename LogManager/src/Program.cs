using System;
using System.Windows.Forms;

namespace LogManager
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new LogFileManager());
        }
    }
}
