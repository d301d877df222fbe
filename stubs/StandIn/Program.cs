// StandIn: a stand-in for the devices and services DashRunner talks to, which cannot be had here.
// This file is the command line: it parses the options, starts the Server and waits.
using System;
using System.Threading;

namespace StandIn
{
    public static class Program
    {
        const string Usage = "usage: StandIn [--address A] [--port N] [--wemo A:P] [--bi-user U] [--bi-password P] [--update-dir DIR] [--keep FILE]";

        public static int Main(string[] args)
        {
            var options = new Options();
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string a = args[i];
                    if (a == "--help" || a == "-h")
                    {
                        Console.Error.WriteLine(Usage);
                        return 0;
                    }
                    if (i + 1 >= args.Length)
                        throw new ArgumentException("missing value for " + a);
                    string v = args[++i];
                    switch (a)
                    {
                        case "--address": options.Address = v; break;
                        case "--port": options.Port = int.Parse(v); break;
                        case "--wemo":
                            int colon = v.LastIndexOf(':');
                            if (colon <= 0)
                                throw new ArgumentException("--wemo wants ADDRESS:PORT");
                            options.WemoAddress = v.Substring(0, colon);
                            options.WemoPort = int.Parse(v.Substring(colon + 1));
                            break;
                        case "--bi-user": options.BlueIrisUser = v; break;
                        case "--bi-password": options.BlueIrisPassword = v; break;
                        case "--update-dir": options.UpdateDir = v; break;
                        case "--keep": options.KeepFile = v; break;
                        default: throw new ArgumentException("unknown option " + a);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }

            var server = new Server(options);
            server.Start();
            Console.Error.WriteLine("StandIn listening on {0}:{1}{2}", options.Address, server.Port,
                server.WemoPort > 0 ? string.Format(", WeMo on {0}:{1}", options.WemoAddress, server.WemoPort) : "");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
