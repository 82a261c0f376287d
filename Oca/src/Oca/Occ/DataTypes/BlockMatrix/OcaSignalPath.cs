using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Oca.Occ.DataTypes;

namespace Oca.Occ.DataTypes.BlockMatrix
{
    [Serializable]
    public sealed partial class OcaSignalPath : ISerializable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sourcePort">Source port of the signal path</param>
        /// <param name="sinkPort">Sink port for the signal path</param>
        public unsafe OcaSignalPath(OcaPort sourcePort, OcaPort sinkPort)
        {
            m_native = null;

            // Both ports are required. Either null throws before any native memory is allocated.
            if ( null == sourcePort)
            {
                throw new ArgumentNullException("sourcePort");
            }
            if ( null == sinkPort)
            {
                throw new ArgumentNullException("sinkPort");
            }

            global::OcaNative.OcaSignalPath* vReturn = null;
            // The structure takes 108 bytes: source port from offset 4 and sink port from offset
            // 56, so each port spans 52 bytes (4 + 52 = 56, 56 + 52 = 108).
            global::OcaNative.OcaSignalPath* vNew = (global::OcaNative.OcaSignalPath*)global::OcaNative.UnsafeNativeMethods.@new(108u);
            try
            {
               if (null != vNew)
               {
                  // Both port pointers go to native construction. On a throw, the raw allocation
                  // is deleted and the exception rethrown.
                  vReturn = global::OcaNative.UnsafeNativeMethods.OcaSignalPath_Construct(vNew, sourcePort.op_Implicit(), sinkPort.op_Implicit());
               }
               else
               {
                  vReturn = null;
               }
            }
            catch (Exception)
            {
               if (null != vNew)
               {
                  global::OcaNative.UnsafeNativeMethods.delete((void*)vNew);
               }
               throw;
            }
            m_native = vReturn;

            // Both port wrappers stay alive until native construction, which reads through their
            // pointers, has returned.
            GC.KeepAlive(sourcePort);
            GC.KeepAlive(sinkPort);
        }

        /// <summary>
        /// Deserialization method
        /// </summary>
        /// <param name="info">Serialization information</param>
        /// <param name="context">Streaming context</param>
        protected unsafe OcaSignalPath(SerializationInfo info, StreamingContext context)
        {
            m_native = null;

            // Keys must match GetObjectData. A renamed key makes earlier serialized signal paths
            // unreadable.
            OcaPort sourcePort = (OcaPort)info.GetValue("SourcePort", typeof(OcaPort));
            OcaPort sinkPort  = (OcaPort)info.GetValue("SinkPort", typeof(OcaPort));


            global::OcaNative.OcaSignalPath* vReturn = null;
            global::OcaNative.OcaSignalPath* vNew = (global::OcaNative.OcaSignalPath*)global::OcaNative.UnsafeNativeMethods.@new(108u);
            try
            {
               if (null != vNew)
               {
                  vReturn = global::OcaNative.UnsafeNativeMethods.OcaSignalPath_Construct(vNew, sourcePort.op_Implicit(), sinkPort.op_Implicit());
               }
               else
               {
                  vReturn = null;
               }
            }
            catch (Exception)
            {
               if (null != vNew)
               {
                  global::OcaNative.UnsafeNativeMethods.delete((void*)vNew);
               }
               throw;
            }
            m_native = vReturn;

            GC.KeepAlive(sourcePort);
            GC.KeepAlive(sinkPort);
        }

        /// <summary>
        /// Source port of the signal path
        /// </summary>
        public unsafe OcaPort SourcePort
        {
            get
            {
                // Wraps the address at offset 4 inside this object's native structure. KeepAlive
                // holds this object until the pointer has been taken.
                OcaPort vReturn = (OcaPort)(global::OcaNative.OcaPort*)((byte*)m_native + 4);
                GC.KeepAlive(this);
                return vReturn;
            }
        }

        /// <summary>
        /// Sink port for the signal path
        /// </summary>
        public unsafe OcaPort SinkPort
        {
            get
            {
                // The sink port begins at offset 56, directly after the 52-byte source port.
                OcaPort vReturn = (OcaPort)(global::OcaNative.OcaPort*)((byte*)m_native + 56);
                GC.KeepAlive(this);
                return vReturn;
            }
        }

        /// <summary>
        /// Determines if the specified Object is equal to the current Object instance.
        /// </summary>
        /// <param name="obj">instance of Object to be compared.</param>
        /// <returns>true if Object is equal to the current Object, false otherwise.</returns>
        public sealed override bool Equals(object obj)
        {
            bool vReturn = false;

            OcaSignalPath rhs = obj as OcaSignalPath;

            vReturn = (null != rhs);

            if ( vReturn)
            {
                vReturn = (bool) (this == rhs);
            }

            return vReturn;
        }

        /// <summary>
        /// Serves as a hash function for a particular type, suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>An 32-bit signed integer hash code.</returns>
        public sealed override int GetHashCode()
        {
            // XOR is symmetric, so a path and its reverse, with ports swapped, hash alike and are
            // left to Equals to decide.
            return this.SourcePort.GetHashCode() ^ this.SinkPort.GetHashCode();
        }

        /// <summary>
        /// Adds a key-value pair usable in custom serialization.
        /// </summary>
        /// <param name="info">The name/value pair about the object to serialize.</param>
        /// <param name="context">The serialization context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("SourcePort", SourcePort);
            info.AddValue("SinkPort", SinkPort);
        }

        public unsafe static explicit operator OcaSignalPath(global::OcaNative.OcaSignalPath* value)
        {
            return new OcaSignalPath(value);
        }

        public unsafe global::OcaNative.OcaSignalPath* op_Implicit()
        {
            return m_native;
        }

        public static unsafe bool operator == (OcaSignalPath lhs, OcaSignalPath rhs)
        {
            bool vReturn = false;

            // Object casts avoid recursion. Null equals only null, and non-null pairs are compared
            // by the native code.
            if ( null != (object)lhs)
            {
                if ( null != (object)rhs)
                {
                    vReturn = global::OcaNative.UnsafeNativeMethods.OcaSignalPath_Equals(lhs.m_native, rhs.m_native);

                }
            }
            else
            {
                if ( null != (object)rhs)
                {
                    vReturn = false;
                }
                else
                {
                    vReturn = true;
                }
            }

            GC.KeepAlive(lhs);
            GC.KeepAlive(rhs);

            return vReturn;
        }

        public static bool operator != (OcaSignalPath lhs, OcaSignalPath rhs)
        {
            return !(lhs == rhs);
        }

        [HandleProcessCorruptedStateExceptions]
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Native release happens only on the finalizer path, when disposing is false.
            if (!disposing)
            {
                ReleaseComObject();
            }
        }

        private unsafe global::OcaNative.OcaSignalPath* m_native;
    }
}
