/*
 * Creates the native position-and-rotation value from managed or plain float arrays and reads it
 * back. Values are converted element by element between OcaFloat32 and float.
 */
using System;

namespace Oca.Occ.DataTypes.Agent
{
    public sealed partial class OcaPositionAndRotation
    {
        private unsafe void CreateNative(OcaFloat32[] values)
        {
            // A null array becomes an empty one first, so the conversion and the native create
            // call both get an array.
            CreateNative(Array.ConvertAll(values ?? new OcaFloat32[0], value => (float)value));
        }

        private unsafe void CreateNative(float[] values)
        {
            m_native = global::OcaNative.ManagedAdditionsNative.OcaPositionAndRotation_Create(values ?? new float[0]);
        }

        public unsafe OcaFloat32[] GetValues()
        {
            float[] values = global::OcaNative.ManagedAdditionsNative.OcaPositionAndRotation_GetValues(m_native);
            // Keeps this wrapper, and so m_native, alive until the native read has finished.
            GC.KeepAlive(this);
            return Array.ConvertAll(values, value => (OcaFloat32)value);
        }
    }
}
