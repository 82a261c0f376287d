namespace Oca.Occ.Proxies.Workers.Actuators
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;

    /// <summary>
    /// Proxy class for the OcaFilterClassical class in the (OCP.1).
    /// </summary>
    public class OcaFilterClassicalProxy : OcaActuatorProxy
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
        public OcaFilterClassicalProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }

        #region Method Wrappers

        /// <summary>
        /// Method wrapper over the remote OcaFilterClassical Method SetFrequency.<br/>
        /// Sets the frequency for the filter.
        /// </summary>
        /// <param name="frequency">
        /// The frequency to set.
        /// </param>
        /// <returns>
        ///    The status of the method execution on the remote System.
        /// </returns>
        public OcaStatus SetFrequency(OcaFrequency frequency)
        {
            // The frequency is narrowed to a float for the native call. No range check is made
            // here, so the value goes to the device as given.
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterClassicalSetFrequency((ushort)SessionID, (uint)TargetONo, (float)frequency);
        }

        /// <summary>
        /// End method for the OcaFilterClassical Method SetFrequency.
        /// </summary>
        /// <param name="handle">
        /// the value received back as out parameter when invoking BeginSetFrequency.
        /// </param>
        /// <returns></returns>
        public OcaStatus EndSetFrequency(OcaUint32 handle)
        {
            // No object number is sent. Within this session, the handle from the matching
            // BeginSetFrequency call identifies the call.
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterClassicalEndSetFrequency((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Method wrapper over the remote OcaFilterClassical Method SetPassband.<br/>
        /// Sets the passband for the filter.
        /// </summary>
        /// <param name="passband">
        /// The passband to set.
        /// </param>
        /// <returns>
        ///    The status of the method execution on the remote System.
        /// </returns>
        public OcaStatus SetPassband(OcaFilterPassband passband)
        {
            // The passband is cast by numeric value to the native enum, so the managed and native
            // values must stay aligned.
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterClassicalSetPassband((ushort)SessionID, (uint)TargetONo, (global::OcaNative.OcaFilterPassband)passband);
        }

        /// <summary>
        /// End method for the OcaFilterClassical Method SetPassband.
        /// </summary>
        /// <param name="handle">
        /// the value received back as out parameter when invoking BeginSetPassband.
        /// </param>
        /// <returns></returns>
        public OcaStatus EndSetPassband(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterClassicalEndSetPassband((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Method wrapper over the remote OcaFilterClassical Method SetShape.<br/>
        /// Sets the shape for the filter.
        /// </summary>
        /// <param name="shape">
        /// The shape to set.
        /// </param>
        /// <returns>
        ///    The status of the method execution on the remote System.
        /// </returns>
        public OcaStatus SetShape(OcaClassicalFilterShape shape)
        {
            // The shape is cast by numeric value to the native enum, so both enums must keep the
            // same numbering.
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterClassicalSetShape((ushort)SessionID, (uint)TargetONo, (global::OcaNative.OcaClassicalFilterShape)shape);
        }

        /// <summary>
        /// End method for the OcaFilterClassical Method SetShape.
        /// </summary>
        /// <param name="handle">
        /// the value received back as out parameter when invoking BeginSetShape.
        /// </param>
        /// <returns></returns>
        public OcaStatus EndSetShape(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterClassicalEndSetShape((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Method wrapper over the remote OcaFilterClassical Method SetOrder.<br/>
        /// Sets the order for the filter.
        /// </summary>
        /// <param name="order">
        /// The order to set.
        /// </param>
        /// <returns>
        ///    The status of the method execution on the remote System.
        /// </returns>
        public OcaStatus SetOrder(OcaUint16 order)
        {
            // The order is unwrapped to a ushort. Every OcaUint16 from 0 to 65535 fits, and no
            // range check is made here.
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterClassicalSetOrder((ushort)SessionID, (uint)TargetONo, (ushort)order);
        }

        /// <summary>
        /// End method for the OcaFilterClassical Method SetOrder.
        /// </summary>
        /// <param name="handle">
        /// the value received back as out parameter when invoking BeginSetOrder.
        /// </param>
        /// <returns></returns>
        public OcaStatus EndSetOrder(OcaUint32 handle)
        {
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterClassicalEndSetOrder((ushort)SessionID, (uint)handle);
        }

        /// <summary>
        /// Method wrapper over the remote OcaFilterClassical Method SetParameter.<br/>
        /// Sets the additional parameter for the filter.
        /// </summary>
        /// <param name="parameter">
        /// The parameter to set.
        /// </param>
        /// <returns>
        ///    The status of the method execution on the remote System.
        /// </returns>
        public OcaStatus SetParameter(OcaFloat32 parameter)
        {
            // The parameter goes to the device as a float with no local check. Its accepted range
            // is decided by the device.
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterClassicalSetParameter((ushort)SessionID, (uint)TargetONo, (float)parameter);
        }

        /// <summary>
        /// End method for the OcaFilterClassical Method SetParameter.
        /// </summary>
        /// <param name="handle">
        /// the value received back as out parameter when invoking BeginSetParameter.
        /// </param>
        /// <returns></returns>
        public OcaStatus EndSetParameter(OcaUint32 handle)
        {
            // As with the other End methods, only the session and handle are passed.
            return (OcaStatus)global::OcaNative.ProxyInterop.OcaFilterClassicalEndSetParameter((ushort)SessionID, (uint)handle);
        }

        #endregion
    }
}
