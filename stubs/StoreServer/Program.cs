// Stands in for the servers the shop app calls: the console program that runs StoreServer.Server until killed.
// Options: --port 5080 (0: a free port), --status on|off, --update-required yes|no, --version 1.0,
// --markup 1.25, --country US. Prints "Listening on http://127.0.0.1:PORT" once it answers.
using System;
using System.Threading;

namespace StoreServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Settings settings;
            try
            {
                settings = Settings.Parse(args);
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException)
            {
                Console.Error.WriteLine("StoreServer: " + e.Message);
                Console.Error.WriteLine("usage: StoreServer [--port N] [--status on|off] [--update-required yes|no] [--version V] [--markup M] [--country CC]");
                return 2;
            }

            Server started;
            try
            {
                started = Server.Start(settings.Port, args);
            }
            catch (Exception e) when (e is System.Net.HttpListenerException || e is System.IO.IOException)
            {
                Console.Error.WriteLine("StoreServer: cannot serve on port " + settings.Port + ": " + e.Message);
                return 1;
            }
            using (Server server = started)
            {
                Console.WriteLine("Listening on " + server.Url);
                Console.Out.Flush();
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.Wait();
            }
            return 0;
        }
    }
}
