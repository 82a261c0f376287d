using System;
using Oca.Occ.ControlClasses.Workers.BlockMatrix;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;

namespace Oca.Occ.ControlClasses.Networks
{
    /// <summary>
    /// Represents an <see cref="OcaApplicationNetwork"/>. This is an abstract class.
    /// </summary>
    public abstract class OcaApplicationNetwork : OcaRoot, IOcaBlockObject
    {
        #region property descriptors
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property Label.</summary>
        public static unsafe OcaPropertyDescriptor LabelPropertyDescriptor
        {
            // Each read wraps the native descriptor again, because these are static and not
            // cached.
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaApplicationNetwork_Export.OcaApplicationNetwork_Label_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property Owner.</summary>
        public static unsafe OcaPropertyDescriptor OwnerPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaApplicationNetwork_Export.OcaApplicationNetwork_Owner_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property ServiceID.</summary>
        public static unsafe OcaPropertyDescriptor ServiceIDPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaApplicationNetwork_Export.OcaApplicationNetwork_ServiceID_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property SystemInterfaces.</summary>
        public static unsafe OcaPropertyDescriptor SystemInterfacesPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaApplicationNetwork_Export.OcaApplicationNetwork_SystemInterfaces_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property State.</summary>
        public static unsafe OcaPropertyDescriptor StatePropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaApplicationNetwork_Export.OcaApplicationNetwork_State_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property ErrorCode.</summary>
        public static unsafe OcaPropertyDescriptor ErrorCodePropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaApplicationNetwork_Export.OcaApplicationNetwork_ErrorCode_Get()); }
        }
        #endregion
        /// <summary>
        /// This method sets the ServiceID property.
        /// </summary>
        /// <param name="name">OcaApplicationNetworkServiceID Unique service identifier.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetServiceID(OcaApplicationNetworkServiceID name)
        {
            // A null service ID throws before the native object is touched.
            if (null == name)
            {
                throw new ArgumentNullException("name");
            }
            // The service ID is converted to its native form for the duration of this call only.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaApplicationNetwork_Export.OcaApplicationNetwork_SetServiceID(((global::OcaNative.OcaApplicationNetwork*)(Native)), name.op_Implicit())));
            // Keeping name reachable stops its converted data from being released before the
            // native setter returns.
            GC.KeepAlive(name);
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }
    }
}
