/*
 * Exposes the authority and numeric ID of a global block type identifier. Every access reads the
 * field from the native value again; nothing is cached in the wrapper.
 */
using System;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    public sealed partial class OcaGlobalBlockTypeIdentifier
    {
        /// <summary>
        /// The organization that defined the block type.
        /// </summary>
        public unsafe Oca.Occ.DataTypes.Framework.OcaOrganizationID Authority
        {
            get
            {
                Oca.Occ.DataTypes.Framework.OcaOrganizationID value = (Oca.Occ.DataTypes.Framework.OcaOrganizationID)global::OcaNative.ManagedAdditionsNative.OcaGlobalBlockTypeIdentifier_get_Authority(this.m_native);
                // Only m_native was passed to the native getter, so without this line the wrapper
                // could be collected while that call is still running.
                System.GC.KeepAlive(this);
                return value;
            }
        }

        /// <summary>
        /// Read from the native value and converted to OcaUint32 on every access.
        /// </summary>
        public unsafe OcaUint32 ID
        {
            get
            {
                OcaUint32 value = (OcaUint32)global::OcaNative.ManagedAdditionsNative.OcaGlobalBlockTypeIdentifier_get_ID(this.m_native);
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}
