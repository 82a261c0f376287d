namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
    using System;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Oca.Occ.Proxies.Events;

    /// <summary>
    /// Event arguments class for the 
    /// frequencyChanged 
    /// event 
    /// on an instance of the OcaFilterClassical class.
    /// </summary>
    public class OcaFilterClassicalFrequencyChangedEventArgs : PropertyChangedEventArgs
    {
        
        /// <summary>
        /// Set once by the constructor and exposed without a setter, so every handler of one event
        /// sees the same frequency.
        /// </summary>
        private OcaFrequency m_frequency;
        
        /// <summary>
        /// The frequency value
        /// for the event.
        /// </summary>
        public OcaFrequency Frequency
        {
            get { return m_frequency; }
        }
        
        /// <summary>
        /// Creates a new instance with the specified arguments.
        /// </summary>
        /// <param name="sessionID">The ID of the session that the event was sent on.</param>
        /// <param name="context">The subscription context that the event was received under.</param>
        /// <param name="emitterONo">The ObjectNumber of the object that sent the event.</param>
        /// <param name="frequency">The new value of the property</param>
        /// <param name="changeType">Type of the change type.</param>
        internal OcaFilterClassicalFrequencyChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFrequency frequency, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            // The constructors are internal. Applications can read these args but cannot create
            // them.
            m_frequency = frequency;
        }
    }
    
    /// <summary>
    /// Event arguments class for the 
    /// passbandChanged 
    /// event 
    /// on an instance of the OcaFilterClassical class.
    /// </summary>
    public class OcaFilterClassicalPassbandChangedEventArgs : PropertyChangedEventArgs
    {
        
        /// <summary>
        /// The passband is stored as given and is not checked against any range.
        /// </summary>
        private OcaFilterPassband m_passband;
        
        /// <summary>
        /// The passband value
        /// for the event.
        /// </summary>
        public OcaFilterPassband Passband
        {
            get { return m_passband; }
        }
        
        /// <summary>
        /// Creates a new instance with the specified arguments.
        /// </summary>
        /// <param name="sessionID">The ID of the session that the event was sent on.</param>
        /// <param name="context">The subscription context that the event was received under.</param>
        /// <param name="emitterONo">The ObjectNumber of the object that sent the event.</param>
        /// <param name="passband">The new value of the property</param>
        /// <param name="changeType">Type of the change type.</param>
        internal OcaFilterClassicalPassbandChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFilterPassband passband, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            // Like every property here, the value is stored alongside the session, context,
            // emitter and change type passed to the base class.
            m_passband = passband;
        }
    }
    
    /// <summary>
    /// Event arguments class for the 
    /// shapeChanged 
    /// event 
    /// on an instance of the OcaFilterClassical class.
    /// </summary>
    public class OcaFilterClassicalShapeChangedEventArgs : PropertyChangedEventArgs
    {
        
        /// <summary>
        /// The shape is stored as the managed enum value given by the caller.
        /// </summary>
        private OcaClassicalFilterShape m_shape;
        
        /// <summary>
        /// The shape value
        /// for the event.
        /// </summary>
        public OcaClassicalFilterShape Shape
        {
            get { return m_shape; }
        }
        
        /// <summary>
        /// Creates a new instance with the specified arguments.
        /// </summary>
        /// <param name="sessionID">The ID of the session that the event was sent on.</param>
        /// <param name="context">The subscription context that the event was received under.</param>
        /// <param name="emitterONo">The ObjectNumber of the object that sent the event.</param>
        /// <param name="shape">The new value of the property</param>
        /// <param name="changeType">Type of the change type.</param>
        internal OcaFilterClassicalShapeChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaClassicalFilterShape shape, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_shape = shape;
        }
    }
    
    /// <summary>
    /// Event arguments class for the 
    /// OrderChanged 
    /// event 
    /// on an instance of the OcaFilterClassical class.
    /// </summary>
    public class OcaFilterClassicalOrderChangedEventArgs : PropertyChangedEventArgs
    {
        
        /// <summary>
        /// The order is an OcaUint16, the same width SetOrder sends, so values 0 to 65535 can be
        /// reported.
        /// </summary>
        private OcaUint16 m_order;
        
        /// <summary>
        /// The order value
        /// for the event.
        /// </summary>
        public OcaUint16 Order
        {
            get { return m_order; }
        }
        
        /// <summary>
        /// Creates a new instance with the specified arguments.
        /// </summary>
        /// <param name="sessionID">The ID of the session that the event was sent on.</param>
        /// <param name="context">The subscription context that the event was received under.</param>
        /// <param name="emitterONo">The ObjectNumber of the object that sent the event.</param>
        /// <param name="order">The new value of the property</param>
        /// <param name="changeType">Type of the change type.</param>
        internal OcaFilterClassicalOrderChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaUint16 order, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_order = order;
        }
    }
    
    /// <summary>
    /// Event arguments class for the 
    /// parameterChanged 
    /// event 
    /// on an instance of the OcaFilterClassical class.
    /// </summary>
    public class OcaFilterClassicalParameterChangedEventArgs : PropertyChangedEventArgs
    {
        
        /// <summary>
        /// The parameter is an OcaFloat32, matching the float that SetParameter sends.
        /// </summary>
        private OcaFloat32 m_parameter;
        
        /// <summary>
        /// The parameter value
        /// for the event.
        /// </summary>
        public OcaFloat32 Parameter
        {
            // Read-only: the value cannot change after construction.
            get { return m_parameter; }
        }
        
        /// <summary>
        /// Creates a new instance with the specified arguments.
        /// </summary>
        /// <param name="sessionID">The ID of the session that the event was sent on.</param>
        /// <param name="context">The subscription context that the event was received under.</param>
        /// <param name="emitterONo">The ObjectNumber of the object that sent the event.</param>
        /// <param name="parameter">The new value of the property</param>
        /// <param name="changeType">Type of the change type.</param>
        internal OcaFilterClassicalParameterChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaFloat32 parameter, OcaPropertyChangeType changeType)
            : base(sessionID, context, emitterONo, changeType)
        {
            m_parameter = parameter;
        }
    }
}
