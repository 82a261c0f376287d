using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Clocking;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.MediaCoding;
using Oca.Occ.DataTypes.Sampling;

namespace Oca.Occ.ControlClasses.Agents
{
    /// <summary>
    /// Represents an <see cref="T:OcaMediaClock3"/>. This is an abstract class.
    /// </summary>
    public abstract class OcaMediaClock3 : OcaAgent
    {
        #region property descriptors
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property Availability.</summary>
        public static unsafe OcaPropertyDescriptor AvailabilityPropertyDescriptor
        {
            // Each read wraps the native descriptor again, because no instance is cached.
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaMediaClock3_Export.OcaMediaClock3_Availability_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property TimeSourceONo.</summary>
        public static unsafe OcaPropertyDescriptor TimeSourceONoPropertyDescriptor
        {
            // This descriptor is named TimeSourceONo but is backed by the native
            // CurrentTimeSourceONo getter.
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaMediaClock3_Export.OcaMediaClock3_CurrentTimeSourceONo_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property Offset.</summary>
        public static unsafe OcaPropertyDescriptor OffsetPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaMediaClock3_Export.OcaMediaClock3_Offset_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property CurrentRate.</summary>
        public static unsafe OcaPropertyDescriptor CurrentRatePropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaMediaClock3_Export.OcaMediaClock3_CurrentRate_Get()); }
        }
        #endregion
        /// <summary>
        /// This method sets the Availability property.
        /// </summary>
        /// <param name="availability"><see cref="OcaMediaClockAvailability"/> Availability of clock rates.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetAvailability(OcaMediaClockAvailability availability)
        {
            // Failures come back as a status code rather than an exception, so callers have to
            // check the result.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaMediaClock3_Export.OcaMediaClock3_SetAvailability(((global::OcaNative.OcaMediaClock3*)(Native)), ((global::OcaNative.OcaMediaClockAvailability)(availability)))));
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }

        /// <summary>
        /// This method sets the CurrentRate property.
        /// </summary>
        /// <param name="rate">New <see cref="OcaMediaClockRate"/> current clock rate.</param>
        /// <param name="timeSourceONo">ONo of new OcaTimeSource currently used as the reference time for media essence synchronization.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetCurrentRate(OcaMediaClockRate rate, OcaONo timeSourceONo)
        {
            // Only rate is checked for null. timeSourceONo is passed through as a plain uint.
            if (null == rate)
            {
                throw new ArgumentNullException("rate");
            }
            // Rate and time source are sent in a single native call, so both change together or
            // neither does.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaMediaClock3_Export.OcaMediaClock3_SetCurrentRate(((global::OcaNative.OcaMediaClock3*)(Native)), rate.op_Implicit(), ((uint)(timeSourceONo)))));
            // This keeps rate reachable until the native call has used its converted value.
            GC.KeepAlive(rate);
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }
        /// <summary>
        /// This method sets the Offset property.
        /// </summary>
        /// <param name="offset"><see cref="OcaTimeOffset"/> New clock sync point relative to reference clock.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetOffset(OcaTimeOffset offset)
        {
            // The offset goes across as its raw 64-bit unsigned value, with no range check on the
            // managed side.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaMediaClock3_Export.OcaMediaClock3_SetOffset(((global::OcaNative.OcaMediaClock3*)(Native)), ((ulong)(offset)))));
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }
    }
}
