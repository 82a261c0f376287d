/*
 * Abstract basic sensor that exposes two property descriptors, each fetched from the native
 * library on every read. Its SetMaxLen forwards a length to a native export through the object's
 * Native pointer.
 */
using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses.Workers.Sensors
{
    public abstract class OcaStringSensor : OcaBasicSensor
    {
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor StringPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaStringSensor_GetStringPropertyDescriptor();
            }
        }
        
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor MaxLenPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaStringSensor_GetMaxLenPropertyDescriptor();
            }
        }
    
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetMaxLen(Oca.Occ.DataTypes.OcaUint16 maxLen)
        {
            // Native is cast to the string sensor type, so a derived class must supply a pointer
            // of that type. KeepAlive holds this object until the call returns, and the status is
            // narrowed to its low byte.
            OcaStatus status = (OcaStatus)global::OcaNative.Module1.OcaStringSensor_SetMaxLen((global::OcaNative.OcaStringSensor*)this.Native, (ushort)maxLen);
            System.GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(int)status;
        }

        protected OcaStringSensor() : base()
        {
            return;
        }
    }
}
