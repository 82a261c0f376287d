namespace Oca.Occ.DataTypes.Library
{
    public sealed unsafe partial class OcaLibraryIdentifier
    {
        private bool m_borrowed;

        /// <summary>
        /// Wraps a native value the native side owns (often a field of a larger native object), so
        /// this wrapper must not free it.
        /// </summary>
        private OcaLibraryIdentifier(global::OcaNative.OcaLibraryIdentifier* value)
        {
            this.m_borrowed = true;
            this.m_native = value;
        }
    }
}
