using System;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// The OCA bitset type size is 16. Each bit set can be set individually by using the appropriate bit value. 
    /// Multiple bits can be combined using the bitwise-OR operator to create a single value. 
    /// <para>OCP.1, Clause 3.2.12, Table 14</para>
    /// </summary>
    [Flags]
    public enum OcaBitSet16: ushort
    {
        /// <summary>None is 0<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        None     = 0x0000,
        /// <summary>Value1 is 0x0001<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value1 = None           + 1,
        /// <summary>Value2 is 0x0002<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value2 = Value1         * 2,
        /// <summary>Value3 is 0x0004<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value3 = Value2         * 2,
        /// <summary>Value4 is 0x0008<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value4 = Value3         * 2,
        /// <summary>Value5 is 0x0010<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value5 = Value4         * 2,
        /// <summary>Value6 is 0x0020<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value6 = Value5         * 2,
        /// <summary>Value7 is 0x0040<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value7 = Value6         * 2,
        /// <summary>Value8 is 0x0080<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value8 = Value7         * 2,
        /// <summary>Value9 is 0x0100<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value9 = Value8         * 2,
        /// <summary>Value10 is 0x0200<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value10 = Value9        * 2,
        /// <summary>Value11 is 0x0400<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value11 = Value10       * 2,
        /// <summary>Value12 is 0x0800<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value12 = Value11       * 2,
        /// <summary>Value13 is 0x1000<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value13 = Value12       * 2,
        /// <summary>Value14 is 0x2000<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value14 = Value13       * 2,
        /// <summary>Value15 is 0x4000<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value15 = Value14       * 2,
        /// <summary>Value16 is 0x8000<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        Value16 = Value15       * 2,
        /// <summary>All is 0xFFFF<para>OCP.1, Clause 3.2.12, Table 14</para></summary>
        All = None +  0xFFFF,
    }
}
