namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// State of a task.
    /// </summary>
    public enum OcaTaskState : byte
    {
        None = 0,
        NotPrepared = 1,
        Disabled = 2,
        Enabled = 3,
        Running = 4,
        Completed = 5,
        Failed = 6,
        Stopped = 7,
        Aborted = 8
    }
}
