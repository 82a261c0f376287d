using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    /// <summary>
    /// Path of an object by role names: the roles of the blocks that contain it, outermost first.
    /// </summary>
    [Serializable]
    public sealed class OcaNamePath : ReadOnlyCollection<OcaString>
    {
        public OcaNamePath(IList<OcaString> names) : base(names)
        {
        }
    }
}
