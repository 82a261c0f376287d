/*
 * Callback contract that adds or deletes a signal path on a given block, with each call returning
 * its result as an OcaStatus.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.BlockMatrix;

namespace Oca.Occ.ControlClasses.Workers.BlockMatrix
{
    public interface IBlockSignalPathDelegate
    {
        OcaStatus AddSignalPath(OcaBlock block, OcaSignalPath signalPath);
        OcaStatus DeleteSignalPath(OcaBlock block, OcaSignalPath signalPath);
    }
}
