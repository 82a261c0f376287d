/*
 * Drives a device bootloader over UDP. Initialize binds a local socket and starts a background
 * thread that polls it and queues every datagram it receives; Teardown stops that thread and
 * releases the socket and the queue. Each public command builds a frame whose first two bytes are
 * placeholders. SendCommand fills them through PrepareCommand (a length byte, then a CRC-8 over
 * the rest), resolves the target and sends to port 55000. The resolved address is cached in shared
 * fields so that a later failure to resolve the same host can fall back to it; only GetStatus
 * reads replies from the queue.
 */
using Ixdalin.Omneo.Helpers;
using Oca.HostInterface.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.Cap7Zynq
{
    public class Cap7ZynqBootloaderProtocol
    {

        #region Fields
        /// <summary>
        /// Gates every command, which returns false while it is clear, and makes a repeated
        /// Initialize do nothing until Teardown clears it.
        /// </summary>
        private bool m_bInitialized = false;

        private const ushort CAP7CMD_SERVICE_PORT = 55000;
        private UdpClient m_udpSocket = null;

        /// <summary>
        /// The CRC byte sits in the upper half of a 16-bit value. XORing this value before the
        /// shift equals XORing 0x07 after it, so Crc8 works as the bitwise CRC-8 with polynomial
        /// 0x07.
        /// </summary>
        private const UInt16 POLYNOMIAL = 0x8380;

        /// <summary>
        /// Every frame has its length byte at index 0 and its CRC byte at index 1; the command code
        /// and any payload follow from index 2.
        /// </summary>
        private const int MSG_HEADER_LENGTH = 2;
        private const int MSG_LENGTH_POS = 0;
        private const int MSG_CRC_POS = 1;

        private enum Cap7Cmd
        {
            CAP7CMD_NONE = 0,
            CAP7CMD_CONNECT = 1,
            CAP7CMD_UPGRADE = 2,
            CAP7CMD_BOOT = 3,
            CAP7CMD_RESET = 4,
            CAP7CMD_STATUS = 5,
            CAP7CMD_LAST = 6
        };

        private enum Cap7Response
        {
            /// <summary>
            /// GetStatus expects this code at index 2 of a reply, then reads the status from index
            /// 3 and, when present, the NAND type from index 4.
            /// </summary>
            CAP7RESP_STATUS = 0x85
        };

        public enum UpgradeStatus
        {
            STATUS_BOOTED = 0,
            STATUS_PROG_SUCCEEDED = 1,
            STATUS_PROG_FAILED = 2,
            STATUS_PROG_ERROR = 3,
            STATUS_PROG_TIMEOUT = 4,
            STATUS_PROG_UNKNOWN = 5
        };

        public enum NandType
        {
            NAND_TYPE_2K = 0,
            NAND_TYPE_4K = 1,
            NAND_TYPE_NONE = 2
        };

        private Thread m_udpReceiveThread = null;
        private bool m_bThreadRunning = false;

        /// <summary>
        /// The address the last command was sent to, and the host string it was resolved from;
        /// SendCommand reuses the address when that same host later fails to resolve.
        /// </summary>
        private string m_lastKnownIPAddress = String.Empty;
        private string m_lastKnownHost = String.Empty;
        
        /// <summary>
        /// Filled by the receive thread and drained only by GetStatus.
        /// </summary>
        private BlockingQueue<byte[]> m_receivedQueue = null;
        #endregion

        #region Methods

        #region Initialize
        /// <summary>
        /// Binds to localEndPoint and starts the receive thread. A second call while initialized
        /// changes nothing, even with a different endpoint.
        /// </summary>
        public void Initialize(IPEndPoint localEndPoint)
        {
            if(m_bInitialized == false)
            {
                m_receivedQueue = new BlockingQueue<byte[]>();

                m_udpSocket = new UdpClient(localEndPoint);

                m_lastKnownIPAddress = String.Empty;

                m_udpReceiveThread = new Thread(new ThreadStart(Run));
                m_udpReceiveThread.Name = "CAP7ZynqUdpReceiveThread";
                // As a background thread it does not keep the process alive if Teardown is never
                // called.
                m_udpReceiveThread.IsBackground = true;
                m_udpReceiveThread.Start();

                m_bInitialized = true;
            }
        }
        #endregion

        #region Teardown
        /// <summary>
        /// Clearing the flag lets Run leave its loop after at most one 100 ms sleep; the join waits
        /// 250 ms before aborting the thread. Once this returns, Initialize may be called again.
        /// </summary>
        public void Teardown()
        {
            m_bThreadRunning = false;
            if (!m_udpReceiveThread.Join(250))
            {
                m_udpReceiveThread.Abort();
            }
            m_udpReceiveThread = null;

            m_lastKnownIPAddress = String.Empty;

            if(m_udpSocket != null)
            {
                m_udpSocket.Dispose();
                m_udpSocket = null;
            }

            // Closed only after the receive thread has been joined or aborted.
            m_receivedQueue.Close();
            m_receivedQueue = null;

            m_bInitialized = false;
        }
        #endregion

        #region Connect
        public bool Connect(String hostOrIpAddress)
        {
            bool bRetVal = false;

            if (m_bInitialized == true)
            {
                // The two zero bytes are placeholders that PrepareCommand overwrites, so the frame
                // sent is {3, 0x07, 1}, because the CRC of the single byte 1 is 0x07.
                byte[] data = { 0, 0, (byte)Cap7Cmd.CAP7CMD_CONNECT };
                bRetVal = SendCommand(data, hostOrIpAddress);
            }
            return bRetVal;
        }
        #endregion

        #region Upgrade
        public bool Upgrade(IPEndPoint tftpEndPoint, String hostOrIpAddress, String bootImage, String linuxImage)
        {
            bool bRetVal = false;

            if (m_bInitialized == true)
            {
                // After the command code the payload is ASCII text of the form "<tftp
                // address>:<port>;<boot image>;<linux image>;", with a separator after each field,
                // the last one included. Encoding.ASCII turns any non-ASCII character in the image
                // names into '?'.
                MemoryStream ms = new MemoryStream();
                ms.WriteByte(0);
                ms.WriteByte(0);
                ms.WriteByte((byte)Cap7Cmd.CAP7CMD_UPGRADE);
                byte[] bytes = Encoding.ASCII.GetBytes(tftpEndPoint.Address.ToString());
                ms.Write(bytes, 0, bytes.Length);
                ms.WriteByte((byte)':');
                bytes = Encoding.ASCII.GetBytes(tftpEndPoint.Port.ToString());
                ms.Write(bytes, 0, bytes.Length);
                ms.WriteByte((byte)';');

                bytes = Encoding.ASCII.GetBytes(bootImage);
                ms.Write(bytes, 0, bytes.Length);
                ms.WriteByte((byte)';');

                bytes = Encoding.ASCII.GetBytes(linuxImage);
                ms.Write(bytes, 0, bytes.Length);
                ms.WriteByte((byte)';');

                byte[] data = ms.ToArray();
                ms.Close();

                bRetVal = SendCommand(data, hostOrIpAddress);
            }
            return bRetVal;
        }
        #endregion

        #region Boot
        public bool Boot(String hostOrIpAddress)
        {
            bool bRetVal = false;

            if (m_bInitialized == true)
            {
                // Same three-byte shape as Connect; the frame sent is {3, 0x09, 3}.
                byte[] data = { 0, 0, (byte)Cap7Cmd.CAP7CMD_BOOT };

                bRetVal = SendCommand(data, hostOrIpAddress);
            }
            return bRetVal;
        }
        #endregion

        #region Reset
        public bool Reset(String hostOrIpAddress)
        {
            bool bRetVal = false;

            if (m_bInitialized == true)
            {
                // The frame sent is {3, 0x1C, 4}.
                byte[] data = { 0, 0, (byte)Cap7Cmd.CAP7CMD_RESET };
                bRetVal = SendCommand(data, hostOrIpAddress);
            }
            return bRetVal;
        }
        #endregion

        #region GetStatus
        /// <summary>
        /// Sends a status request and takes the next queued datagram. A reply of four or more bytes
        /// that has another code at index 2 still returns true, with STATUS_PROG_UNKNOWN and
        /// NAND_TYPE_NONE. A null or shorter reply returns false with STATUS_PROG_ERROR, and an
        /// InvalidOperationException from the dequeue returns false with STATUS_PROG_TIMEOUT.
        /// </summary>
        public bool GetStatus(String hostOrIpAddress, out UpgradeStatus status, out NandType nandType)
        {
            bool bRetVal = false;
            status = UpgradeStatus.STATUS_PROG_UNKNOWN;
            nandType = NandType.NAND_TYPE_NONE;

            if (m_bInitialized == true)
            {
                byte[] data = { 0, 0, (byte)Cap7Cmd.CAP7CMD_STATUS };
                bRetVal = SendCommand(data, hostOrIpAddress);

                if (bRetVal == true)
                {
                    try
                    {
                        byte[] receivedData = m_receivedQueue.Dequeue(1000);
                        if ((receivedData != null) && (receivedData.Length >= 4))
                        {
                            if ((byte)Cap7Response.CAP7RESP_STATUS == receivedData[2])
                            {
                                // Byte 3 is cast directly, so any value above 5 becomes an unnamed
                                // UpgradeStatus.
                                status = (UpgradeStatus)receivedData[3];
                                if(receivedData.Length > 4)
                                {
                                    nandType = (NandType)receivedData[4];
                                }
                                else
                                {
                                    // A four-byte reply carries no NAND byte and is read as 2K
                                    // NAND.
                                    nandType = NandType.NAND_TYPE_2K;
                                }
                            }
                        }
                        else
                        {
                            status = UpgradeStatus.STATUS_PROG_ERROR;
                            nandType = NandType.NAND_TYPE_NONE;
                            OcfHostInterface.LogError("Status response error {0}.", hostOrIpAddress);
                            bRetVal = false;
                        }
                    }
                    catch (System.InvalidOperationException)
                    {
                        status = UpgradeStatus.STATUS_PROG_TIMEOUT;
                        nandType = NandType.NAND_TYPE_NONE;
                        OcfHostInterface.LogError("Status response timeout {0}.", hostOrIpAddress);
                        bRetVal = false;
                    }
                }
            }
            return bRetVal;
        }
        #endregion

        #region Receive
        /// <summary>
        /// Polls Available instead of blocking in Receive, so the loop rechecks m_bThreadRunning at
        /// least every 100 ms. Only one datagram is read per pass.
        /// </summary>
        private void Run()
        {
            m_bThreadRunning = true;

            while (m_bThreadRunning)
            {
                if (m_udpSocket.Available > 0)
                {
                    try
                    {
                        // Receive fills in the sender here, but the sender is not kept, so queued
                        // datagrams carry no source.
                        IPEndPoint remoteIPEndPoint = new IPEndPoint(IPAddress.Any, 0);
                        Byte[] receiveBytes = m_udpSocket.Receive(ref remoteIPEndPoint);

                        m_receivedQueue.Enqueue(receiveBytes);
                    }
                    catch (SocketException sockex)
                    {
                        // Errors are logged and the loop continues, so one failed receive does not
                        // end the thread.
                        OcfHostInterface.LogWarning("UDP socket error while receiving, err: {0}", sockex.Message);
                    }
                    catch(Exception ex)
                    {
                        OcfHostInterface.LogWarning("Unable to receive UDP data, err: {0}", ex.Message);
                    }
                }
                Thread.Sleep(100);
            }
        }
        #endregion

        #region SendCommand
        /// <summary>
        /// Frames the data, resolves hostOrIpAddress and sends to the cached address on port 55000.
        /// Returning true means only that the socket accepted the datagram, not that the device
        /// answered. A literal IP address skips DNS; a name uses the first address DNS returns.
        /// </summary>
        private bool SendCommand(byte[] data, String hostOrIpAddress)
        {
            bool bRetVal = false;
            if (PrepareCommand(ref data))
            {
                try
                {
                    IPAddress parsedAddress;
                    IPHostEntry hostEntry = IPAddress.TryParse(hostOrIpAddress, out parsedAddress)
                        ? new IPHostEntry { AddressList = new IPAddress[] { parsedAddress } }
                        : Dns.GetHostEntry(hostOrIpAddress);
                    // An empty address list leaves both cached fields unchanged, so the send goes
                    // to whatever address was cached before.
                    if(hostEntry.AddressList.Length > 0)
                    {
                        String ipAddress = hostEntry.AddressList[0].ToString();
                        // The first resolved address replaces the cached one, and commands go to
                        // that cached address. If resolution throws, the previous address is
                        // reused for the same host, so a device that briefly drops out of name
                        // resolution still receives commands.
                        if((String.IsNullOrEmpty(ipAddress) == false) && (ipAddress != m_lastKnownIPAddress))
                        {
                            m_lastKnownIPAddress = ipAddress;
                        }
                        m_lastKnownHost = hostOrIpAddress;
                    }
                }
                catch(Exception)
                {
                    // An address resolved for another device is not used for this one.
                    if (hostOrIpAddress != m_lastKnownHost)
                    {
                        m_lastKnownIPAddress = String.Empty;
                    }
                    OcfHostInterface.LogInfo("Unable to resolve hostname: {0}, using last known IP address {1}", hostOrIpAddress, m_lastKnownIPAddress);
                }

                // Empty after Initialize or Teardown until some resolution succeeds, and after a
                // failure for a host other than the last one.
                if(String.IsNullOrEmpty(m_lastKnownIPAddress) == false)
                {
                    try
                    {
                        m_udpSocket.Send(data, data.Length, m_lastKnownIPAddress, CAP7CMD_SERVICE_PORT);
                        bRetVal = true;
                    }
                    catch(SocketException sockex)
                    {
                        OcfHostInterface.LogError("Unable to send UDP command to: {0}, err = {1}", m_lastKnownIPAddress, sockex.Message);
                    }
                }
                else
                {
                    OcfHostInterface.LogError("Unable to resolve hostname: {0}", hostOrIpAddress);
                }
            }
            return bRetVal;
        }
        #endregion

        #region PrepareCommand
        /// <summary>
        /// Writes, in place, the total frame length into byte 0 and the CRC of bytes 2 onward into
        /// byte 1. A null frame, or one of two bytes or fewer, is rejected and nothing is sent.
        /// </summary>
        private bool PrepareCommand(ref byte[] data)
        {
            bool bRetVal = false;

            if ((data != null) && (data.Length > MSG_HEADER_LENGTH))
            {
                // The cast keeps only the low 8 bits, so a 300-byte frame would carry 44.
                data[MSG_LENGTH_POS] = (byte)data.Length;
                byte[] crcData = new byte[data.Length - MSG_HEADER_LENGTH];
                System.Array.Copy(data, MSG_HEADER_LENGTH, crcData, 0, crcData.Length);
                data[MSG_CRC_POS] = CalculateCRC(crcData);
                bRetVal = true;
            }
            return bRetVal;
        }
        #endregion

        #region CalculateCRC
        /// <summary>
        /// Moves each byte, XORed with the running CRC, into the upper half of a 16-bit value and
        /// lets Crc8 run eight shift steps on it. It starts from 0 with no final XOR. Example: {5}
        /// gives 0x1B. An empty array gives 0, though PrepareCommand never passes one.
        /// </summary>
        private byte CalculateCRC(byte[] data)
        {
            byte bCrc = 0;

            for (int i = 0; i < data.Length; ++i)
            {
                bCrc = Crc8((UInt16)((bCrc ^ data[i]) << 8));
            }

            return bCrc;
        }
        #endregion

        #region Crc8
        /// <summary>
        /// On each step, POLYNOMIAL is XORed in whenever bit 15 is set, and then the value shifts
        /// left. The XOR clears bit 15, so the shift loses nothing, and after eight steps the upper
        /// byte is the new CRC. Example: 0x0100 reaches 0x8000 after seven shifts, and the eighth
        /// XOR and shift give 0x0700, so the result is 0x07.
        /// </summary>
        private byte Crc8(UInt16 val)
        {
            for (int j = 0; j < 8; ++j)
            {
                if ((val & 0x8000) != 0)
                    val ^= POLYNOMIAL;

                val <<= 1;
            }

            return (byte)(val >> 8);
        }
        #endregion

        #endregion
    }
}
