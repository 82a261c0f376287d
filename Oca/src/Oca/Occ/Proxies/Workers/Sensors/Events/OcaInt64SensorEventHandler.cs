/*
 * Turns native change notifications from a 64-bit integer sensor into managed ReadingChanged
 * events, and ties the native event-handler object to the managed Dispose pattern. A notification
 * enters at InternalOnReadingChanged and is forwarded to OnReadingChanged. That method converts
 * each raw argument into its Oca data type, builds an OcaInt64ChangedEventArgs and invokes
 * subscribers with this handler as sender.
 */
#region Using Directives

using System;
using System.Runtime.ExceptionServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.Proxies.Events;

#endregion

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
	public partial class OcaInt64SensorEventHandler : OcaBasicSensorEventHandler
	{
		/// <summary>
		/// Set by Destroy, so a repeated Dispose(true) call skips ReleaseNative instead of reaching
		/// it again.
		/// </summary>
		private bool m_bDisposed;

		private unsafe global::OcaNative.OcaInt64SensorProxy.EventHandler* m_native;

		private void Destroy()
		{
			if (!this.m_bDisposed)
			{
				this.ReleaseNative();
			}
			this.m_bDisposed = true;
		}

		/// <summary>
		/// The attribute lets this method's handlers see corrupted-state exceptions, such as access
		/// violations raised in native code. The try/finally makes base.Dispose run even when the
		/// release throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					this.Destroy();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
			{
				try
				{
					this.ReleaseNative();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
		public event EventHandler<OcaInt64ChangedEventArgs> ReadingChanged;

		protected void raise_ReadingChanged(object sender, OcaInt64ChangedEventArgs e)
		{
			EventHandler<OcaInt64ChangedEventArgs> eventHandler = this.ReadingChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		protected override unsafe global::OcaNative.OcaRoot* Native
		{
			get
			{
				return (global::OcaNative.OcaRoot*)this.m_native;
			}
		}
		protected unsafe void OnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, long reading, OcaPropertyChangeType changeType)
		{
			OcaSessionID sessionID2 = (OcaSessionID)sessionID;
			Oca.Occ.DataTypes.OcaBlob context2 = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaONo emitterONo2 = (OcaONo)emitterONo;
			OcaInt64 reading2 = (OcaInt64)reading;
			// The native change type goes through int and then byte, so only the low 8 bits
			// survive, and the managed enum must use the native numbering: native 2 becomes
			// managed 2, and 258 would also become 2.
			OcaInt64ChangedEventArgs e = new OcaInt64ChangedEventArgs(sessionID2, context2, emitterONo2, reading2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)((byte)((int)changeType)));
			EventHandler<OcaInt64ChangedEventArgs> readingChanged = this.ReadingChanged;
			if (readingChanged != null)
			{
				readingChanged(this, e);
			}
		}
		internal unsafe void InternalOnReadingChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, long reading, OcaPropertyChangeType changeType)
		{
			this.OnReadingChanged(sessionID, context, emitterONo, reading, changeType);
		}
	}
}
