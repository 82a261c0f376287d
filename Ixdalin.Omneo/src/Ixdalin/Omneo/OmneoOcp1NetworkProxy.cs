/*
 * Reads and writes the network mode of a remote device through native DeviceNetwork calls,
 * addressing the object by session ID and object number and naming each property by text. Modes
 * travel as enum names, so each read parses text into OmneoDeviceType and the write sends the
 * name.
 */
namespace Ixdalin.Omneo
{
    using System;
    using System.Collections.ObjectModel;
    using Oca.Occ.DataTypes.Framework;
    using Ixdalin.Omneo.DataTypes;

    /// <summary>
    /// Proxy for the OMNEO OCP.1 network object of a device: the network modes (device types) it supports and the
    /// one it uses; a new mode takes effect after the device restarts.
    /// </summary>
    public class OmneoOcp1NetworkProxy : Oca.Occ.Proxies.Agents.OcaAgentProxy
    {
        public OmneoOcp1NetworkProxy(OcaSessionID sessionID, OcaONo targetONo) :
                base(sessionID, targetONo)
        {
        }

        public OcaStatus GetAvailableDeviceTypes(out ReadOnlyCollection<OmneoDeviceType> deviceTypes)
        {
            string names;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.DeviceNetwork.Read((ushort)this.SessionID, (uint)this.TargetONo, "AvailableDeviceTypes", out names);
            // The reply is a comma-separated list. Empty entries are dropped and each name is
            // trimmed before parsing, so a null or empty reply yields an empty collection. A name
            // the enum lacks makes Enum.Parse throw.
            deviceTypes = Array.AsReadOnly(Array.ConvertAll((names ?? string.Empty).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries),
                name => (OmneoDeviceType)Enum.Parse(typeof(OmneoDeviceType), name.Trim())));
            return (OcaStatus)(byte)returnvalue;
        }

        public OcaStatus GetCurrentDeviceType(out OmneoDeviceType deviceType)
        {
            string name;
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.DeviceNetwork.Read((ushort)this.SessionID, (uint)this.TargetONo, "CurrentDeviceType", out name);
            // Null or empty text maps to Unknown. Other text is parsed as is, without the trimming
            // done for the list.
            deviceType = string.IsNullOrEmpty(name) ? OmneoDeviceType.Unknown : (OmneoDeviceType)Enum.Parse(typeof(OmneoDeviceType), name);
            return (OcaStatus)(byte)returnvalue;
        }

        public OcaStatus SetCurrentDeviceType(OmneoDeviceType deviceType)
        {
            global::OcaNative.OcaStatus returnvalue = global::OcaNative.DeviceNetwork.Write((ushort)this.SessionID, (uint)this.TargetONo, "CurrentDeviceType", deviceType.ToString());
            return (OcaStatus)(byte)returnvalue;
        }
    }
}
