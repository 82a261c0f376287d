using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Ixdalin.Omneo;
using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.Helpers.Tftp;
using Oca.HostInterface.Interfaces;

namespace Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin
{
    public static class TftpServerHelper
    {
        public static bool StartUsingServer(IPAddress localIPAddress, byte progressInterval, int maxNrHandlers)
        {
            bool serverUsable = true;
            lock (_locker)
            {
                if (_activeClients == 0)
                {
                    if (localIPAddress != null)
                    {
                        try
                        {
#if DEBUG
Logger.Log(string.Format("Trying to bind to: {0}", localIPAddress.ToString()));
#endif
                            _server = new TftpServer(localIPAddress, 0);
                            _server.Initialize(maxNrHandlers, progressInterval);
                            if (ServerEndPoint != null)
                            {
                                OcfHostInterface.LogInfo("Started TFTP server on {0}:{1}", localIPAddress, ServerEndPoint.Port);

                                _activeClients++;

                                _server.SessionProgress += OnSessionProgress;
                                _server.SessionFinished += OnSessionFinished;
                            }
                            else
                            {
                                _server.Teardown();
                                _server = null;
                                serverUsable = false;
                            }
                        }
                        catch (ArgumentOutOfRangeException x)
                        {
                            OcfHostInterface.LogError("Failed to start TFTP server on {0}:{1} ({2})", localIPAddress, GetServerPort(), x.Message);
                            if (_server != null)
                            {
                                _server.Teardown();
                                _server = null;
                            }
                            serverUsable = false;
                        }
                        catch (ArgumentNullException x)
                        {
                            OcfHostInterface.LogError("Failed to start TFTP server on {0}:{1} ({2})", localIPAddress, GetServerPort(), x.Message);
                            if (_server != null)
                            {
                                _server.Teardown();
                                _server = null;
                            }
                            serverUsable = false;
                        }
                        catch (SocketException x)
                        {
                            OcfHostInterface.LogError("Failed to start TFTP server on {0}:{1} ({2})", localIPAddress, GetServerPort(), x.Message);
                            if (_server != null)
                            {
                                _server.Teardown();
                                _server = null;
                            }
                            serverUsable = false;
                        }
                        catch (OutOfMemoryException x)
                        {
                            OcfHostInterface.LogError("Failed to start TFTP server on {0}:{1} ({2})", localIPAddress, GetServerPort(), x.Message);
                            if (_server != null)
                            {
                                _server.Teardown();
                                _server = null;
                            }
                            serverUsable = false;
                        }
                        catch (NullReferenceException x) // this also happens when the local socket does not have an IPV4 address
                        {
                            OcfHostInterface.LogError("Failed to start TFTP server on {0}:{1} ({2})", localIPAddress, GetServerPort(), x.Message);
                            if (_server != null)
                            {
                                _server.Teardown();
                                _server = null;
                            }
                            serverUsable = false;
                        }
                    }
                    else
                    {
                        OcfHostInterface.LogError("No local IPv4 address found");
                        serverUsable = false;
                    }
                }
                else
                {
                    _activeClients++;
                }
            }
            return serverUsable;
        }

        public static void StopUsingServer()
        {
            lock (_locker)
            {
                _activeClients--;

                if (_activeClients == 0)
                {
                    _server.SessionFinished -= OnSessionFinished;
                    _server.SessionProgress -= OnSessionProgress;
                    OcfHostInterface.LogInfo("Stopping TFTP server on {0}", ServerEndPoint.ToString());
                    foreach (string fileName in _serverData)
                    {
                        _server.RemoveData(fileName);
                    }
                    // we have to do the above BECAUSE
                    // when uploading two files back to back (ipmodel1 and ipmodel2), even if we call both _server.RemoveData and _server.ClearAllData, the first file seems to still remain in memory for the upcoming upload/slaves to get them errorneously, this would be fixed if we modify TftpServer in Helpers.dll project but it seems that they use that in other projects... so this hackish way does the trick.
                    _server.ClearAllData();
                    _serverData.Clear();
                    OcfHostInterface.LogInfo("Removed all files from TFTP server");
                    _server.Teardown();
                    ((BaseClass)_server).Dispose();
                    _server = null;
                }
            }
        }

        public static bool AddData(string fileName, byte[] data, bool cacheDataOnce = true)
        {
            bool serverUsable = true;
            lock (_locker)
            {
                if (_server != null)
                {
                    // no need to *AGAIN* addData those that are already in the TftpServer cache (not valid if TftpServer is being used by other clients)
                    if (!cacheDataOnce || !_serverData.Contains(fileName))
                    {
                        serverUsable = _server.AddData(fileName, data);
                        if (cacheDataOnce)
                            _serverData.Add(fileName);
                        if (serverUsable)
                        {
                            OcfHostInterface.LogInfo("Added file '{0}' to TFTP server", fileName);
                        }
                        else
                        {
                            OcfHostInterface.LogInfo("An error occured while adding file '{0}' to TFTP server", fileName);
                        }
                    }
                    else
                    {
                        OcfHostInterface.LogInfo("No need to add file '{0}' to TFTP server (already cached)", fileName);
                    }
                }
            }
            return serverUsable;
        }

        public static void RemoveData(string fileName)
        {
            if (_server != null)
            {
                _server.RemoveData(fileName);
            }
        }

        public static System.Net.IPEndPoint ServerEndPoint
        {
            get
            {
                return _server.LocalEndPoint;
            }
        }

        private static int GetServerPort()
        {
            return (_server != null && _server.LocalEndPoint != null) ? _server.LocalEndPoint.Port : 0;
        }

        public static event EventHandler<TftpProgressEventArgs> SessionProgress;
        static void OnSessionProgress(Object sender, TftpProgressEventArgs e)
        {
            if (SessionProgress != null)
            {
                SessionProgress(sender, e);
            }
        }

        public static event EventHandler<TftpFinishedEventArgs> SessionFinished;
        static void OnSessionFinished(Object sender, TftpFinishedEventArgs e)
        {
            if (SessionFinished != null)
            {
                SessionFinished(sender, e);
            }
        }

        private static List<string> _serverData = new List<string>();
        private static uint _activeClients = 0;
        private static TftpServer _server = null;
        private static System.Object _locker = new System.Object();
    }
}
