/*
 * Creates, adopts and frees the native property ID behind the wrapper; for example, (4, 1) names
 * property 1 of definition level 4.
 */
using System;

namespace Oca.Occ.DataTypes.Framework
{
    public sealed partial class OcaPropertyID
    {
        unsafe public OcaPropertyID(OcaUint16 defLevel, OcaUint16 propertyIndex)
        {
            m_native = global::OcaNative.NativeMethods.OcaPropertyID_Create((ushort)defLevel, (ushort)propertyIndex);
        }

        unsafe private OcaPropertyID(global::OcaNative.OcaPropertyID* value)
        {
            m_native = value;
        }

        unsafe private void UnsafeDispose()
        {
            global::OcaNative.NativeMethods.OcaPropertyID_Dispose(m_native);
            // Cleared so later code sees no pointer.
            m_native = null;
        }
    }
}
