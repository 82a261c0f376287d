/*
 * Byte codes for subscription manager state; zero means none, one normal, two events disabled.
 */
namespace Oca.Occ.DataTypes.EventSubscription
{
    public enum OcaSubscriptionManagerState : byte
    {
        None = 0,
        Normal = 1,
        EventsDisabled = 2
    }
}
