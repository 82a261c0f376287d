/*
 * Byte codes for how notifications are delivered, reliable or fast; zero means none.
 */
namespace Oca.Occ.DataTypes.EventSubscription
{
    public enum OcaNotificationDeliveryMode : byte
    {
        None = 0,
        Reliable = 1,
        Fast = 2
    }
}
