/*
 * Maps network interface settings between the OCP.1 interface type and the application's device
 * network interface model. Going to the model, the subnet prefix length becomes a dotted mask
 * string, and the numeric IP-parameters type and interface index are cast to the domain enums.
 * Going back, the model is matched by interface index against interfaces the device reported. Link
 * state, adapter speed and MAC address exist only on that device side, so they are copied from the
 * match. Two private helpers convert between prefix length and dotted mask.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Oca.Occ.DataTypes;
using Ixdalin.Omneo.MelriRia.Domain.Models;
using Oca.Ocp1;
using Ixdalin.Omneo.MelriRia.Domain.Enums;

namespace Ixdalin.Omneo.MelriRia.Business.Helpers.Converters
{
    public static class DtoNetworkInterface
    {
        /// <summary>
        /// Converts an Ocp1NetworkSystemInterfaceID type into an DeviceNetworkInterfaceModel to be used in App.
        /// </summary>
        /// <param name="ocp1NetworkInterface"></param>
        /// <returns></returns>
        public static DeviceNetworkInterfaceModel ConvertToDomain(Ocp1NetworkSystemInterfaceID ocp1NetworkInterface)
        {
            if (null == ocp1NetworkInterface)
            {
                throw new ArgumentNullException("ocp1NetworkInterface");
            }
            string ipAddress = ocp1NetworkInterface.IpAddress.Value;
            string subnetMask = ConvertSubnetLengthToMask((byte)ocp1NetworkInterface.SubnetMaskLength);
            string defaultGateway = ocp1NetworkInterface.DefaultGateway.Value;
            string dnsServer = ocp1NetworkInterface.DnsServer.Value;
            string dnsDomanName = ocp1NetworkInterface.DnsDomainName.Value;
            // Both enum conversions map purely by numeric value; no check is made that the number
            // names a defined member.
            NetworkSetting networkSetting = (NetworkSetting)ocp1NetworkInterface.IpParametersType;
            // Convert.ToInt32 throws OverflowException for an index above int.MaxValue; otherwise
            // the number is cast straight to NetworkInterfaces.
            NetworkInterfaces networkInterface = (NetworkInterfaces)Convert.ToInt32((uint)ocp1NetworkInterface.InterfaceIndex);
            DeviceNetworkInterfaceModel result = new DeviceNetworkInterfaceModel(ipAddress, subnetMask, defaultGateway, dnsServer, dnsDomanName, networkSetting, networkInterface);
            return result;
        }

        /// <summary>
        /// Converts a DeviceNetworkInterfaceModel into an Ocp1NetworkSystemInterfaceID, taking link state, speed and MAC address from the matching device interface.
        /// </summary>
        /// <param name="networkInterfaceModel"></param>
        /// <param name="ocp1NetworkSysteminterfaces"></param>
        /// <returns>null if no device interface has the model's interface index</returns>
        public static Ocp1NetworkSystemInterfaceID ConvertToOcpNetworkSystemInterfaceID(DeviceNetworkInterfaceModel networkInterfaceModel, List<Ocp1NetworkSystemInterfaceID> ocp1NetworkSysteminterfaces)
        {
            Ocp1NetworkSystemInterfaceID result = null;
            // Only the first device interface with the model's index is used; with no match the
            // method returns null, and a null list makes FirstOrDefault throw
            // ArgumentNullException.
            Ocp1NetworkSystemInterfaceID ocp1NetworkInterface = ocp1NetworkSysteminterfaces.FirstOrDefault(x => (uint)x.InterfaceIndex == (int)networkInterfaceModel.InterfaceIndex);

            if (ocp1NetworkInterface != null)
            {
                OcaUint32 interfaceIndex = (OcaUint32)(uint)networkInterfaceModel.InterfaceIndex;
                OcaString ipAddress = new OcaString(networkInterfaceModel.IpAddress);
                // The dotted mask string is turned back into a prefix length, and an unparseable
                // mask yields 0.
                OcaUint8 subnetLength = ConvertSubnetMaskToLength(networkInterfaceModel.SubnetMask);
                OcaString defaultGateway = new OcaString(networkInterfaceModel.DefaultGateway);
                OcaString dnsServer = new OcaString(networkInterfaceModel.DnsServer);
                OcaString dnsDomainName = new OcaString(networkInterfaceModel.DnsDomainName);
                Ocp1IPParametersType ipParametersType = (Ocp1IPParametersType)(byte)networkInterfaceModel.NetworkSetting;
                // LinkUp, AdapterSpeed and MacAddress come from the matched device interface
                // because the model does not carry them.
                result = new Ocp1NetworkSystemInterfaceID(interfaceIndex, ipAddress, subnetLength, defaultGateway, dnsServer, dnsDomainName, ocp1NetworkInterface.LinkUp, ocp1NetworkInterface.AdapterSpeed, ipParametersType, ocp1NetworkInterface.MacAddress);
            }

            return result;
        }

        /// <summary>
        /// calculates the subnetmask based on the prefix length in bits
        /// </summary>
        /// <param name="subnetMaskLength"></param>
        /// <returns></returns>
        private static string ConvertSubnetLengthToMask(byte subnetMaskLength)
        {
            // Returned as is if the IPAddress cannot be constructed.
            string result = "0.0.0.0";
            int mask = 0;
            byte count = 0;

            // Sets the top subnetMaskLength bits from bit 31 downward, so 24 gives 0xFFFFFF00 and
            // 0 skips the loop. Lengths above 32 still end with all bits set, because C# masks the
            // shift count to five bits.
            while (count < subnetMaskLength)
            {
                mask = mask | (1 << (31 - count));
                count = (byte)(++count);
            }

            // BitConverter emits the low-order byte first on little-endian hosts, so reversing
            // gives network order: 0xFFFFFF00 becomes 255,255,255,0, printed as 255.255.255.0.
            byte[] bytes = BitConverter.GetBytes(mask).AsEnumerable().Reverse().ToArray();
            try
            {
                IPAddress ipAddr = new IPAddress(bytes);
                result = ipAddr.ToString();
            }
            catch (ArgumentException)
            {
                return result;
            }
            return result;
        }

        /// <summary>
        /// converts subnetmask into the corresponding prefix length in bits.
        /// </summary>
        /// <param name="subnetMask"></param>
        /// <returns></returns>
        private static OcaUint8 ConvertSubnetMaskToLength(string subnetMask)
        {
            // Stays 0 when the string does not parse as an IP address.
            OcaUint8 result = (OcaUint8)0;
            IPAddress mask;
            if (IPAddress.TryParse(subnetMask, out  mask))
            {
                byte[] bytes = (mask.GetAddressBytes()).AsEnumerable().Reverse().ToArray();
                try
                {
                    Int32 maskValue = BitConverter.ToInt32(bytes, 0);
                    byte length = 0;

                    for (byte i = 0; i < 32; i++)
                    {
                        if (1 != ((maskValue >> 31 - i) & 1))
                        {
                            break;
                        }
                        ++length;
                    }
                    result = (OcaUint8)length;

                }
                catch (ArgumentException)
                {
                }
            }
            return result;
        }
    }
}
