// Stand-in for a PRAESENSA system controller's Open Interface, for the logging server and the
// tests: listens on 127.0.0.1 (TLS, port 9403 unless told), answers login and event subscriptions,
// sends the events of its data file (faults, general and call events) and acknowledges/resets faults.
// Usage: mono OiController.exe [--port N] [--events FILE]
using System;
using System.IO;
using System.Threading;

namespace OiController
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = 9403;
            string events = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "events.txt");
            for (int index = 0; index + 1 < args.Length; index += 2)
            {
                if (args[index] == "--port")
                {
                    port = int.Parse(args[index + 1]);
                }
                else if (args[index] == "--events")
                {
                    events = args[index + 1];
                }
            }

            Controller controller;
            try
            {
                controller = new Controller(events);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
            port = controller.Start(port);
            Controller.Log("Open Interface stand-in on 127.0.0.1:{0}, events from {1}", port, events);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
