namespace Oca.Occ.Proxies.Workers.Actuators
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;

    /// <summary>
    /// Proxy class for the OcaFilterArbitraryCurve class in the (OCP.1).<br/>
    /// A key part of an arbitrary curve filter is the transfer function used.
    /// </summary>
    public class OcaFilterArbitraryCurveProxy : OcaActuatorProxy
    {
        /// <summary>
        /// New instance for the specified session and remote object.
        /// </summary>
        /// <param name="sessionID">
        /// The ID of the session to communicate via.
        /// </param>
        /// <param name="targetONo">
        /// The ObjectNumber of the remote object that this wrapper represents.
        /// </param>
        public OcaFilterArbitraryCurveProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }

        #region Method Wrappers

        /// <summary>
        /// Method wrapper over the remote OcaFilterArbitraryCurve Method SetTransferFunction.<br/>
        /// Sets the transfer function of the filter.
        /// </summary>
        /// <param name="transferFunction">
        /// The transfer function to set.
        /// </param>
        /// <returns>
        ///    The status of the method execution on the remote System.
        /// </returns>
        public unsafe OcaStatus SetTransferFunction(OcaTransferFunction transferFunction)
        {
            // A null transfer function is rejected here with ArgumentNullException, before
            // anything is passed to the native call.
            if (null == transferFunction)
            {
                throw new System.ArgumentNullException("transferFunction");
            }

            // The native status is cast by numeric value to the managed OcaStatus, so the two
            // enums must keep the same values.
            global::OcaNative.OcaStatus status = 
                global::OcaNative.ProxyInterop.OcaFilterArbitraryCurveSetTransferFunction(
                    (ushort)SessionID, (uint)TargetONo, transferFunction);

            // Keep the variable alive so that its finalizer does not run.
            System.GC.KeepAlive(transferFunction);
            return (OcaStatus)status;
        }

        /// <summary>
        /// End method for the OcaFilterArbitraryCurve Method SetTransferFunction.
        /// </summary>
        /// <param name="handle">
        /// the value received back as out parameter when invoking BeginSetTransferFunction.
        /// </param>
        /// <returns></returns>
        public OcaStatus EndSetTransferFunction(OcaUint32 handle)
        {
            // No object number is sent here. Within this session, the handle from the matching
            // BeginSetTransferFunction call identifies the call being completed.
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterArbitraryCurveEndSetTransferFunction((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Method wrapper over the remote OcaFilterArbitraryCurve Method SetSampleRate.<br/>
        /// Sets the sample rate of the filter.
        /// </summary>
        /// <param name="rate">
        /// The sample rate to set.
        /// </param>
        /// <returns>
        ///    The status of the method execution on the remote System.
        /// </returns>
        public OcaStatus SetSampleRate(OcaFrequency rate)
        {
            // OcaFrequency is narrowed to a float for the native call, so the rate is sent in
            // single precision. No range check is made here.
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterArbitraryCurveSetSampleRate((ushort)SessionID, (uint)TargetONo, (float)rate);
        }

        /// <summary>
        /// End method for the OcaFilterArbitraryCurve Method SetSampleRate.
        /// </summary>
        /// <param name="handle">
        /// the value received back as out parameter when invoking BeginSetSampleRate.
        /// </param>
        /// <returns></returns>
        public OcaStatus EndSetSampleRate(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterArbitraryCurveEndSetSampleRate((ushort)SessionID, (uint)handle);
        }


        #endregion
    }
}
