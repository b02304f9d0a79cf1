// Stand-in for the updater Start.exe, which no part holds. NPOS.exe restarts itself through it after
// a finished setup ("Start.exe NPOS.exe NPOS.exe 0"); there is nothing to update here, so it starts
// the program its first argument names, from its own folder.
using System;
using System.Diagnostics;

namespace Start
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: Start.exe <program> [...]");
                return 2;
            }
            Process.Start(new ProcessStartInfo(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, args[0])) { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false });
            return 0;
        }
    }
}
