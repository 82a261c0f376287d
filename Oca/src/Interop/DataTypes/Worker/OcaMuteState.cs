/*
 * Byte codes for mute state; zero means neither muted nor unmuted.
 */
namespace Oca.Occ.DataTypes.Worker
{
    public enum OcaMuteState : byte
    {
        None = 0,
        Muted = 1,
        Unmuted = 2
    }
}
