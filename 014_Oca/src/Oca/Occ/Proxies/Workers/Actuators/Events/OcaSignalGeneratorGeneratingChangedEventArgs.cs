using Interop.DataTypes;
using Interop.DataTypes.Framework;
using Interop.DataTypes.EventSubscription;
using Oca.Occ.Proxies.Events;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	/// <summary>
	/// Carries whether the generator is now running, as an OcaBoolean converted from a one-byte
	/// native bool. Read-only once built.
	/// </summary>
	public class OcaSignalGeneratorGeneratingChangedEventArgs : PropertyChangedEventArgs {
		private OcaBoolean m_generating;
		public OcaBoolean Generating { get { return m_generating; } }
		internal OcaSignalGeneratorGeneratingChangedEventArgs (OcaSessionID sessionID, Interop.DataTypes.OcaBlob context, OcaONo emitterONo, OcaBoolean generating, Interop.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base (sessionID, context, emitterONo, changeType) { m_generating = generating; }
	}
}
