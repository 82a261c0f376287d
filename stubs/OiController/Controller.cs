// Stand-in for a system controller's Open Interface (see OiController.csproj): accepts Open
// Interface clients over TLS on 127.0.0.1, keeps the faults and sends the events of the data file.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Ixdalin.PRAESENSA.OpenInterface;

namespace OiController
{
    public class Controller
    {
        private readonly string user;
        private readonly string password;
        private readonly List<EventLine> pending;
        private readonly List<ControllerEvent> faults = new List<ControllerEvent>();
        private readonly List<Session> sessions = new List<Session>();
        private readonly object locker = new object();
        private readonly X509Certificate2 certificate = SelfSignedCertificate();
        private TcpListener listener;
        private int firstLogin = -1;
        private volatile bool running;

        public Controller(string eventsFile)
        {
            pending = EventData.Read(eventsFile, out user, out password);
            uint now = Now;
            foreach (EventLine line in pending.FindAll(delegate(EventLine l) { return l.Existing; }))
            {
                faults.Add(new ControllerEvent(line, now));
            }
            pending.RemoveAll(delegate(EventLine l) { return l.Existing; });
            pending.Sort(delegate(EventLine a, EventLine b) { return a.Seconds.CompareTo(b.Seconds); });
        }

        /// <summary>
        /// Listens on 127.0.0.1:port (0 picks a free port) and returns the port.
        /// </summary>
        public int Start(int port)
        {
            // Only clients on the same machine can reach this listener, because it binds to the
            // loopback address; a real controller is reached by its clients over the network.
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            running = true;
            new Thread(Accept) { IsBackground = true, Name = "Accept" }.Start();
            new Thread(RunTimeline) { IsBackground = true, Name = "Timeline" }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Stops listening and drops every connection, as a controller that goes off the network.
        /// </summary>
        public void Stop()
        {
            running = false;
            listener.Stop();
            foreach (Session session in Sessions)
            {
                session.Close();
            }
        }

        internal static uint Now
        {
            get { return (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds; }
        }

        internal static void Log(string format, params object[] args)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + string.Format(format, args));
        }

        internal bool Login(string userName, string userPassword)
        {
            bool accepted = (user == null) || (user == userName && password == userPassword);
            if (accepted)
            {
                Interlocked.CompareExchange(ref firstLogin, Environment.TickCount & int.MaxValue, -1);
            }
            return accepted;
        }

        internal void Closed(Session session)
        {
            lock (locker)
            {
                sessions.Remove(session);
            }
        }

        /// <summary>
        /// The active (not reset) faults as existing ones, the last one marked so; with none, DET_NoFaults.
        /// </summary>
        internal void SendExistingFaults(Session session)
        {
            lock (locker)
            {
                List<ControllerEvent> active = faults.FindAll(delegate(ControllerEvent e) { return !e.Reset; });
                if (active.Count == 0)
                {
                    EventLine none = new EventLine();
                    none.ClassId = EventData.ClassIdOf(typeof(DET_NoFaults));
                    none.Group = TOIDiagEventGroup.OIDEG_FAULTEVENTGROUP;
                    none.Originator = EventData.NoOriginator;
                    none.Fields = new byte[0];
                    session.SendEvent(TOIActionType.OIACT_EXISTING_LAST, new ControllerEvent(none, Now));
                }
                for (int index = 0; index < active.Count; index++)
                {
                    session.SendEvent(index == active.Count - 1 ? TOIActionType.OIACT_EXISTING_LAST : TOIActionType.OIACT_EXISTING, active[index]);
                }
            }
        }

        internal void AcknowledgeAllFaults(Session session)
        {
            lock (locker)
            {
                foreach (ControllerEvent fault in faults)
                {
                    if (!fault.Acknowledged && !fault.Reset)
                    {
                        fault.Acknowledged = true;
                        fault.AcknowledgeTime = Now;
                        fault.AcknowledgeOriginator = session.Originator;
                        Notify(TOIActionType.OIACT_ACKNOWLEDGED, fault);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the faults that are acknowledged and resolved.
        /// </summary>
        internal void ResetAllFaults(Session session)
        {
            lock (locker)
            {
                foreach (ControllerEvent fault in faults)
                {
                    if (fault.Resolved && !fault.Reset)
                    {
                        fault.Reset = true;
                        fault.ResetTime = Now;
                        fault.ResetOriginator = session.Originator;
                        // As a controller after a reset-all: the fault updated to state Reset, with its reset
                        // time and originator (the logging server takes these from an event in state Reset).
                        Notify(TOIActionType.OIACT_UPDATED, fault);
                    }
                }
            }
        }

        private List<Session> Sessions
        {
            get { lock (locker) { return new List<Session>(sessions); } }
        }

        private void Notify(TOIActionType action, ControllerEvent controllerEvent)
        {
            foreach (Session session in Sessions)
            {
                if (session.Subscribed(controllerEvent.Line.Group))
                {
                    session.SendEvent(action, controllerEvent);
                }
            }
        }

        private void Accept()
        {
            while (running)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    break;
                }
                Session session = new Session(this, client, certificate);
                lock (locker)
                {
                    sessions.Add(session);
                }
                new Thread(session.Run) { IsBackground = true, Name = "Session" }.Start();
            }
        }

        /// <summary>
        /// Applies each line when its seconds have passed since the first login. The resolve of a
        /// fault that is not acknowledged yet waits for its acknowledgement.
        /// </summary>
        private void RunTimeline()
        {
            while (running)
            {
                Thread.Sleep(200);
                if (firstLogin < 0)
                {
                    continue;
                }
                int elapsed = ((Environment.TickCount & int.MaxValue) - firstLogin) / 1000;
                lock (locker)
                {
                    foreach (EventLine line in pending.ToArray())
                    {
                        if (line.Seconds > elapsed)
                        {
                            break;
                        }
                        if (line.Resolve)
                        {
                            ControllerEvent fault = faults.Find(delegate(ControllerEvent e) { return e.Line.EventId == line.EventId && !e.Reset; });
                            if (fault != null && !fault.Acknowledged)
                            {
                                continue;
                            }
                            if (fault != null && !fault.Resolved)
                            {
                                fault.Resolved = true;
                                fault.ResolveTime = Now;
                                fault.ResolveOriginator = fault.AddOriginator;
                                Notify(TOIActionType.OIACT_RESOLVED, fault);
                            }
                        }
                        else
                        {
                            ControllerEvent newEvent = new ControllerEvent(line, Now);
                            if (line.Group == TOIDiagEventGroup.OIDEG_FAULTEVENTGROUP)
                            {
                                faults.Add(newEvent);
                            }
                            Notify(TOIActionType.OIACT_NEW, newEvent);
                        }
                        pending.Remove(line);
                    }
                }
            }
        }

        /// <summary>
        /// A self-signed certificate for the TLS side, made at start (the client does not check it unless strict).
        /// </summary>
        private static X509Certificate2 SelfSignedCertificate()
        {
            RSACryptoServiceProvider key = new RSACryptoServiceProvider(2048);
            Mono.Security.X509.X509CertificateBuilder builder = new Mono.Security.X509.X509CertificateBuilder(3);
            builder.SerialNumber = BitConverter.GetBytes(Environment.TickCount);
            builder.IssuerName = "CN=localhost";
            builder.SubjectName = "CN=localhost";
            builder.NotBefore = DateTime.Now.AddDays(-1);
            builder.NotAfter = DateTime.Now.AddYears(1);
            builder.SubjectPublicKey = key;
            builder.Hash = "SHA256";
            Mono.Security.X509.PKCS12 pkcs12 = new Mono.Security.X509.PKCS12();
            pkcs12.Password = "OiController";
            pkcs12.AddCertificate(new Mono.Security.X509.X509Certificate(builder.Sign(key)));
            pkcs12.AddPkcs8ShroudedKeyBag(key);
            X509Certificate2 loaded = new X509Certificate2(pkcs12.GetBytes(), "OiController");
            // Mono loads no key when one of its numbers starts with a zero byte (about 1 key in 100): make another.
            return loaded.HasPrivateKey ? loaded : SelfSignedCertificate();
        }
    }
}
