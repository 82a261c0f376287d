/*
 * Byte codes for a port's direction; zero means neither input nor output.
 */
using Oca.Occ.ControlClasses;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    public enum OcaPortMode : byte
    {
        None = 0,
        Input = 1,
        Output = 2
    }
}
