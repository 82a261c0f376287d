/*
 * Reads the Windows IPv4 ARP table through the IP Helper function GetIpNetTable and returns it as
 * IpNetRow objects. The native function is called twice: first without a buffer to learn the
 * needed size, then with an unmanaged buffer of that size. Each packed MIB_IPNETROW in the result
 * is copied into a struct and turned into an index, dash-separated hex MAC text, an entry type and
 * an IPAddress. The buffer is freed in a finally block whether or not conversion throws.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Net;
using System.Runtime.InteropServices;

namespace Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin
{
    internal static class NativeMethods
    {
        /// <summary>
        /// Sequential layout of one native row: two 4-byte fields, eight single bytes for the
        /// physical address, then address and type, 24 bytes in all, which is also the stride used
        /// to walk the table.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MIB_IPNETROW
        {
            [MarshalAs(UnmanagedType.U4)]
            public int dwIndex;
            [MarshalAs(UnmanagedType.U4)]
            public int dwPhysAddrLen;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac0;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac1;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac2;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac3;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac4;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac5;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac6;
            [MarshalAs(UnmanagedType.U1)]
            public byte mac7;
            [MarshalAs(UnmanagedType.U4)]
            public int dwAddr;
            [MarshalAs(UnmanagedType.U4)]
            public int dwType;
        }

        /// <summary>
        /// Type of arp entry
        /// </summary>
        public enum IpNetRowTypeEnum
        {
            /// <summary>
            /// The numbers match the raw dwType values, which are cast to this enum without a range
            /// check.
            /// </summary>
            Other = 1,
            Unknown = 2,
            Dynamic = 3,
            Static = 4
        }

        /// <summary>
        /// Single arp entry
        /// </summary>
        public class IpNetRow
        {
            /// <summary>
            /// Network interface index
            /// </summary>
            public int index;
            /// <summary>
            /// MAC address
            /// </summary>
            public string physAddress;
            /// <summary>
            /// Arp entry type
            /// </summary>
            public IpNetRowTypeEnum type;
            /// <summary>
            /// IP address
            /// </summary>
            public System.Net.IPAddress ipAddress;
        }

        private const int MAXLEN_PHYSADDR = 8;
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        [DllImport("IpHlpApi.dll")]
        [return: MarshalAs(UnmanagedType.U4)]
        private static extern int GetIpNetTable(
            IntPtr pIpNetTable,
            [MarshalAs(UnmanagedType.U4)] ref int pdwSize,
            [MarshalAs(UnmanagedType.Bool)] bool bOrder);

        public static IpNetRow[] GetIpNetTable()
        {
            IpNetRow[] arpRows;

            int bytesNeeded = 0;
            // This sizing call passes no buffer, and only ERROR_INSUFFICIENT_BUFFER lets the
            // method continue; any other code, success included, becomes a Win32Exception.
            int result = GetIpNetTable(IntPtr.Zero, ref bytesNeeded, false);
            if (result != ERROR_INSUFFICIENT_BUFFER)
            {
                throw new Win32Exception(result);
            }

            IntPtr buffer = IntPtr.Zero;
            try
            {
                // If the allocation throws, buffer is still IntPtr.Zero, which FreeCoTaskMem in
                // the finally block ignores.
                buffer = Marshal.AllocCoTaskMem(bytesNeeded);
                // Any nonzero result here throws, with no retry if the required size has changed
                // since the first call.
                result = GetIpNetTable(buffer, ref bytesNeeded, false);
                if (result != 0)
                {
                    throw new Win32Exception(result);
                }

                // The table starts with a 4-byte entry count and the rows follow directly after
                // it, so row i is read at offset 4 + i * 24; for example, row 2 starts at byte 52.
                int entries = Marshal.ReadInt32(buffer);
                IntPtr currentBuffer = new IntPtr(buffer.ToInt64() + Marshal.SizeOf(typeof(int)));
                arpRows = new IpNetRow[entries];

                for (int index = 0; index < entries; index++)
                {
                    MIB_IPNETROW ipRow = (MIB_IPNETROW)Marshal.PtrToStructure(
                          new IntPtr(currentBuffer.ToInt64() + index * Marshal.SizeOf(typeof(MIB_IPNETROW))),
                          typeof(MIB_IPNETROW));
                    IpNetRow item = new IpNetRow();
                    item.type = (IpNetRowTypeEnum)ipRow.dwType;
                    item.index = ipRow.dwIndex;

                    StringBuilder macAddress = new StringBuilder();
                    // dwPhysAddrLen decides how many of the eight bytes appear, each as two
                    // uppercase hex digits joined by dashes: length 6 gives text like
                    // 00-1A-2B-3C-4D-5E, length 0 gives an empty string, and lengths above 8 still
                    // stop at eight bytes.
                    if (ipRow.dwPhysAddrLen > 0)
                    {
                        macAddress.Append(ipRow.mac0.ToString("X2", CultureInfo.InvariantCulture));
                    }
                    if (ipRow.dwPhysAddrLen > 1)
                    {
                        macAddress.Append("-" + ipRow.mac1.ToString("X2", CultureInfo.InvariantCulture));
                    }
                    if (ipRow.dwPhysAddrLen > 2)
                    {
                        macAddress.Append("-" + ipRow.mac2.ToString("X2", CultureInfo.InvariantCulture));
                    }
                    if (ipRow.dwPhysAddrLen > 3)
                    {
                        macAddress.Append("-" + ipRow.mac3.ToString("X2", CultureInfo.InvariantCulture));
                    }
                    if (ipRow.dwPhysAddrLen > 4)
                    {
                        macAddress.Append("-" + ipRow.mac4.ToString("X2", CultureInfo.InvariantCulture));
                    }
                    if (ipRow.dwPhysAddrLen > 5)
                    {
                        macAddress.Append("-" + ipRow.mac5.ToString("X2", CultureInfo.InvariantCulture));
                    }
                    if (ipRow.dwPhysAddrLen > 6)
                    {
                        macAddress.Append("-" + ipRow.mac6.ToString("X2", CultureInfo.InvariantCulture));
                    }
                    if (ipRow.dwPhysAddrLen > 7)
                    {
                        macAddress.Append("-" + ipRow.mac7.ToString("X2", CultureInfo.InvariantCulture));
                    }

                    item.physAddress = macAddress.ToString();
                    // Casting through uint keeps a negative dwAddr from sign-extending into a
                    // negative long, which IPAddress rejects; on a little-endian host the bytes 0A
                    // 00 00 C8 read as 0xC800000A become 3355443210 and give 10.0.0.200.
                    item.ipAddress = new IPAddress((long)(uint)ipRow.dwAddr);

                    arpRows[index] = item;
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(buffer);
            }

            return arpRows;
        }
    }
}
