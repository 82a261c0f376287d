/*
 * Gives media clock agents static access to native property descriptors and instance setters for
 * type and domain ID. Each descriptor is fetched from a native call and converted with an explicit
 * cast. Each setter casts the base Native pointer to a media clock, calls the native setter and
 * returns its status converted to the managed OcaStatus, so failures come back as a value rather
 * than an exception.
 */
using System;

namespace Oca.Occ.ControlClasses.Agents
{
    public abstract class OcaMediaClock: OcaAgent
    {
        protected OcaMediaClock()
        {
        }

        /// <summary>The AES70 class identification of the media clock (1.2.7).</summary>
        public static Oca.Occ.DataTypes.Framework.OcaClassID ClassID => new Oca.Occ.DataTypes.Framework.OcaClassID(1, 2, 7);

        /// <summary>
        /// Each get makes a fresh native call and cast, so the result is not cached between reads.
        /// </summary>
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor TypePropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.NativeMethods.GetMediaClockTypePropertyDescriptor();
            }
        }

        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor DomainIDPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.NativeMethods.GetMediaClockDomainIDPropertyDescriptor();
            }
        }

        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor RatesSupportedPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.NativeMethods.GetMediaClockRatesSupportedPropertyDescriptor();
            }
        }

        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor CurrentRatePropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.NativeMethods.GetMediaClockCurrentRatePropertyDescriptor();
            }
        }

        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor LockStatePropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.NativeMethods.GetMediaClockLockStatePropertyDescriptor();
            }
        }

        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetType(Oca.Occ.DataTypes.Sampling.OcaMediaClockType type)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus rvalue;

            // Native comes from the base class; the cast assumes it points at a media clock
            // structure.
            global::OcaNative.OcaMediaClock* this_ = (global::OcaNative.OcaMediaClock*)this.Native;
            global::OcaNative.OcaStatus local = global::OcaNative.NativeMethods.MediaClockSetType(this_, (global::OcaNative.OcaMediaClockType)type);

            // Keeps this object reachable until the native call returns, so its memory is not
            // collected mid-call.
            GC.KeepAlive(this);

            rvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)local;
            return rvalue;
        }

        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetDomainID(Oca.Occ.DataTypes.OcaUint16 id)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus rvalue;

            global::OcaNative.OcaMediaClock* this_ = (global::OcaNative.OcaMediaClock*)this.Native;
            global::OcaNative.OcaStatus local = global::OcaNative.NativeMethods.MediaClockSetDomainID(this_, (ushort)id);

            GC.KeepAlive(this);

            rvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)local;
            return rvalue;
        }
    }
}
