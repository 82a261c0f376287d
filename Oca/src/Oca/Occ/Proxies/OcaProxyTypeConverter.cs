/*
 * Static conversions that turn raw values from native calls into the managed OCA types. Most are
 * plain casts; the event ID conversion splits one packed number into two fields. Several overloads
 * take a value that is already managed and return it unchanged, so the same call works whether a
 * value arrives in native or managed form.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.Proxies
{
    /// <summary>
    /// Turns the raw values the native side hands to proxies and event handlers into the managed
    /// data types.
    /// </summary>
    internal static class OcaProxyTypeConverter
    {
        public static Oca.Occ.DataTypes.Framework.OcaSessionID OcaSessionID(ushort sessionID)
        {
            return (Oca.Occ.DataTypes.Framework.OcaSessionID)sessionID;
        }

        public static Oca.Occ.DataTypes.Framework.OcaONo OcaONo(uint oNo)
        {
            return (Oca.Occ.DataTypes.Framework.OcaONo)oNo;
        }

        public static unsafe Oca.Occ.DataTypes.OcaBlob OcaBlob(global::OcaNative.OcaBlob* blob)
        {
            return (Oca.Occ.DataTypes.OcaBlob)blob;
        }

        public static unsafe Oca.Occ.DataTypes.Framework.OcaProperty OcaProperty(global::OcaNative.OcaProperty* property)
        {
            return (Oca.Occ.DataTypes.Framework.OcaProperty)property;
        }

        /// <summary>
        /// For example 0x00030001 gives DefLevel 3 and EventIndex 1.
        /// </summary>
        public static Oca.Occ.DataTypes.Framework.OcaEventID OcaEventID(uint eventID)
        {
            // The native event IDs are packed as DefLevel (high 16 bits) and EventIndex (low 16 bits).
            return new Oca.Occ.DataTypes.Framework.OcaEventID((OcaUint16)(ushort)(eventID >> 16), (OcaUint16)(ushort)(eventID & 0xFFFF));
        }

        /// <summary>
        /// Cast through byte, so the native and managed status values must match number for number.
        /// </summary>
        public static Oca.Occ.DataTypes.Framework.OcaStatus OcaStatus(global::OcaNative.OcaStatus status)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)status;
        }

        /// <summary>
        /// Identity overload: a status that is already managed passes through unchanged.
        /// </summary>
        public static Oca.Occ.DataTypes.Framework.OcaStatus OcaStatus(Oca.Occ.DataTypes.Framework.OcaStatus status)
        {
            return status;
        }

        /// <summary>
        /// The same byte-wise cast as for status: values map by number, not by name.
        /// </summary>
        public static Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType OcaPropertyChangeType(global::OcaNative.OcaPropertyChangeType changeType)
        {
            return (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)(byte)changeType;
        }

        public static Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType OcaPropertyChangeType(Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType)
        {
            return changeType;
        }

        /// <summary>
        /// Ramper state, time mode and interpolation law have only identity overloads here, each
        /// returning its argument unchanged.
        /// </summary>
        public static Oca.Occ.DataTypes.Agent.OcaRamperState OcaRamperState(Oca.Occ.DataTypes.Agent.OcaRamperState state)
        {
            return state;
        }

        public static Oca.Occ.DataTypes.Agent.OcaRamperTimeMode OcaRamperTimeMode(Oca.Occ.DataTypes.Agent.OcaRamperTimeMode timeMode)
        {
            return timeMode;
        }

        public static Oca.Occ.DataTypes.Agent.OcaRamperInterpolationLaw OcaRamperInterpolationLaw(Oca.Occ.DataTypes.Agent.OcaRamperInterpolationLaw interpolationLaw)
        {
            return interpolationLaw;
        }
    }
}
