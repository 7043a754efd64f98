// Stand-in for the game's servers: the console entry. Starts GameServer on 127.0.0.1 and runs until
// Ctrl+C or until standard input closes.
//   dotnet run --project stubs/GameServer [-- --port-base N]
// Ports: update TCP 17001, game TCP 17002, verify-code TCP 17003, HTTP 17080; with --port-base N they
// are N+1, N+2, N+3 and N+80. --update-port, --game-port, --verify-port and --http-port set one each.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServerStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int update = GameServer.DefaultUpdatePort, game = GameServer.DefaultGamePort, http = GameServer.DefaultHttpPort, verify = GameServer.DefaultVerifyPort;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                int n;
                if (!int.TryParse(args[i + 1], out n))
                {
                    Console.Error.WriteLine("bad number: " + args[i + 1]);
                    return 2;
                }
                switch (args[i])
                {
                    case "--port-base": update = n + 1; game = n + 2; verify = n + 3; http = n + 80; break;
                    case "--update-port": update = n; break;
                    case "--game-port": game = n; break;
                    case "--http-port": http = n; break;
                    case "--verify-port": verify = n; break;
                    default: Console.Error.WriteLine("unknown option: " + args[i]); return 2;
                }
            }
            using (GameServer server = new GameServer(update, game, http, null, verify))
            {
                server.Start();
                ManualResetEventSlim done = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
                using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; done.Set(); }))
                {
                    // Standard input closing stops the server too, unless it is /dev/null (a detached run).
                    if (!IsDevNull())
                    {
                        Thread stdin = new Thread(() =>
                        {
                            try { while (Console.In.ReadLine() != null) { } } catch (Exception) { }
                            done.Set();
                        }) { IsBackground = true };
                        stdin.Start();
                    }
                    done.Wait();
                }
                done.Wait();
                Console.WriteLine("[server] stopping");
            }
            return 0;
        }

        static bool IsDevNull()
        {
            try { return new FileInfo("/proc/self/fd/0").LinkTarget == "/dev/null"; }
            catch (Exception) { return false; }
        }
    }
}
