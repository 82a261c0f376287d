/*
 * Byte codes for library access levels, rising from none at zero to full at three.
 */
namespace Oca.Occ.DataTypes.Library
{
    public enum OcaLibAccess : byte
    {
        None = 0,
        ReadOnly = 1,
        ReadExpand = 2,
        Full = 3
    }
}
