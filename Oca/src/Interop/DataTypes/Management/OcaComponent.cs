/*
 * Sixteen-bit component identifiers; only values 0 and 10 have names, and any other number cast in
 * stays unnamed.
 */
using System;

namespace Oca.Occ.DataTypes.Management
{
    public enum OcaComponent : UInt16
    {
        BootLoader = 0,
        ArniAgent = 10
    }
}
