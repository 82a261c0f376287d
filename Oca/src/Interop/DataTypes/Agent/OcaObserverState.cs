/*
 * Byte-coded observer state; zero, the default value, means not triggered.
 */
namespace Oca.Occ.DataTypes.Agent
{
    public enum OcaObserverState : byte
    {
        NotTriggered = 0,
        Triggered = 1
    }
}
