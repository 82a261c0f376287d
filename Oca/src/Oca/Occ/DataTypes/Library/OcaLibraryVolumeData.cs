using System;

namespace Oca.Occ.DataTypes.Library
{
    /// <summary>
    /// Base of the data a library volume holds (parameter sets, patches, programs); a library
    /// is made for one such type.
    /// </summary>
    [Serializable]
    public abstract class OcaLibraryVolumeData
    {
    }
}
