/*
 * Reads the library's volume type from the native identifier on each get, converting the native
 * value to OcaLibVolType.
 */
namespace Oca.Occ.DataTypes.Library
{
    public partial class OcaLibraryIdentifier
    {
        public unsafe OcaLibVolType LibVolType
        {
            get
            {
                OcaLibVolType value = (OcaLibVolType)global::OcaNative.ManagedAdditionsNative.OcaLibraryIdentifier_get_LibVolType(m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}
