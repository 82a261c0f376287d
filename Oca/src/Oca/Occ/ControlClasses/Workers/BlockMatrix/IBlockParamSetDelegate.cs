/*
 * Callback contract that applies parameter-set data as a blob to a block or reads it back from
 * one, reporting each result as an OcaStatus.
 */
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes;

namespace Oca.Occ.ControlClasses.Workers.BlockMatrix
{
    public interface IBlockParamSetDelegate
    {
        OcaStatus ApplyParamSetData(OcaBlock block, OcaBlob parData);
        OcaStatus GetParamSetData(OcaBlock block, out OcaBlob parData);
    }
}
