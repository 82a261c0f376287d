/*
 * Carries the reason for a failed flush to event handlers; the reason is fixed in the constructor
 * and is read-only through Reason.
 */
using System;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
	class FlushFailedEventArgs: EventArgs
	{
		private	FlushFailedReason	reason;
		public FlushFailedEventArgs( FlushFailedReason reason )
		{
			this.reason = reason;
		}

		public FlushFailedReason Reason
		{
			get
			{
				return this.reason;
			}
		}
	}
}
