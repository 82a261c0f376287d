using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Clocking;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network.MediaCoding;

namespace Oca.Occ.ControlClasses.Agents
{
    /// <summary>
    /// Represents an <see cref="T:OcaTimeSource"/>. This is an abstract class.
    /// </summary>
    public abstract class OcaTimeSource : OcaAgent
    {
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property Availability.</summary>
        public static unsafe OcaPropertyDescriptor AvailabilityPropertyDescriptor
        {
            // Every descriptor getter in this class wraps the native result again on each read.
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_Availability_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property Protocol.</summary>
        public static unsafe OcaPropertyDescriptor ProtocolPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_Protocol_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property Parameters.</summary>
        public static unsafe OcaPropertyDescriptor ParametersPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_Parameters_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property ReferenceType.</summary>
        public static unsafe OcaPropertyDescriptor ReferenceTypePropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_ReferenceType_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property ReferenceID.</summary>
        public static unsafe OcaPropertyDescriptor ReferenceIDPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_ReferenceID_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property SyncStatus.</summary>
        public static unsafe OcaPropertyDescriptor SyncStatusPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_SyncStatus_Get()); }
        }
        /// <summary>
        /// This method sets the Protocol property.
        /// </summary>
        /// <param name="protocol"><see cref="OcaTimeProtocol"/> Time protocol.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetProtocol(OcaTimeProtocol protocol)
        {
            // An enum cast is not validated here, so any rejection shows up only in the returned
            // status.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_SetProtocol(((global::OcaNative.OcaTimeSource*)(Native)), ((global::OcaNative.OcaTimeProtocol)(protocol)))));
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }
        /// <summary>
        /// This method sets the Parameters property.
        /// </summary>
        /// <param name="parameters">OcaSDPString Session description.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetParameters(OcaSDPString parameters)
        {
            // Reference-type arguments are null-checked before the native call, while enum
            // arguments are passed through unchecked.
            if (null == parameters)
            {
                throw new ArgumentNullException("parameters");
            }
            // The converted SDP string is only used during this call, and the KeepAlive below
            // keeps its source reachable until then.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_SetParameters(((global::OcaNative.OcaTimeSource*)(Native)), parameters.op_Implicit())));
            GC.KeepAlive(parameters);
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }
        /// <summary>
        /// This method sets the ReferenceType property.
        /// </summary>
        /// <param name="referenceType">OcaTimeReferenceType Reference type.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetReferenceType(OcaTimeReferenceType referenceType)
        {
            // The reference type is cast straight to the native enum with no range check.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_SetReferenceType(((global::OcaNative.OcaTimeSource*)(Native)), ((global::OcaNative.OcaTimeReferenceType)(referenceType)))));
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }

        /// <summary>
        /// This method sets the ReferenceID property.
        /// </summary>
        /// <param name="id">OcaString Unique service identifier. The null OcaString is invalid and the method will throw an <see cref="T:System.ArgumentException"/>.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetReferenceID(OcaString id)
        {
            // ArgumentNullException derives from ArgumentException, so the exception type named in
            // the documentation still holds.
            if (null == id)
            {
                throw new ArgumentNullException("id");
            }
            // The converted id must outlive the native call, which the KeepAlive below ensures.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_SetReferenceID(((global::OcaNative.OcaTimeSource*)(Native)), id.op_Implicit())));
            GC.KeepAlive(id);
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }
        /// <summary>
        /// This method resets the time source.
        /// </summary>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus Reset()
        {
            // Reset takes no arguments, and its outcome is reported only through the status.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaTimeSource_Export.OcaTimeSource_Reset(((global::OcaNative.OcaTimeSource*)(Native)))));
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }
    }
}
