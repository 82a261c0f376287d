/*
 * OcaLibrary wraps one native library object whose concrete native class is chosen by comparing
 * TLibVolClass with the ParamSet, Patch and Program volume data types. The constructor validates
 * its arguments, allocates raw native memory, wraps it with the matching export, and stores the
 * result in m_native. Native exposes that pointer as an OcaRoot pointer to the base classes.
 * DeleteVolume and SetAccess repeat the same type dispatch and forward to native exports,
 * returning the native status as OcaStatus. Dispose(true) goes through DtorOcaLibrary, which uses
 * m_bDisposed, while Dispose(false) calls DisposeOcaLibrary directly.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Library;

namespace Oca.Occ.ControlClasses.Agents
{
    /// <summary>
    /// Represents an <see cref="T:OcaLibrary`1"/>.
    /// </summary>
    /// <typeparam name="TLibVolClass">The <see cref="T:OcaLibraryVolumeData"/>.</typeparam>
    public partial class OcaLibrary<TLibVolClass> : OcaAgent, IDisposable
    where TLibVolClass : OcaLibraryVolumeData
    {
        #region member variables
        /// <summary>Tracks whether <c>Dispose</c> has been called or not.</summary>
        bool m_bDisposed = false;
        #endregion
        #region native pointer
        /// <summary>
        /// Owned native object created by the constructor; it stays zero if the raw allocation
        /// returned null.
        /// </summary>
        unsafe global::OcaNative.OcaLibraryBase* m_native = null;
        protected unsafe override global::OcaNative.OcaRoot* Native
        {
            // The pointer is upcast so base-class code shares it, and the methods below cast it
            // back to the concrete native type the constructor chose.
            get { return ((global::OcaNative.OcaRoot*)m_native); }
        }
        #endregion
        #region property descriptors
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property DataType.</summary>
        public static unsafe OcaPropertyDescriptor DataTypePropertyDescriptor
        {
            // Each read builds a new managed wrapper around the descriptor returned by the native
            // export; nothing is cached here.
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaLibrary_Export.OcaLibrary_DataType_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property Access.</summary>
        public static unsafe OcaPropertyDescriptor AccessPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaLibrary_Export.OcaLibrary_Access_Get()); }
        }
        /// <summary>OcaProperty PropertyDescriptor used to get or set OcaPropertyValue of property Volumes.</summary>
        public static unsafe OcaPropertyDescriptor VolumesPropertyDescriptor
        {
            get { return OcaPropertyDescriptor.Wrap(global::OcaNative.OcaLibrary_Export.OcaLibrary_Volumes_Get()); }
        }
        #endregion
        #region constructors/destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="OcaLibrary{TLibVolClass}"/> class.
        /// </summary>
        /// <param name="objectNumber">ObjectNumber latched by default constructor.</param>
        /// <param name="lockable">Lockable latched by default constructor.</param>
        /// <param name="role">Role property value.</param>
        /// <param name="dataType">DataType property value.</param>
        /// <param name="access">Access property value.</param>
        public unsafe OcaLibrary(
            OcaONo objectNumber,
            OcaBoolean lockable,
            OcaString role,
            OcaLibVolType dataType,
            OcaLibAccess access)
        {
            // The field is zeroed before validation, so if an exception is thrown it still holds
            // zero.
            m_native = ((global::OcaNative.OcaLibraryBase*)0);
            
            // Both null checks run before any allocation, so a rejected argument leaves no native
            // memory behind.
            if (null == role)
            {
                throw new ArgumentNullException("role");
            }
            if (null == dataType)
            {
                throw new ArgumentNullException("dataType");
            }
            // The match is by exact type equality, so a class derived from OcaLibVolData_ParamSet
            // matches no branch and reaches the ArgumentException below.
            if (typeof(OcaLibVolData_ParamSet) == typeof(TLibVolClass))
            {
                // Every branch allocates 232 bytes and frees with the same size, so the allocation
                // and release sizes must be changed together.
                global::OcaNative.OcaLibrary_ParamSet* native = ((global::OcaNative.OcaLibrary_ParamSet*)global::OcaNative.Interop.@new(232UL));
                // The flag becomes true only after Wrap returns, so if Wrap throws, the finally
                // block deletes the raw allocation instead of leaking it.
                bool releaseFlag = false;
                global::OcaNative.OcaLibrary_ParamSet* tmp;
                try
                {
                    if (null != native)
                    {
                        tmp = global::OcaNative.OcaLibrary_Export.OcaLibrary_ParamSet_Wrap(native, ((uint)(objectNumber)), ((byte)(lockable)), role.op_Implicit(), dataType.op_Implicit(), (global::OcaNative.OcaLibAccess)(access));
                        releaseFlag = true;
                    }
                    else
                    {
                        // A null allocation is not treated as an error: tmp is zero, m_native ends
                        // up zero, and the constructor returns normally.
                        tmp = ((global::OcaNative.OcaLibrary_ParamSet*)0);
                        releaseFlag = true;
                    }
                }
                finally
                {
                    if (!releaseFlag)
                    {
                        global::OcaNative.Interop.delete(((void*)(native)), 232UL);
                    }
                }
                // The concrete pointer is stored as the shared base type and recovered by casts in
                // DeleteVolume.
                m_native = ((global::OcaNative.OcaLibraryBase*)(tmp));
            }
            else if (typeof(OcaLibVolData_Patch) == typeof(TLibVolClass))
            {
                // Same allocate, wrap and release-on-throw sequence as the ParamSet branch, using
                // the Patch native class.
                global::OcaNative.OcaLibrary_Patch* native0 = ((global::OcaNative.OcaLibrary_Patch*)global::OcaNative.Interop.@new(232UL));
                bool releaseFlag0 = false;
                global::OcaNative.OcaLibrary_Patch* tmp0;
                try
                {
                    if (null != native0)
                    {
                        tmp0 = global::OcaNative.OcaLibrary_Export.OcaLibrary_Patch_Wrap(native0, ((uint)(objectNumber)), ((byte)(lockable)), role.op_Implicit(), dataType.op_Implicit(), (global::OcaNative.OcaLibAccess)(access));
                        releaseFlag0 = true;
                    }
                    else
                    {
                        tmp0 = ((global::OcaNative.OcaLibrary_Patch*)0);
                        releaseFlag0 = true;
                    }
                }
                finally
                {
                    if (!releaseFlag0)
                    {
                        global::OcaNative.Interop.delete(((void*)(native0)), 232UL);
                    }
                }
                m_native = ((global::OcaNative.OcaLibraryBase*)(tmp0));
            }
            else if (typeof(OcaLibVolData_Program) == typeof(TLibVolClass))
            {
                // Same sequence again for the Program native class.
                global::OcaNative.OcaLibrary_Program* native1 = ((global::OcaNative.OcaLibrary_Program*)global::OcaNative.Interop.@new(232UL));
                bool releaseFlag1 = false;
                global::OcaNative.OcaLibrary_Program* tmp1;
                try
                {
                    if (null != native1)
                    {
                        tmp1 = global::OcaNative.OcaLibrary_Export.OcaLibrary_Program_Wrap(native1, ((uint)(objectNumber)), ((byte)(lockable)), role.op_Implicit(), dataType.op_Implicit(), (global::OcaNative.OcaLibAccess)(access));
                        releaseFlag1 = true;
                    }
                    else
                    {
                        tmp1 = ((global::OcaNative.OcaLibrary_Program*)0);
                        releaseFlag1 = true;
                    }
                }
                finally
                {
                    if (!releaseFlag1)
                    {
                        global::OcaNative.Interop.delete(((void*)(native1)), 232UL);
                    }
                }
                m_native = ((global::OcaNative.OcaLibraryBase*)(tmp1));
            }
            else
            {
                // This throw happens before any allocation, so an unsupported type argument leaks
                // nothing.
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported volume type ({0}) detected", typeof(TLibVolClass)));
            }
            // These calls keep role and dataType reachable until the native Wrap call has consumed
            // the values from their op_Implicit conversions.
            GC.KeepAlive(role);
            GC.KeepAlive(dataType);
        }
        /// <summary>
        /// The flag is set even after the first call, so a second Dispose(true) skips
        /// DisposeOcaLibrary.
        /// </summary>
        void DtorOcaLibrary()
        {
            if (!m_bDisposed)
            {
                DisposeOcaLibrary();
            }
            m_bDisposed = true;
        }
        #endregion
        /// <summary>
        /// This method deletes the specified volume from library.
        /// </summary>
        /// <param name="id">Library volume id.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus DeleteVolume(OcaLibVolID id)
        {
            // ParameterError is returned only when TLibVolClass matches none of the three types,
            // and this constructor throws for any such type.
            OcaStatus tmp = OcaStatus.ParameterError;
            if (typeof(OcaLibVolData_ParamSet) == typeof(TLibVolClass))
            {
                // Native is cast back to the same concrete type that the constructor allocated for
                // this type argument, and the id is passed as a uint.
                tmp = ((OcaStatus)(global::OcaNative.OcaLibrary_Export.OcaLibrary_DeleteVolume(((global::OcaNative.OcaLibrary_ParamSet*)(Native)), ((uint)(id)))));
            }
            else if (typeof(OcaLibVolData_Patch) == typeof(TLibVolClass))
            {
                tmp = ((OcaStatus)(global::OcaNative.OcaLibrary_Export.OcaLibrary_DeleteVolume(((global::OcaNative.OcaLibrary_Patch*)(Native)), ((uint)(id)))));
            }
            else if (typeof(OcaLibVolData_Program) == typeof(TLibVolClass))
            {
                tmp = ((OcaStatus)(global::OcaNative.OcaLibrary_Export.OcaLibrary_DeleteVolume(((global::OcaNative.OcaLibrary_Program*)(Native)), ((uint)(id)))));
            }
            // This keeps the instance reachable until the native call returns, so the native
            // object it owns is not released during the call.
            GC.KeepAlive(this);
            // The status passes through a byte before it is returned as OcaStatus.
            return ((OcaStatus)((byte)tmp));
        }
        /// <summary>
        /// This method sets the Access property.
        /// </summary>
        /// <param name="access"><see cref="OcaLibAccess"/>Access mode.</param>
        /// <returns>OcaStatus.</returns>
        public unsafe OcaStatus SetAccess(OcaLibAccess access)
        {
            OcaStatus tmp = OcaStatus.ParameterError;
            if (typeof(OcaLibVolData_ParamSet) == typeof(TLibVolClass))
            {
                // All three branches pass the same base pointer to the same export, so the type
                // check only decides whether the native call is made at all.
                tmp = ((OcaStatus)(global::OcaNative.OcaLibrary_Export.OcaLibrary_SetAccess(((global::OcaNative.OcaLibraryBase*)(Native)), ((global::OcaNative.OcaLibAccess)(access)))));
            }
            else if (typeof(OcaLibVolData_Patch) == typeof(TLibVolClass))
            {
                tmp = ((OcaStatus)(global::OcaNative.OcaLibrary_Export.OcaLibrary_SetAccess(((global::OcaNative.OcaLibraryBase*)(Native)), ((global::OcaNative.OcaLibAccess)(access)))));
            }
            else if (typeof(OcaLibVolData_Program) == typeof(TLibVolClass))
            {
                tmp = ((OcaStatus)(global::OcaNative.OcaLibrary_Export.OcaLibrary_SetAccess(((global::OcaNative.OcaLibraryBase*)(Native)), ((global::OcaNative.OcaLibAccess)(access)))));
            }
            GC.KeepAlive(this);
            return ((OcaStatus)((byte)tmp));
        }
        #region finalizer
        /// <summary>
        /// Releases the unmanaged resources used by an instance of the <see cref="OcaLibrary{TLibVolClass}"/> class and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The managed path goes through the flag-guarded DtorOcaLibrary, while the other path
            // calls DisposeOcaLibrary without checking m_bDisposed.
            if (disposing)
            {
                DtorOcaLibrary();
            }
            else
            {
                DisposeOcaLibrary();
            }
        }
        /// <summary>
        /// Releases resources used by this <see cref="OcaLibrary{TLibVolClass}"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed after the release, so the finalizer cannot run the
            // unmanaged cleanup a second time.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
