/*
 * Carries only the session ID, context blob and emitter object number that the base event
 * arguments take. The constructor is internal, so only code in this assembly can create instances.
 */
namespace Oca.Occ.Proxies.Managers.Events
{
	/// <summary>
	/// <see cref="OcaSubscriptionManagerNotificationsDisabledEventArgs"/> describes the OnNotificationsDisabled Event arguments.
	/// </summary>
	public class OcaSubscriptionManagerNotificationsDisabledEventArgs : Oca.Occ.Proxies.Events.OcaEventArgs
	{
        internal OcaSubscriptionManagerNotificationsDisabledEventArgs(Occ.DataTypes.Framework.OcaSessionID sessionID, Occ.DataTypes.OcaBlob context, Occ.DataTypes.Framework.OcaONo emitterONo)
		: base(sessionID, context, emitterONo)
        {
        }
	}
}
