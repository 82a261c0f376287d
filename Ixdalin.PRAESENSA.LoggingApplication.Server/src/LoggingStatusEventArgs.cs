/*
 * Status message identifiers, implicitly numbered 0 to 9 in declaration order, and a handler that
 * receives a sender, string arguments and an Icon.
 */
using System.Drawing;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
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
		SM_DatabaseConversionFailed,
	}

	internal delegate void LoggingStatusEventHandler(object sender, string[] arguments, Icon iconWindow);
}
