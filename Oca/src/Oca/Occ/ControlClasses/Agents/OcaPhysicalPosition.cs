using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Agent;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Agents
{
    /// <summary>
    /// Represents an <see cref="T:OcaPhysicalPosition"/>. This is an abstract class.
    /// </summary>
    public abstract class OcaPhysicalPosition : OcaAgent
    {
        #region property descriptors
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property PositionAndRotation.</summary>
        public static unsafe OcaPropertyDescriptor PositionAndRotationPropertyDescriptor
        {
            // Each read wraps the native descriptor again, and nothing is cached here.
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaPhysicalPosition_Export.OcaPhysicalPosition_PositionAndRotation_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property PositionAndRotationFlags.</summary>
        public static unsafe OcaPropertyDescriptor PositionAndRotationFlagsPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaPhysicalPosition_Export.OcaPhysicalPosition_PositionAndRotationFlags_Get()); }
        }
        #endregion
        /// <summary>
        /// This method sets the PositionAndRotation property.
        /// </summary>
        /// <param name="positionAndRotation">New position and rotation of a physical position agent within the physical media network coordinate system.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetPositionAndRotation(OcaPositionAndRotation positionAndRotation)
        {
            // This throws before any native call is made, so nothing changes on the native side.
            if (null == positionAndRotation)
            {
                throw new ArgumentNullException("positionAndRotation");
            }
            // The converted value is only valid while positionAndRotation is alive, which the
            // KeepAlive below ensures.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaPhysicalPosition_Export.OcaPhysicalPosition_SetPositionAndRotation(((global::OcaNative.OcaPhysicalPosition*)(Native)), positionAndRotation.op_Implicit())));
            GC.KeepAlive(positionAndRotation);
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }
        /// <summary>
        /// This method sets the PositionAndRotationFlags property.
        /// </summary>
        /// <param name="positionAndRotationFlags"><see cref="OcaPositionAndRotationFlags"/>Agent position and sensor rotation attitude.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetPositionAndRotationFlags(OcaPositionAndRotationFlags positionAndRotationFlags)
        {
            // Casting an enum in C# does not check that the value is defined, so any flag
            // combination is passed on as given.
            OcaStatus tmp = ((OcaStatus)(global::OcaNative.OcaPhysicalPosition_Export.OcaPhysicalPosition_SetPositionAndRotationFlags(((global::OcaNative.OcaPhysicalPosition*)(Native)), ((global::OcaNative.OcaPositionAndRotationFlags)(positionAndRotationFlags)))));
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }
    }
}
