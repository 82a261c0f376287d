/*
 * Holds the construction parameters for a time-source agent as a managed wrapper around the native
 * object in m_native. GetObjectData writes availability, protocol, parameters, reference type,
 * reference ID and sync status under fixed keys after the base data. The Native property exposes
 * the pointer to base-class code, and Dispose releases the native object on its non-disposing
 * path.
 */
using System;
using System.Security;
using System.Runtime.ExceptionServices;
using Oca.Occ;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.ConstructionParameters;
using Oca.Occ.ConstructionParameters.Workers;
using Oca.Occ.ConstructionParameters.Workers.Actuators;
using Oca.Occ.ConstructionParameters.Workers.Sensors;
using System.Diagnostics.CodeAnalysis;

namespace Oca.Occ.ConstructionParameters.Agents
{
    [Serializable]
    public partial class OcaTimeSourceConstructionParameters : OcaAgentConstructionParameters
    {
        /// <summary>
        /// Typed pointer to the native parameters object; Native upcasts it and Dispose releases
        /// it.
        /// </summary>
        unsafe private global::OcaNative.OcaTimeSourceConstructionParameters* m_native;
        private Oca.Occ.DataTypes.Clocking.OcaTimeSourceAvailability m_availability;
        private Oca.Occ.DataTypes.Clocking.OcaTimeProtocol m_protocol;
        private Oca.Occ.DataTypes.Network.MediaCoding.OcaSDPString m_parameters;
        private Oca.Occ.DataTypes.Clocking.OcaTimeReferenceType m_referenceType;
        private Oca.Occ.DataTypes.OcaString m_referenceID;
        private Oca.Occ.DataTypes.Clocking.OcaTimeSourceSyncStatus m_syncStatus;


        #region ISerializable Members

        /// <summary>
        /// Appends six named values after the base data; key names must match whatever reads this
        /// type back.
        /// </summary>
        [SecurityCritical]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Availability", Availability);
            info.AddValue("Protocol", Protocol);
            info.AddValue("Parameters", Parameters);
            info.AddValue("ReferenceType", ReferenceType);
            info.AddValue("ReferenceID", ReferenceID);
            info.AddValue("SyncStatus", SyncStatus);
        }
        #endregion



        #region Native
        /// <summary>
        /// Upcasts the typed pointer so inherited code can treat it as the root parameter type.
        /// </summary>
        unsafe protected override global::OcaNative.OcaRootConstructionParameters* Native
        {
            get { return (global::OcaNative.OcaRootConstructionParameters*)m_native; }
        }
        #endregion


        #region Release / Dispose
        /// <summary>
        /// The native object is released only when disposing is false; the true branch has nothing
        /// managed to free.
        /// </summary>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                // No managed resources to release
            }
            else
            {
                global::OcaNative.NativeMethods.OcaTimeSourceConstructionParameters_Release(m_native);
            }
        }
        #endregion
    }
}
