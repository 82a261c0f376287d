/*
 * Exposes the ObservedProperty and TwoWay fields of a native numeric observer parameter block as
 * managed properties. GetObjectData adds both to the base entries, and OnDeserialization runs the
 * base step first, then copies the staged m_observedProperty and m_twoWay values into the native
 * block. The finalizer reaches Finalize_No through Dispose(false).
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;







namespace Oca.Occ.ConstructionParameters
{
namespace Agents
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;

        /// <summary>
    /// Defines construction parameters for the OcaNumericObserver agent.
    /// </summary>
    [Serializable]
    public partial class OcaNumericObserverConstructionParameters : OcaAgentConstructionParameters
    {
        /// <summary>
        /// The property to be monitored
        /// </summary>
        public unsafe OcaProperty ObservedProperty
        {
            get
            {
                // Converts the address of the embedded ObservedProperty structure through
                // OcaProperty's pointer conversion.
                var result = (OcaProperty)(&m_native->ObservedProperty);
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                // A null value is rejected before any native call, and that includes the call made
                // from OnDeserialization.
                if(null == value)
                {
                   throw new ArgumentNullException("value");
                }
                var value_native = value.op_Implicit();
                try
                {
                    // Module1.OcaProperty_Assign receives the embedded destination field and the source
                    // structure; both wrappers are kept reachable until it returns.
                    global::OcaNative.Module1.OcaProperty_Assign((global::OcaNative.OcaProperty*) &m_native->ObservedProperty, value_native);
                }
                finally
                {
                    GC.KeepAlive(value);
                    GC.KeepAlive(this);
                }
            }
        }


        /// <summary>
        /// True if readback of value after an input value change is enabled
        /// </summary>
        public unsafe OcaBoolean TwoWay
        {
            get
            {
                // Reads the native bool field directly and converts it to OcaBoolean.
                var result = (OcaBoolean) m_native->TwoWay;
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                // Writes straight into the native structure, so the staged m_twoWay field is not
                // updated.
                m_native->TwoWay = (bool)value;
                GC.KeepAlive(this);
            }
        }



        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base entries are written first, then this class's two keys.
            base.GetObjectData(info, context);
            info.AddValue("ObservedProperty", ObservedProperty);
            {
                OcaBoolean twoWay = TwoWay;
                info.AddValue("TwoWay", twoWay);
            }
        }


        /// <summary>
        /// Copies the staged values into native memory after the base class has finished its own
        /// restore.
        /// </summary>
        public override unsafe void OnDeserialization(object sender)
        {
            base.OnDeserialization(sender);
            // Goes through the property setter, so a null m_observedProperty throws
            // ArgumentNullException at this point.
            ObservedProperty = m_observedProperty;
            {
                var twoWay = (OcaBoolean) m_twoWay;
                // TwoWay is written directly to the native field here rather than through the
                // setter.
                m_native->TwoWay = (bool)twoWay;
                GC.KeepAlive(this);
            }

            // Drops the staged property once it has been copied. m_twoWay is a value type and is
            // left as is.
            m_observedProperty = null;
        }



        protected override unsafe global::OcaNative.OcaRootConstructionParameters* Native
        {
            get
            {
                // Upcasts the pointer so that base class code works on the same native block.
                return (global::OcaNative.OcaRootConstructionParameters*) m_native;
            }
        }


        private unsafe global::OcaNative.OcaNumericObserverConstructionParameters* m_native;
        private OcaProperty m_observedProperty;
        private OcaBoolean m_twoWay;

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Only the finalizer path calls Finalize_No.
            if(!disposing)
            {
                Finalize_No();
            }
        }

        ~OcaNumericObserverConstructionParameters()
        {
            Dispose(false);
        }
    } // partial class OcaNumericObserverConstructionParameters
} // namespace Agents
} // namespace Oca.Occ.ConstructionParameters
