using System;

namespace Oca.Occ.DataTypes.Library
{
    /// <summary>
    /// Volume data of a parameter-set library: the stored values of one block.
    /// </summary>
    [Serializable]
    public sealed class OcaLibVolData_ParamSet : OcaLibraryVolumeData
    {
    }

    /// <summary>
    /// Volume data of a patch library: a set of parameter-set assignments.
    /// </summary>
    [Serializable]
    public sealed class OcaLibVolData_Patch : OcaLibraryVolumeData
    {
    }
}
