/*
 * Byte codes naming what changed in a grouper's status: a citizen added, deleted, losing or
 * regaining its connection or reporting an error, or an enrollment change; zero means none.
 */
namespace Oca.Occ.DataTypes.EventSubscription
{
    public enum OcaGrouperStatusChangeType : byte
    {
        None = 0,
        CitizenAdded = 1,
        CitizenDeleted = 2,
        CitizenConnectionLost = 3,
        CitizenConnectionReEstablished = 4,
        CitizenError = 5,
        Enrollment = 6,
        UnEnrollment = 7
    }
}
