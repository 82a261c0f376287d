// Stand-in for a system controller's Open Interface (see OiController.csproj): one connected client,
// its frames read and written with OpenInterfaceNetLibrary's message classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Ixdalin.PRAESENSA.OpenInterface;

namespace OiController
{
    class Session
    {
        // The enums also hold the logging server's spellings, so their ToString is not the protocol name.
        private static readonly string[] ACTIONS = { "new", "acknowledged", "resolved", "reset", "updated", "removed", "existing", "existing-last" };
        private static readonly string[] STATES = { "new", "acknowledged", "resolved", "reset" };

        private readonly Controller controller;
        private readonly TcpClient client;
        private readonly X509Certificate2 certificate;
        private readonly IPEndPoint remote;
        private readonly object sendLock = new object();
        private readonly List<TOIDiagEventGroup> subscriptions = new List<TOIDiagEventGroup>();
        private Stream stream;
        private Timer keepAlive;
        private int lastSend = Environment.TickCount;
        private string userName;

        public Session(Controller controller, TcpClient client, X509Certificate2 certificate)
        {
            this.controller = controller;
            this.client = client;
            this.certificate = certificate;
            remote = (IPEndPoint)client.Client.RemoteEndPoint;
        }

        /// <summary>
        /// The originator of what this client does: an Open Interface originator with its address and user.
        /// </summary>
        public byte[] Originator
        {
            get
            {
                return EventData.Originator("OpenInterfaceEventOriginator", string.Format("s:\"\" u:{0} h:{1} s:\"{2}\"",
                    (uint)IPAddress.NetworkToHostOrder(BitConverter.ToInt32(remote.Address.GetAddressBytes(), 0)), remote.Port, userName));
            }
        }

        public bool Subscribed(TOIDiagEventGroup group)
        {
            lock (subscriptions)
            {
                return userName != null && subscriptions.Contains(group);
            }
        }

        public void Run()
        {
            Controller.Log("{0} connected", remote);
            try
            {
                SslStream ssl = new SslStream(client.GetStream(), false);
                ssl.AuthenticateAsServer(certificate);
                stream = ssl;
                // Like the client: a keep-alive when nothing was sent for 3 s.
                keepAlive = new Timer(delegate
                {
                    if (Environment.TickCount - lastSend > 3000)
                    {
                        Send(new OIP_KeepAlive());
                    }
                }, null, 3000, 3000);

                while (true)
                {
                    byte[] header = ReadExactly(8);
                    uint classId = BitConverter.ToUInt32(header, 0);
                    uint length = BitConverter.ToUInt32(header, 4);
                    byte[] body = ReadExactly((int)length - 8);
                    OpenInterfaceClassMarshaller message = OpenInterfaceClassMarshaller.GetMessage(classId, length, new BinaryReader(new MemoryStream(body)));
                    Handle(classId, message);
                }
            }
            catch (Exception e)
            {
                Controller.Log("{0} closed ({1})", remote, e.Message);
            }
            Close();
            controller.Closed(this);
        }

        public void Close()
        {
            if (keepAlive != null)
            {
                keepAlive.Dispose();
            }
            client.Close();
        }

        public void SendEvent(TOIActionType action, ControllerEvent controllerEvent)
        {
            byte[] diagEvent = controllerEvent.ToBytes();
            MemoryStream frame = new MemoryStream();
            BinaryWriter w = new BinaryWriter(frame);
            // OIP_DiagEventNotification: header, session, sequence, action, then the event.
            w.Write(EventData.ClassIdOf(typeof(OIP_DiagEventNotification)));
            w.Write((uint)(8 + 8 + 4 + diagEvent.Length));
            w.Write(0u);
            w.Write(0u);
            w.Write((uint)action);
            w.Write(diagEvent);
            Controller.Log("{0} <- {1} event {2} (class 0x{3:X}, state {4})", remote, ACTIONS[(int)action], controllerEvent.Line.EventId, controllerEvent.Line.ClassId, STATES[(int)controllerEvent.State]);
            Write(frame.ToArray());
        }

        private void Handle(uint classId, OpenInterfaceClassMarshaller message)
        {
            Controller.Log("{0} -> {1}", remote, message == null ? string.Format("unknown class 0x{0:X}", classId) : message.GetType().Name);
            if (message is OIP_Login)
            {
                OIP_Login login = (OIP_Login)message;
                bool accepted = controller.Login(login.Username, login.Password);
                if (accepted)
                {
                    userName = login.Username;
                }
                Send(new OIP_LoginResponse(accepted ? OI_ERROR.ERROR_OK : OI_ERROR.ERROR_INVALID_PARAMETERS));
            }
            else if (message is OIP_SetSubscriptionEvents)
            {
                OIP_SetSubscriptionEvents subscription = (OIP_SetSubscriptionEvents)message;
                Send(new OIP_SetSubscriptionEventsResponse(Result()));
                if (userName != null)
                {
                    lock (subscriptions)
                    {
                        subscriptions.Remove(subscription.DiagEventGroup);
                        if (subscription.Subscription)
                        {
                            subscriptions.Add(subscription.DiagEventGroup);
                        }
                    }
                    if (subscription.Subscription && subscription.DiagEventGroup == TOIDiagEventGroup.OIDEG_FAULTEVENTGROUP)
                    {
                        controller.SendExistingFaults(this);
                    }
                }
            }
            else if (message is OIP_AckAllFaults)
            {
                Send(new OIP_AckAllFaultsResponse(Result()));
                if (userName != null)
                {
                    controller.AcknowledgeAllFaults(this);
                }
            }
            else if (message is OIP_ResetAllFaults)
            {
                Send(new OIP_ResetAllFaultsResponse(Result()));
                if (userName != null)
                {
                    controller.ResetAllFaults(this);
                }
            }
        }

        private OI_ERROR Result()
        {
            return userName != null ? OI_ERROR.ERROR_OK : OI_ERROR.ERROR_MUST_LOGIN_FIRST;
        }

        private void Send(OpenInterfaceMessage message)
        {
            byte[] buffer = new byte[message.Size];
            message.Marshal(new BinaryWriter(new MemoryStream(buffer)));
            Write(buffer);
        }

        private void Write(byte[] buffer)
        {
            try
            {
                lock (sendLock)
                {
                    stream.Write(buffer, 0, buffer.Length);
                    lastSend = Environment.TickCount;
                }
            }
            catch (Exception e)
            {
                Controller.Log("{0} send failed ({1})", remote, e.Message);
                Close();
            }
        }

        private byte[] ReadExactly(int count)
        {
            byte[] buffer = new byte[count];
            int done = 0;
            while (done < count)
            {
                int read = stream.Read(buffer, done, count - done);
                if (read == 0)
                {
                    throw new EndOfStreamException("connection closed");
                }
                done += read;
            }
            return buffer;
        }
    }
}
