/*
 * Byte codes for comparison operators; zero means no operator, and one through six name equality,
 * inequality and the four orderings.
 */
namespace Oca.Occ.DataTypes.Agent
{
    public enum OcaRelationalOperator : byte
    {
        None = 0,
        Equality = 1,
        Inequality = 2,
        GreaterThan = 3,
        GreaterThanOrEqual = 4,
        LessThan = 5,
        LessThanOrEqual = 6
    }
}
