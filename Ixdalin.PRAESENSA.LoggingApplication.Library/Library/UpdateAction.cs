namespace Ixdalin.PRAESENSA.LoggingApplication.Library
{
    /// <summary>
    /// Kind of update that is passed as row number with a changed event row.
    /// </summary>
    public enum UpdateAction
    {
        Element = 0
    }
}
