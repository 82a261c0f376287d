using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    /// Property IDs shared by several classes.
    /// </summary>
    public static class OcaPropertyIDs
    {
        /// <summary>
        /// The Reading property of the value sensors (first property of their own level, 4).
        /// </summary>
        public static OcaPropertyID Reading
        {
            get
            {
                return new OcaPropertyID((ushort)4, (ushort)1);
            }
        }
    }
}
