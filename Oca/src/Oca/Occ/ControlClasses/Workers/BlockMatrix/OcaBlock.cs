using System;

using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Library;
namespace Oca.Occ.ControlClasses.Workers.BlockMatrix {
    /// <summary>
    /// Class to represent an OCA Block worker.  Inherits from OcaWorker.
    /// </summary>
    public unsafe partial class OcaBlock : OcaWorker, IDisposable
    {
        /// <summary>
        /// Cached root block wrapper. Disposing that wrapper clears it, so the next RootBlock
        /// access builds a fresh one.
        /// </summary>
        private static OcaBlock m_rootBlock = null;                            // The root block.
        private static IBlockSignalPathDelegate m_signalPathDelegate = null;  // To hold a set signal paths delegate.
        private static IBlockParamSetDelegate m_paramSetDelegate = null;      // To hold a param set delegate.

        // Native delegate pointers.
        private static global::OcaNative.OcaBlock.ISignalPathDelegate* m_nativeSignalPathDelegate = null;
        private static global::OcaNative.OcaBlock.IParamSetDelegate* m_nativeParamSetDelegate = null;

        // For dispose & finalize.
        private bool m_bDisposed = false;

        // The native block pointer.
        private global::OcaNative.OcaBlock* m_native = null;

        // True if this is the root block.
        private bool m_bIsRootBlock = false;

        // Flag to indicate that we own the native memory.  If specified, the memory will be released when the object
        // is disposed or finalized.
        private bool m_bOwnsNative = false;

        /// <summary>
        /// Get the root block object number, in this case 100.
        /// </summary>
        public static OcaONo RootBlockObjectNumber
        {
            get { return (OcaONo)100u; }
        }

        /// <summary>
        /// Get the root block type, in this case 1.
        /// </summary>
        public static OcaONo RootBlockType
        {
            get { return (OcaONo)1u; }
        }

        /// <summary>
        /// Get the singleton root block.
        /// </summary>
        public static OcaBlock RootBlock
        {
            get
            {
                // Built on first access and reused after that. Every caller gets the same wrapper
                // until it is disposed.
                if (null == m_rootBlock)
                    m_rootBlock = new OcaBlock(global::OcaNative.OcaBlock_Native.oca_block_get_root_block(), true);
                return m_rootBlock;
            }
        }

        /// <summary>
        /// Get a descriptor for the OcaBlock's Type property.
        /// </summary>
        public static OcaPropertyDescriptor TypePropertyDescriptor
        {
            get { return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBlock_Native.oca_block_get_type_property_descriptor(); }
        }

        /// <summary>
        /// Get a descriptor for the OcaBlock's Members property.
        /// </summary>
        public static OcaPropertyDescriptor MembersPropertyDescriptor
        {
            get { return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBlock_Native.oca_block_get_members_property_descriptor(); }
        }

        /// <summary>
        /// Get a descriptor for the OcaBlock's SignalPaths property.
        /// </summary>
        public static OcaPropertyDescriptor SignalPathsPropertyDescriptor
        {
            get { return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBlock_Native.oca_block_get_signal_paths_property_descriptor(); }
        }

        /// <summary>
        /// Get a descriptor for the OcaBlock"s MostRecentParamSetIdentifier property.
        /// </summary>
        public static OcaPropertyDescriptor MostRecentParamSetIdentifierPropertyDescriptor
        {
            get { return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBlock_Native.oca_block_get_most_recent_param_set_identifier_property_descriptor(); }
        }

        #region Constructor

        /// <summary>
        /// Construct an OcaBlock from an existing native object.
        /// </summary>
        /// <param name="native">The native object reference.</param>
        /// <param name="rootBlock">True if the native object represents the root block.</param>
        internal OcaBlock(global::OcaNative.OcaBlock* native, bool rootBlock)
        {
            m_bDisposed = false;
            m_native = native;
            m_bIsRootBlock = rootBlock;
            // Only the root block wrapper owns its native object. Any other wrapper leaves the
            // native memory to whoever created it, so disposing it does not release that memory.
            m_bOwnsNative = rootBlock;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs only when Dispose() was never called, because Dispose() suppresses finalization. It
        /// takes the non-disposing path.
        /// </summary>
        ~OcaBlock()
        {
            Dispose(false);
        }

        #endregion

        #region Method Invocations

        /// <summary>
        /// Delete a member of the block.
        /// </summary>
        /// <param name="objectNumber">The object number.</param>
        /// <returns>A status value indicating the result of the operation.</returns>
        public Oca.Occ.DataTypes.Framework.OcaStatus DeleteMember(OcaONo objectNumber)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.OcaBlock_Native.oca_block_delete_member((global::OcaNative.OcaBlock*)Native, (uint)objectNumber);
            // Keeps this wrapper reachable until the native call returns. Without it, the
            // finalizer could run during the call while the native pointer is still in use.
            GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)result;
        }

        /// <summary>
        /// Delete a signal path by it's index key.
        /// </summary>
        /// <param name="idx">The index key.</param>
        /// <param name="force">A parameter indicating whether the signal path should be deleted without regard for the specified paths.</param>
        /// <returns>A status value indicating the result of the operation.</returns>
        public Oca.Occ.DataTypes.Framework.OcaStatus DeleteSignalPath(OcaUint16 idx, OcaBoolean force)
        {
            OcaStatus result = (OcaStatus)global::OcaNative.OcaBlock_Native.oca_block_delete_signal_path((global::OcaNative.OcaBlock*)Native, (ushort)idx, force);
            // Keeps the wrapper reachable until the native call returns, as in DeleteMember.
            GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)result;
        }

        /// <summary>
        /// Apply a parameter set.
        /// </summary>
        /// <param name="identifier">The param set identifier.</param>
        /// <returns>A status value indicating the result of the operation.</returns>
        public Oca.Occ.DataTypes.Framework.OcaStatus ApplyParamSet(OcaLibVolIdentifier identifier)
        {
            // Checked before any native call, so a null identifier never reaches native code.
            if (null == identifier)
                throw new ArgumentNullException("identifier");

            OcaStatus result = (OcaStatus)global::OcaNative.OcaBlock_Native.oca_block_apply_param_set((global::OcaNative.OcaBlock*)Native, identifier);
            // The identifier must stay reachable until the native call returns, as must this
            // wrapper.
            GC.KeepAlive(identifier);
            GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)result;
        }

        /// <summary>
        /// Store current parameter set data.
        /// </summary>
        /// <param name="libVolIdentifier">The library volume identifier in which the new volume can be stored.</param>
        /// <param name="volumeName">The volume name to assign.  This should be unique to all other library volumes in the same library, including the root library.</param>
        /// <param name="volumeVersion">The volume version to assign.</param>
        /// <returns>A status value indicating the result of the operation.</returns>
        public Oca.Occ.DataTypes.Framework.OcaStatus StoreCurrentParamSetData(OcaLibVolIdentifier libVolIdentifier, OcaString volumeName, OcaUint32 volumeVersion)
        {
            // Both reference arguments are checked before anything is passed to native code.
            if (null == libVolIdentifier)
                throw new System.ArgumentNullException("libVolIdentifier");

            if (null == volumeName)
                throw new System.ArgumentNullException("volumeName");

            OcaStatus result =
            (global::Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.OcaBlock_Native.oca_block_store_current_param_set_data((global::OcaNative.OcaBlock*)Native, libVolIdentifier, volumeName, (uint)volumeVersion);

            // Every managed argument handed to native code is kept reachable until the call has
            // returned.
            GC.KeepAlive(libVolIdentifier);
            GC.KeepAlive(volumeName);
            GC.KeepAlive(this);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)result;
        }

        /// <summary>
        /// Add an object to the block.
        /// </summary>
        /// <param name="rObject">The object to add.</param>
        /// <returns>A status value indicating the result of the operation.</returns>
        public OcaBoolean AddObject(OcaRoot rObject)
        {
            if (null == rObject)
                throw new System.ArgumentNullException("rObject");

            // Passes the member's native pointer, not the managed wrapper. rObject must therefore
            // stay alive until this returns, which the KeepAlive below ensures.
            OcaBoolean result = global::OcaNative.OcaBlock_Native.oca_block_add_object((global::OcaNative.OcaBlock*)Native, rObject.NativeRoot);
            global::OcaNative.ProxyNative.LocalObject_Add((uint)rObject.ObjectNumber, rObject);

            GC.KeepAlive(rObject);
            GC.KeepAlive(this);

            // The outcome is a boolean rather than an OcaStatus, unlike the other block
            // operations.
            return result;
        }

        /// <summary>
        /// Remove an object from the block.
        /// </summary>
        /// <param name="oNo">The object number.</param>
        public void RemoveObject(OcaONo oNo)
        {
            global::OcaNative.OcaBlock_Native.oca_block_remove_object((global::OcaNative.OcaBlock*)Native, (uint)oNo);
            global::OcaNative.ProxyNative.LocalObject_Remove((uint)oNo);
            // Keeps the wrapper reachable until the native call returns.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Get a new, unused object number from a block of available object numbers.
        /// </summary>
        /// <returns>The object number.</returns>
        public static OcaONo GetNewObjectNumber()
        {
            // Static: it needs no block instance, so there is no wrapper to keep alive.
            return (OcaONo)global::OcaNative.OcaBlock_Native.oca_block_new_object_number();
        }

        #endregion

        #region Internal Overrides

        /// <summary>
        /// Base-class code reaches the native block through this override, viewed as its root type.
        /// </summary>
        protected override global::OcaNative.OcaRoot* Native
        {
            get { return (global::OcaNative.OcaRoot*)m_native; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose or finalize.
        /// </summary>
        /// <param name="bDisposing">True if Dispose() was the called, false if Finalize() was called.</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool bDisposing)
        {
            // Disposing goes through _Dispose, which also clears the cached root block. Finalizing
            // goes straight to _Finalize and leaves managed state alone.
            if (bDisposing)
                _Dispose();
            else
                _Finalize();
        }

        /// <summary>
        /// Force the disposal of resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Called after the cleanup, so if Dispose(true) throws, the finalizer still gets a
            // chance to release.
            GC.SuppressFinalize(this);
        }

        #region Internal Dispose Methods

        private void _Dispose()
        {
            // Repeated Dispose calls do the release only once.
            if (!m_bDisposed)
            {
                // Cleared first so RootBlock never hands out this disposed wrapper again.
                if (m_bIsRootBlock)
                    m_rootBlock = null; // release the root block.
                _Finalize();
            }

            // Set even on a repeat call; the flag only ever moves from false to true.
            m_bDisposed = true;
        }
        #endregion

        #endregion

    }

}
