namespace Oca.Occ.DataTypes.Agent
{
    /// <summary>
    /// Which position and rotation fields of a physical position are valid.
    /// </summary>
    [System.Flags]
    public enum OcaPositionAndRotationFlags : ushort
    {
        None = 0
    }
}
