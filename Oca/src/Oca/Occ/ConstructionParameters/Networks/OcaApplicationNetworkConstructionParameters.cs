/*
 * Abstract base for application-network construction parameters that adds one state value on top
 * of the root parameters. A new instance starts in the Unknown state. Serialization writes it
 * under the key "State", and the serialization constructor reads it back from that same key after
 * the base class has restored its own data.
 */
using System;
using System.Security;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.ConstructionParameters;
using Oca.Occ.ConstructionParameters.Workers;
using Oca.Occ.ConstructionParameters.Workers.Actuators;
using Oca.Occ.ConstructionParameters.Workers.Sensors;
using System.Diagnostics.CodeAnalysis;

namespace Oca.Occ.ConstructionParameters.Networks
{
    [Serializable]
    public abstract partial class OcaApplicationNetworkConstructionParameters : OcaRootConstructionParameters
    {
        /// <summary>
        /// Network state; defaults to Unknown and is restored from the "State" key.
        /// </summary>
        private Oca.Occ.DataTypes.Network.OcaApplicationNetworkState m_state;


        #region ISerializable Members

        /// <summary>
        /// Base data is written first, then the state under "State", the key the serialization
        /// constructor reads.
        /// </summary>
        [SecurityCritical]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("State", State);
        }
        #endregion


        #region ConstructWrap
        [SecurityCritical]
        protected OcaApplicationNetworkConstructionParameters(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
	        // Reads "State" back and casts it; a stream without that key makes GetValue throw, so
	        // construction fails.
	        m_state = (Oca.Occ.DataTypes.Network.OcaApplicationNetworkState)(info.GetValue("State", typeof(Oca.Occ.DataTypes.Network.OcaApplicationNetworkState)));
		}
        #endregion

        #region ConstructManaged
        /// <summary>
        /// Starts new instances in the Unknown state until a caller sets one.
        /// </summary>
        protected OcaApplicationNetworkConstructionParameters()
        {
            m_state = Oca.Occ.DataTypes.Network.OcaApplicationNetworkState.Unknown;
        }
        #endregion
    }
}
