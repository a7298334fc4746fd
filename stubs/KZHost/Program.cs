// The start of the host stand-in: KZHost.exe <MainManager class name> [host data] [output folder] [part]
using System;
using System.IO;

namespace KZHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("KZHost.exe <MainManager class name> [host data] [output folder] [part]");
                return 2;
            }
            var hostData = args.Length > 1 ? args[1] : Path.Combine(Host.InstallFolder, "host.xml");
            var output = Path.GetFullPath(args.Length > 2 ? args[2] : "out");
            var host = new Host(hostData, output);
            foreach (var file in host.Run(args[0], output, args.Length > 3 ? args[3] : null))
                Console.WriteLine("Записан файл: " + file);
            return 0;
        }
    }
}
