/*
 * Reads the library's object number from the native identifier on each get.
 */
using Oca.Occ.DataTypes.Framework;
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Runtime.Versioning;
using System.Security.Permissions;
using System.Security;

namespace Oca.Occ.DataTypes.Library
{
    public sealed partial class OcaLibraryIdentifier
    {
        public unsafe OcaONo ONo
        {
            get
            {
                OcaONo value = (OcaONo)global::OcaNative.ManagedAdditionsNative.OcaLibraryIdentifier_get_ONo(this.m_native);
                // Keeps the wrapper reachable until the native read is done, since the wrapper may
                // own m_native.
                System.GC.KeepAlive(this);
                return value;
            }
        }
    }
}
