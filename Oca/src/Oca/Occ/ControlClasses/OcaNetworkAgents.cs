using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;

using Oca.Occ.ConstructionParameters.Agents;


namespace Oca.Occ.ControlClasses
{
namespace Agents
{
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Network;

    /// <summary>
    /// Defines the base for network agents.
    /// </summary>
    public abstract class OcaNetwork : OcaAgent
    {
        /// <summary>The AES70 class identification of the network (1.2.2).</summary>
        public static OcaClassID ClassID => new OcaClassID(1, 2, 2);

        /// <summary>
        /// Defines the property descriptor of the LinkType property.
        /// </summary>
        public static unsafe OcaPropertyDescriptor LinkTypePropertyDescriptor
        {
            get
            {
                // Each descriptor getter calls into Module1 on every access and casts the result;
                // this class keeps no cached copy.
                return (OcaPropertyDescriptor) global::OcaNative.Module1.OcaNetwork_GetLinkTypePropertyDescriptor();
            }
        }


        /// <summary>
        /// Defines the property descriptor of the IDAdvertised property.
        /// </summary>
        public static unsafe OcaPropertyDescriptor IDAdvertisedPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor) global::OcaNative.Module1.OcaNetwork_GetIDAdvertisedPropertyDescriptor();
            }
        }


        /// <summary>
        /// Defines the property descriptor of the ControlProtocol property.
        /// </summary>
        public static unsafe OcaPropertyDescriptor ControlProtocolPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor) global::OcaNative.Module1.OcaNetwork_GetControlProtocolPropertyDescriptor();
            }
        }


        /// <summary>
        /// Defines the property descriptor of the MediaProtocol property.
        /// </summary>
        public static unsafe OcaPropertyDescriptor MediaProtocolPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor) global::OcaNative.Module1.OcaNetwork_GetMediaProtocolPropertyDescriptor();
            }
        }


        /// <summary>
        /// Defines the property descriptor of the Status property.
        /// </summary>
        public static unsafe OcaPropertyDescriptor StatusPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor) global::OcaNative.Module1.OcaNetwork_GetStatusPropertyDescriptor();
            }
        }


        /// <summary>
        /// Defines the property descriptor of the SystemInterfaces property.
        /// </summary>
        public static unsafe OcaPropertyDescriptor SystemInterfacesPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor) global::OcaNative.Module1.OcaNetwork_GetSystemInterfacesPropertyDescriptor();
            }
        }


        /// <summary>
        /// Defines the property descriptor of the MediaPorts property.
        /// </summary>
        public static unsafe OcaPropertyDescriptor MediaPortsPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor) global::OcaNative.Module1.OcaNetwork_GetMediaPortsPropertyDescriptor();
            }
        }


        /// <summary>
        /// Defines the property descriptor of the Statistics property.
        /// </summary>
        public static unsafe OcaPropertyDescriptor StatisticsPropertyDescriptor
        {
            get
            {
                return (OcaPropertyDescriptor) global::OcaNative.Module1.OcaNetwork_GetStatisticsPropertyDescriptor();
            }
        }



        /// <summary>
        /// Defines the SetIDAdvertised method.
        /// </summary>
        public unsafe OcaStatus SetIDAdvertised(OcaNetworkNodeID name)
        {
            // The null check runs before the native pointer is taken, so a null ID never reaches
            // Module1.OcaNetwork_SetIDAdvertised.
            if(null == name)
            {
               throw new ArgumentNullException("name");
            }
            OcaStatus status;
            // name_native is a raw pointer to the wrapper's native structure and stays usable only
            // while name is reachable.
            var name_native = name.op_Implicit();
            try
            {
                // Whatever status the native call returns is passed back unchanged; this method
                // adds no check of it.
                status = (OcaStatus) global::OcaNative.Module1.OcaNetwork_SetIDAdvertised((global::OcaNative.OcaNetwork*) Native, name_native);
            }
            finally
            {
                // Keeps name and this reachable until the native call returns, so neither can be
                // finalized while its pointer is in use.
                GC.KeepAlive(name);
                GC.KeepAlive(this);
            }

            return status;
        }


        protected OcaNetwork()
        {

        }

    } // class OcaNetwork
} // namespace Agents
} // namespace Oca.Occ.ControlClasses


namespace Oca.Occ.ConstructionParameters
{
namespace Agents
{
    using Oca.Occ.DataTypes.Network;
    using Oca.Occ.DataTypes.Network.Control;
    using Oca.Occ.DataTypes.Network.Media;

        /// <summary>
    /// defines ConstructionParameters base class for network agents.
    /// </summary>
    [Serializable]
    public abstract partial class OcaNetworkConstructionParameters : OcaAgentConstructionParameters
    {
        /// <summary>
        /// Type of the underlying physical transport
        /// </summary>
        public unsafe OcaNetworkLinkType LinkType
        {
            get
            {
                var result = (OcaNetworkLinkType) NativeParameters->LinkType;
                // KeepAlive after the access keeps this reachable, so its native storage cannot be
                // finalized mid-access.
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                NativeParameters->LinkType = (global::OcaNative.OcaNetworkLinkType) value;
                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// ID of the device to be advertised on the Ethernet interfaces
        /// </summary>
        public unsafe OcaNetworkNodeID IDAdvertised
        {
            get
            {
                // Wraps the address of the IDAdvertised field inside the native parameters.
                var result = (OcaNetworkNodeID)(&NativeParameters->IDAdvertised);
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                // The setter rejects null, so OnDeserialization throws if no IDAdvertised value
                // was staged.
                if(null == value)
                {
                   throw new ArgumentNullException("value");
                }
                var value_native = value.op_Implicit();
                try
                {
                    // Module1.OcaNetworkNodeID_Assign receives the embedded destination field and the source
                    // structure; both wrappers are kept reachable until it returns.
                    global::OcaNative.Module1.OcaNetworkNodeID_Assign(&NativeParameters->IDAdvertised, value_native);
                }
                finally
                {
                    GC.KeepAlive(value);
                    GC.KeepAlive(this);
                }
            }
        }


        /// <summary>
        /// Control protocol to start (OCP.1, MCTP)
        /// </summary>
        public unsafe OcaNetworkControlProtocol ControlProtocol
        {
            get
            {
                var result = (OcaNetworkControlProtocol) NativeParameters->ControlProtocol;
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                NativeParameters->ControlProtocol = (global::OcaNative.OcaNetworkControlProtocol) value;
                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// Media protocol to start (MaAP, AES70.1, MATP, VSM, or AVDECC)
        /// </summary>
        public unsafe OcaNetworkMediaProtocol MediaProtocol
        {
            get
            {
                var result = (OcaNetworkMediaProtocol) NativeParameters->MediaProtocol;
                GC.KeepAlive(this);
                return result;
            }

            set
            {
                NativeParameters->MediaProtocol = (global::OcaNative.OcaNetworkMediaProtocol) value;
                GC.KeepAlive(this);
            }
        }


        /// <summary>
        /// List of Handles and Network Addresses used as media System Interfaces for the AES70-2015 Media Transport Protocol.
        /// </summary>
        public unsafe ReadOnlyCollection<OcaNetworkSystemInterfaceID> SystemInterfaces
        {
            get
            {
                // Each read converts the native list through
                // NetworkSystemInterfaceConverter.ConvertNativeToManaged.
                var result = Oca.Occ.DataTypes.NetworkSystemInterfaceConverter.ConvertNativeToManaged(&NativeParameters->SystemInterfaces);
                GC.KeepAlive(this);
                return result;
            }
        }



        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These keys must match the ones read by the serialization constructor.
            base.GetObjectData(info, context);
            info.AddValue("LinkType", LinkType);
            info.AddValue("IDAdvertised", IDAdvertised);
            info.AddValue("ControlProtocol", ControlProtocol);
            info.AddValue("MediaProtocol", MediaProtocol);
            info.AddValue("SystemInterfaces", SystemInterfaces);
        }


        public override unsafe void OnDeserialization(object sender)
        {
            // The base class is restored first, then each staged value is written into native
            // storage.
            base.OnDeserialization(sender);
            {
                var native_LinkType = (global::OcaNative.OcaNetworkLinkType) m_linkType;
                NativeParameters->LinkType = native_LinkType;
                GC.KeepAlive(this);
            }

            IDAdvertised = m_idAdvertised;
            {
                var native_ControlProtocol = (global::OcaNative.OcaNetworkControlProtocol) m_controlProtocol;
                NativeParameters->ControlProtocol = native_ControlProtocol;
                GC.KeepAlive(this);
            }

            {
                var native_MediaProtocol = (global::OcaNative.OcaNetworkMediaProtocol) m_mediaProtocol;
                NativeParameters->MediaProtocol = native_MediaProtocol;
                GC.KeepAlive(this);
            }

            SetSystemInterfaces(m_systemInterfaces);
            // The staged references are cleared once copied, so this instance stops holding them;
            // the enum fields need no clearing.
            m_idAdvertised = null;
            m_systemInterfaces = null;
        }



        protected OcaNetworkConstructionParameters(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // This constructor only stages values in the m_ fields; native storage is written
            // later in OnDeserialization.
            m_linkType = (OcaNetworkLinkType) info.GetValue("LinkType", typeof(OcaNetworkLinkType));
            m_idAdvertised = (OcaNetworkNodeID) info.GetValue("IDAdvertised", typeof(OcaNetworkNodeID));
            m_controlProtocol = (OcaNetworkControlProtocol) info.GetValue("ControlProtocol", typeof(OcaNetworkControlProtocol));
            m_mediaProtocol = (OcaNetworkMediaProtocol) info.GetValue("MediaProtocol", typeof(OcaNetworkMediaProtocol));
            m_systemInterfaces = (ReadOnlyCollection<OcaNetworkSystemInterfaceID>) info.GetValue("SystemInterfaces", typeof(ReadOnlyCollection<OcaNetworkSystemInterfaceID>));
        }


        /// <summary>
        /// Defaults are None for the enums and null for the references; nothing is written to
        /// native storage here.
        /// </summary>
        protected OcaNetworkConstructionParameters()
        {
            m_linkType = OcaNetworkLinkType.None;
            m_idAdvertised = null;
            m_controlProtocol = OcaNetworkControlProtocol.None;
            m_mediaProtocol = OcaNetworkMediaProtocol.None;
            m_systemInterfaces = null;
        }

        private unsafe global::OcaNative.OcaNetworkConstructionParameters* NativeParameters
        {
            get
            {
                // The cast is valid only when the derived class's Native points at a structure
                // laid out as global::OcaNetworkConstructionParameters.
                return (global::OcaNative.OcaNetworkConstructionParameters*) Native;
            }
        }

        /// <summary>
        /// These fields only carry values from the serialization constructor to OnDeserialization;
        /// the properties never read them.
        /// </summary>
        private OcaNetworkLinkType m_linkType;
        private OcaNetworkNodeID m_idAdvertised;
        private OcaNetworkControlProtocol m_controlProtocol;
        private OcaNetworkMediaProtocol m_mediaProtocol;
        private ReadOnlyCollection<OcaNetworkSystemInterfaceID> m_systemInterfaces;
    } // class OcaNetworkConstructionParameters
} // namespace Agents
} // namespace Oca.Occ.ConstructionParameters
