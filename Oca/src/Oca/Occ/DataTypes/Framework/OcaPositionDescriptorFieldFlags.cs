using System;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// An OcaPositionDescriptorFieldFlags value is used to indicate the presence of valid data in a PositionDescriptor.Values field.
    /// It defines particular bits within an instance of OcaPositionDescriptor.fieldFlags that apply to the position coordinate system 
    /// indicated by OcaPositionDescriptor.coordinateSystem.  These indications are normative.
    /// <para>OCP.1, Clause 3.2.23</para>
    /// </summary>
    [Flags]
    public enum OcaPositionDescriptorFieldFlags : ushort
    {
        /// <summary>Value1 is 0x0001<para>OCP.1, Clause 3.2.23</para></summary>
        Value1 = 1,
        /// <summary>Value2 is 0x0002<para>OCP.1, Clause 3.2.23</para></summary>
        Value2 = 2,
        /// <summary>Value3 is 0x0004<para>OCP.1, Clause 3.2.23</para></summary>
        Value3 = 4,
        /// <summary>Value4 is 0x0008<para>OCP.1, Clause 3.2.23</para></summary>
        Value4 = 8,
        /// <summary>Value5 is 0x0010<para>OCP.1, Clause 3.2.23</para></summary>
        Value5 = 16,
        /// <summary>Value6 is 0x0020<para>OCP.1, Clause 3.2.23</para></summary>
        Value6 = 32,
        /// <summary>All is 0x003F<para>OCP.1, Clause 3.2.23</para></summary>
        All = (Value1 | Value2 | Value3 | Value4 | Value5 | Value6),
    }
}
