using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;

namespace Oca.Occ.ControlClasses
{
    /// <summary>
    /// Base of every object hosted by this device. The derived class owns the native object and
    /// hands it out through Native; the object number, lockability and role are read from it.
    /// </summary>
    public abstract class OcaRoot : IDisposable
    {
        private bool m_bDisposed;

        protected OcaRoot()
        {
            m_bDisposed = false;
        }

        ~OcaRoot()
        {
            Dispose(false);
        }

        protected abstract unsafe global::OcaNative.OcaRoot* Native
        {
            get;
        }

        public unsafe OcaONo ObjectNumber
        {
            get
            {
                OcaONo value = (OcaONo)global::OcaNative.ManagedAdditionsNative.OcaRoot_GetObjectNumber(Native);
                GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaBoolean Lockable
        {
            get
            {
                OcaBoolean value = global::OcaNative.ManagedAdditionsNative.OcaRoot_GetLockable(Native);
                GC.KeepAlive(this);
                return value;
            }
        }

        public unsafe OcaString Role
        {
            get
            {
                OcaString value = (OcaString)global::OcaNative.ManagedAdditionsNative.OcaRoot_GetRole(Native);
                GC.KeepAlive(this);
                return value;
            }
        }

        /// <summary>
        /// The object's own pointer, as the native block and handler calls take it.
        /// </summary>
        internal unsafe global::OcaNative.OcaRoot* NativeRoot
        {
            get
            {
                return Native;
            }
        }

        /// <summary>
        /// The object's pointer as the native block takes its members.
        /// </summary>
        public unsafe global::OcaNative.IOcaBlockObject* op_Implicit()
        {
            return (global::OcaNative.IOcaBlockObject*)Native;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            m_bDisposed = true;
        }

        public virtual void Dispose()
        {
            if (!m_bDisposed)
            {
                Dispose(true);
            }

            GC.SuppressFinalize(this);
        }
    }
}
