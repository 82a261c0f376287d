/*
 * Exposes a native position descriptor's coordinate system, field flags and values as managed
 * properties, and builds that native record from managed parts. Each property is read fresh from
 * the native record on every get. The private constructor adopts an existing pointer, while the
 * CreateNative pair makes a new one. GetObjectData reads all three properties to serialize the
 * descriptor.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Framework
{
    public sealed partial class OcaPositionDescriptor
    {
        private unsafe OcaPositionDescriptor(global::OcaNative.OcaPositionDescriptor* value)
        {
            this.m_native = value;
        }

        public unsafe OcaPositionCoordinateSystem CoordinateSystem
        {
            get
            {
                OcaPositionCoordinateSystem value = (OcaPositionCoordinateSystem)global::OcaNative.ManagedAdditionsNative.OcaPositionDescriptor_GetCoordinateSystem(this.m_native);
                // Keeps the wrapper reachable until the native read has returned, so the collector
                // cannot reclaim it while the call still uses m_native.
                GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaPositionDescriptorFieldFlags FieldFlags
        {
            get
            {
                OcaPositionDescriptorFieldFlags value = (OcaPositionDescriptorFieldFlags)global::OcaNative.ManagedAdditionsNative.OcaPositionDescriptor_GetFieldFlags(this.m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaFloat32[] Values
        {
            get
            {
                float[] values = global::OcaNative.ManagedAdditionsNative.OcaPositionDescriptor_GetValues(this.m_native);
                GC.KeepAlive(this);
                // Each get converts into a new array, so changing the result leaves the native
                // values untouched.
                return Array.ConvertAll(values, value => (OcaFloat32)value);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(nameof(CoordinateSystem), this.CoordinateSystem);
            info.AddValue(nameof(FieldFlags), this.FieldFlags);
            info.AddValue(nameof(Values), this.Values);
        }

        private void CreateNative(OcaPositionCoordinateSystem coordinateSystem, OcaPositionDescriptorFieldFlags fieldFlags, OcaFloat32[] values)
        {
            // A null array becomes an empty one before the conversion, since Array.ConvertAll
            // throws on null.
            this.CreateNative(coordinateSystem, fieldFlags, Array.ConvertAll(values ?? new OcaFloat32[0], value => (float)value));
        }

        private unsafe void CreateNative(OcaPositionCoordinateSystem coordinateSystem, OcaPositionDescriptorFieldFlags fieldFlags, float[] values)
        {
            this.m_native = global::OcaNative.ManagedAdditionsNative.OcaPositionDescriptor_Create((byte)coordinateSystem, (ushort)fieldFlags, values ?? new float[0]);
        }
    }
}
