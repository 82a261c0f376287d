/*
 * Client proxy for a remote block object, addressed by a session ID and the target's object
 * number. Each operation converts its managed arguments to primitive values or native pointers,
 * calls the matching native method and converts the native status back to OcaStatus. The End
 * variants send only the session and a handle, without the target object number. Reference
 * arguments are checked for null before the call and kept alive until it returns.
 */
namespace Oca.Occ.Proxies.Workers.BlockMatrix
{
    using System;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.BlockMatrix;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Library;
    using Oca.Occ.Proxies.Events;

    public partial class OcaBlockProxy : OcaWorkerProxy
    {
        /// <summary>
        /// Stores the session and target object number in the base proxy, which later calls read
        /// back as SessionID and TargetONo.
        /// </summary>
        public OcaBlockProxy
        (
            OcaSessionID sessionID,
            OcaONo       targetONo
        )
        :
            base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// Asks the target block to delete the member that has the given object number.
        /// </summary>
        public OcaStatus DeleteMember
        (
            OcaONo objectNumber
        )
        {
            OcaStatus _result;

            // Call into OcaBlockProxy
            unsafe
            {
                // Typed identifiers are cast to their primitive widths: 16 bits for the session
                // and 32 bits for object numbers.
                _result = global::OcaNative.UnsafeNativeMethods.OcaBlockProxy_DeleteMember
                (
                    (UInt16)SessionID,
                    (UInt32)TargetONo,
                    (UInt32)objectNumber
                )
                .ConvertNativeToManaged();
            }


            return _result;
        }

        /// <summary>
        /// Identifies the operation by the handle alone; the target object number is not sent.
        /// </summary>
        public OcaStatus EndDeleteMember
        (
            OcaUint32 handle
        )
        {
            OcaStatus _result;

            // Call into OcaBlockProxy
            {
                unsafe
                {
                    // The handle is passed as a plain 32-bit value together with the session.
                    _result = global::OcaNative.UnsafeNativeMethods.OcaBlockProxy_EndDeleteMember
                    (
                        (UInt16)SessionID,
                        (UInt32)handle
                    )
                    .ConvertNativeToManaged();
                }
            }


            return _result;
        }

        /// <summary>
        /// Removes the signal path at the given 16-bit index.
        /// </summary>
        public OcaStatus DeleteSignalPath
        (
            OcaUint16 idx
        )
        {
            OcaStatus _result;

            // Call into OcaBlockProxy
            unsafe
            {
                // The index is narrowed to UInt16 like the session ID; no range check is done on
                // this side.
                _result = global::OcaNative.UnsafeNativeMethods.OcaBlockProxy_DeleteSignalPath
                (
                    (UInt16)SessionID,
                    (UInt32)TargetONo,
                    (UInt16)idx
                )
                .ConvertNativeToManaged();
            }


            return _result;
        }

        public OcaStatus EndDeleteSignalPath
        (
            OcaUint32 handle
        )
        {
            OcaStatus _result;

            // Call into OcaBlockProxy
            {
                unsafe
                {
                    _result = global::OcaNative.UnsafeNativeMethods.OcaBlockProxy_EndDeleteSignalPath
                    (
                        (UInt16)SessionID,
                        (UInt32)handle
                    )
                    .ConvertNativeToManaged();
                }
            }


            return _result;
        }

        public OcaStatus ApplyParamSet
        (
            OcaLibVolIdentifier identifier
        )
        {
            // Rejected before the native call, because the identifier must provide a native
            // pointer.
            if (null == identifier)
            {
                throw new ArgumentNullException("identifier");
            }
            OcaStatus _result;

            // Call into OcaBlockProxy
            unsafe
            {
                // Passes the identifier's native pointer rather than a copy of its fields.
                _result = global::OcaNative.UnsafeNativeMethods.OcaBlockProxy_ApplyParamSet
                (
                    (UInt16)SessionID,
                    (UInt32)TargetONo,
                    identifier.op_Implicit()
                )
                .ConvertNativeToManaged();
            }

            // Keeps the identifier reachable until the native call that used its pointer has
            // returned.
            GC.KeepAlive(identifier);

            return _result;
        }

        public OcaStatus EndApplyParamSet
        (
            OcaUint32 handle
        )
        {
            OcaStatus _result;

            // Call into OcaBlockProxy
            {
                unsafe
                {
                    _result = global::OcaNative.UnsafeNativeMethods.OcaBlockProxy_EndApplyParamSet
                    (
                        (UInt16)SessionID,
                        (UInt32)handle
                    )
                    .ConvertNativeToManaged();
                }
            }


            return _result;
        }

        public OcaStatus StoreCurrentParamSetData
        (
            OcaLibVolIdentifier identifier,
            OcaString           volumeName,
            OcaUint32           volumeVersion
        )
        {
            // Both reference arguments are checked in order, so a null identifier is reported even
            // when volumeName is also null.
            if (null == identifier)
            {
                throw new ArgumentNullException("identifier");
            }
            if (null == volumeName)
            {
                throw new ArgumentNullException("volumeName");
            }
            OcaStatus _result;

            // Call into OcaBlockProxy
            unsafe
            {
                // The volume version goes by value as UInt32, while the identifier and name go as
                // native pointers.
                _result = global::OcaNative.UnsafeNativeMethods.OcaBlockProxy_StoreCurrentParamSetData
                (
                    (UInt16)SessionID,
                    (UInt32)TargetONo,
                    identifier.op_Implicit(),
                    volumeName.op_Implicit(),
                    (UInt32)volumeVersion
                )
                .ConvertNativeToManaged();
            }

            // Both pointer-backed arguments stay alive until after the native call returns.
            GC.KeepAlive(identifier);
            GC.KeepAlive(volumeName);

            return _result;
        }

        public OcaStatus EndStoreCurrentParamSetData
        (
            OcaUint32 handle
        )
        {
            OcaStatus _result;

            // Call into OcaBlockProxy
            {
                unsafe
                {
                    _result = global::OcaNative.UnsafeNativeMethods.OcaBlockProxy_EndStoreCurrentParamSetData
                    (
                        (UInt16)SessionID,
                        (UInt32)handle
                    )
                    .ConvertNativeToManaged();
                }
            }


            return _result;
        }
    }
}
