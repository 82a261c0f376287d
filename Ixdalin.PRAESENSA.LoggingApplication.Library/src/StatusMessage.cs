/*
 * Status message identifiers take implicit values counting up from zero in declaration order, so
 * SM_ConnectionLostPrefix is 0 and inserting a member shifts every later value.
 */
namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    #region Public Enums

    public enum StatusMessage
    {
        SM_ConnectionLostPrefix,
        SM_BadUserNamePassword,
        SM_OptionsChanged,
        SM_DatabaseCriticalSize,
        SM_OverflowFileCriticalSize,
        SM_DatabaseNotAccessible,
        SM_LoggingServerOk,
        SM_DatabaseVersionNotCompatible,
        SM_DatabaseConversionSuccess,
        SM_DatabaseConversionFailed
    }

    #endregion Public Enums
}
