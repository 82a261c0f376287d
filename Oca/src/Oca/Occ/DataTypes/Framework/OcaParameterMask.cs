using System;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// An OcaParameterMask value is used to identify the variable type of a parameter. 
    /// It is similar to the OcaBitSet16 datatype but with different semantics. 
    /// <para>OCP.1, Clause 3.12.5, Table 171</para>
    /// </summary>
    [Flags]
    public enum OcaParameterMask : ushort
    {
        /// <summary>None is 0<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        None = 0x0000,
        /// <summary>Parameter1 is 0x0001<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter1 = None + 1,
        /// <summary>Parameter2 is 0x0002<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter2 = Parameter1 * 2,
        /// <summary>Parameter3 is 0x0004<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter3 = Parameter2 * 2,
        /// <summary>Parameter4 is 0x0008<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter4 = Parameter3 * 2,
        /// <summary>Parameter5 is 0x0010<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter5 = Parameter4 * 2,
        /// <summary>Parameter6 is 0x0020<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter6 = Parameter5 * 2,
        /// <summary>Parameter7 is 0x0040<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter7 = Parameter6 * 2,
        /// <summary>Parameter8 is 0x0080<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter8 = Parameter7 * 2,
        /// <summary>Parameter9 is 0x0100<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter9 = Parameter8 * 2,
        /// <summary>Parameter10 is 0x0200<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter10 = Parameter9 * 2,
        /// <summary>Parameter11 is 0x0400<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter11 = Parameter10 * 2,
        /// <summary>Parameter12 is 0x0800<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter12 = Parameter11 * 2,
        /// <summary>Parameter13 is 0x1000<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter13 = Parameter12 * 2,
        /// <summary>Parameter14 is 0x2000<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter14 = Parameter13 * 2,
        /// <summary>Parameter15 is 0x4000<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter15 = Parameter14 * 2,
        /// <summary>Parameter16 is 0x8000<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        Parameter16 = Parameter15 * 2,
        /// <summary>All is 0xFFFF<para>OCP.1, Clause 3.12.5, Table 171</para></summary>
        All = None + 0xFFFF,
    }
}
