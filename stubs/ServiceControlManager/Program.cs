// Stand-in for Windows' sc.exe as the program calls it: create, start, stop, delete and query
// of a service in the service control manager's stand-in (ServiceController.cs).
//   sc.exe create "name" binPath= "path" DisplayName= "text" start= auto
//   sc.exe start|stop|delete|query "name"
using System;
using System.Collections.Generic;

namespace ServiceControlManager
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: sc.exe create|start|stop|delete|query name [binPath= path] [DisplayName= text] [start= auto]");
                return 1;
            }
            Dictionary<string, string> options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 2; i + 1 < args.Length; i += 2)
                options[args[i].TrimEnd('=')] = args[i + 1];
            string value;
            try
            {
                ServiceController service = new ServiceController(args[1]);
                switch (args[0].ToLowerInvariant())
                {
                    case "create":
                        if (!options.TryGetValue("binPath", out value)) throw new InvalidOperationException("[SC] CreateService: binPath= is required.");
                        ServiceController.Create(args[1], options.TryGetValue("DisplayName", out value) ? value : null, options["binPath"], options.TryGetValue("start", out value) ? value : null);
                        break;
                    case "start": service.Start(); break;
                    case "stop": service.Stop(); break;
                    case "delete":
                        ServiceController.Delete(args[1]);
                        Console.WriteLine("[SC] DeleteService SUCCESS");
                        return 0;
                    case "query": break;
                    default: throw new InvalidOperationException("[SC] unknown command " + args[0]);
                }
                // sc.exe shows more fields and gives STATE as a number and an upper-case name, and
                // after create it prints only a CreateService SUCCESS line. This stub prints the
                // ServiceControllerStatus name after every command except delete.
                Console.WriteLine("SERVICE_NAME: {0}\n        STATE              : {1}", args[1], service.Status);
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
