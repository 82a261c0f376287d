namespace Oca.Occ.Proxies.Agents.Events
{
	using System.Resources;
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.EventSubscription;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.Proxies.Events;
	///	<summary>
    ///     This class contains stateful information including endpoint, event source and property value
    ///     for grouper actuator or sensor changed events.  The stateful information are available through properites that follow the C#
    ///     and .NET coding conventions.
	/// </summary>	
	public class OcaGrouperActuatorOrSensorChangedEventArgs : PropertyChangedEventArgs
	{
		/// <summary>
		/// Holds the new flag value delivered by the event. The change type is kept by the base
		/// class.
		/// </summary>
		OcaBoolean m_actuatorOrSensor;

		/// <summary>
		/// Property accessor for whether or not this is an actuator or a sensor
		/// </summary>
		public OcaBoolean ActuatorOrSensor
		{
			get { return m_actuatorOrSensor; }
		}
		/// <summary>
		/// Internal, so only this assembly constructs it. The native one-byte flag has already been
		/// converted by the handler before it gets here.
		/// </summary>
		internal OcaGrouperActuatorOrSensorChangedEventArgs(OcaSessionID sessionID, OcaBlob context, OcaONo emitterONo, OcaBoolean actuatorOrSensor, OcaPropertyChangeType changeType)
			: base(sessionID, context, emitterONo, changeType)
		{
			m_actuatorOrSensor = actuatorOrSensor;		
		}
	}
}
