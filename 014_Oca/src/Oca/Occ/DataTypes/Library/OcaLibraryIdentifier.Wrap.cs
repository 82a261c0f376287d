namespace Oca.Occ.DataTypes.Library
{
    public sealed unsafe partial class OcaLibraryIdentifier
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaLibraryIdentifier(global::OcaNative.OcaLibraryIdentifier* value)
        {
            this.m_native = value;
        }
    }
}
