/*
 * Abstract control-network layer over the application-network parameters that adds no data of its
 * own. Its serialization members and both constructors simply forward to the base class, so the
 * state value and everything below it are written and restored there.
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
    /// <summary>
    /// Carries no fields, so its serialized form is exactly the base class's.
    /// </summary>
    [Serializable]
    public abstract class OcaControlNetworkConstructionParameters : OcaApplicationNetworkConstructionParameters
    {
        #region ISerializable Members

        /// <summary>
        /// Forwards to the base; nothing extra to write.
        /// </summary>
        [SecurityCritical]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Forwards to the base; there are no buffered fields at this level.
        /// </summary>
        public override void OnDeserialization(Object sender)
        {
            base.OnDeserialization(sender);
        }
        #endregion



        #region ConstructWrap
        /// <summary>
        /// Serialization constructor; all restoring happens in the base constructor.
        /// </summary>
        [SecurityCritical]
        protected OcaControlNetworkConstructionParameters(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
        #endregion

        #region ConstructManaged
        /// <summary>
        /// Leaves the state at the base default of Unknown.
        /// </summary>
        protected OcaControlNetworkConstructionParameters()
        {
        }
        #endregion
    }
}
