/*
 * Byte codes for how a property changed: its current, minimum or maximum value, or an item added,
 * changed or deleted; zero means none.
 */
namespace Oca.Occ.DataTypes.EventSubscription
{
    public enum OcaPropertyChangeType : byte
    {
        None = 0,
        CurrentChanged = 1,
        MinChanged = 2,
        MaxChanged = 3,
        ItemAdded = 4,
        ItemChanged = 5,
        ItemDeleted = 6
    }
}
