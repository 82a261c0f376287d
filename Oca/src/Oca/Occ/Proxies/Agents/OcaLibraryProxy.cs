namespace Oca.Occ.Proxies.Agents
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Library;

    /// <summary>
    /// Proxy class for libraries.
    /// </summary>
    public class OcaLibraryProxy : OcaAgentProxy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:OcaLibraryProxy"/> class.
        /// </summary>
        /// <param name="sessionID">Session identifier.</param>
        /// <param name="targetONo">The oNo.</param>
        public OcaLibraryProxy(OcaSessionID sessionID, OcaONo targetONo)
                : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// Ends the replace volume.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public OcaStatus EndReplaceVolume(OcaUint32 handle)
        {
            // The End calls pass the session and the handle but no target object number, unlike
            // the matching request calls.
            return (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaLibrary_EndReplaceVolume((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Deletes the volume.
        /// </summary>
        /// <param name="id">The id.</param>
        public OcaStatus DeleteVolume(OcaLibVolID id)
        {
            OcaONo targetONo = TargetONo;
            // The session id is narrowed to 16 bits and the object number and volume id are passed
            // as 32-bit values, as the native signature takes them.
            return (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaLibrary_DeleteVolume((ushort)SessionID, (uint)targetONo, (uint)id);
        }

        /// <summary>
        /// Ends the delete volume.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public OcaStatus EndDeleteVolume(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaLibrary_EndDeleteVolume((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Sets the access.
        /// </summary>
        /// <param name="access">The access.</param>
        public OcaStatus SetAccess(OcaLibAccess access)
        {
            OcaONo targetONo = TargetONo;
            // The managed enum is cast directly to the native enum, so both must keep the same
            // underlying values.
            return (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaLibrary_SetAccess((ushort)SessionID, (uint)targetONo, (global::OcaNative.OcaLibAccess)access);
        }

        /// <summary>
        /// Ends the set access.
        /// </summary>
        /// <param name="handle">The handle.</param>
        public OcaStatus EndSetAccess(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.NativeMethods.OCALIB_OcaLibrary_EndSetAccess((ushort)SessionID, (uint)handle);
        }
    }
}
