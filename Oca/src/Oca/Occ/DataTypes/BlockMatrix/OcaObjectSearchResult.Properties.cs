/*
 * Exposes the fields of one object search result: object number, class identification, container
 * path, role and label. Each field is read from the native result on every access and converted to
 * a managed type.
 */
using System;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    public sealed partial class OcaObjectSearchResult
    {
        public unsafe OcaONo ONo
        {
            get
            {
                OcaONo value = global::OcaNative.ManagedAdditionsNative.OcaObjectSearchResult_get_ONo(m_native);
                // Each getter keeps this wrapper alive past its native call, so the native result
                // it points to stays valid while it is read.
                GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaClassIdentification ClassIdentification
        {
            get
            {
                OcaClassIdentification value = (OcaClassIdentification)global::OcaNative.ManagedAdditionsNative.OcaObjectSearchResult_get_ClassIdentification(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaNamePath ContainerPath
        {
            get
            {
                // The native call returns the container roles as plain strings. Each one is
                // wrapped in an OcaString, and the array becomes a new read-only OcaNamePath on
                // every access.
                string[] names = global::OcaNative.ManagedAdditionsNative.OcaObjectSearchResult_get_ContainerPath(m_native);
                GC.KeepAlive(this);
                return new OcaNamePath(Array.ConvertAll(names, name => new OcaString(name)));
            }
        }

        public unsafe OcaString Role
        {
            get
            {
                OcaString value = (OcaString)global::OcaNative.ManagedAdditionsNative.OcaObjectSearchResult_get_Role(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaString Label
        {
            get
            {
                OcaString value = (OcaString)global::OcaNative.ManagedAdditionsNative.OcaObjectSearchResult_get_Label(m_native);
                GC.KeepAlive(this);
                return value;
            }
        }
    }
}
