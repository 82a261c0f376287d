/*
 * Converts native notifications from a string sensor into two managed events: StringChanged for
 * the string value and MaxLenChanged for its maximum length. It also releases the native
 * event-handler object through the Dispose pattern. Each notification follows its own path,
 * InternalOnStringChanged to OnStringChanged or InternalOnMaxLengthChanged to OnMaxLengthChanged.
 * Both paths convert the raw session, blob pointer, object number and value into Oca data types,
 * build the matching event args, and invoke the subscribers of that one event with this handler as
 * sender.
 */
#region Using Directives

using System;
using System.Runtime.ExceptionServices;
using System.Security;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

#endregion

namespace Oca.Occ.Proxies.Workers.Sensors.Events
{
	public partial class OcaStringSensorEventHandler : OcaBasicSensorEventHandler
	{
		/// <summary>
		/// Guards Destroy, so a second Dispose(true) call does not reach ReleaseNative again.
		/// </summary>
		private bool m_bDisposed;

		private unsafe global::OcaNative.OcaStringSensorProxy.EventHandler* m_native;

		private void Destroy()
		{
			if (!this.m_bDisposed)
			{
				this.ReleaseNative();
			}
			this.m_bDisposed = true;
		}

		/// <summary>
		/// Marked so that corrupted-state exceptions from native code, such as access violations,
		/// reach this method's handlers. Each finally makes the base Dispose run even if releasing
		/// the native object throws.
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
		public event EventHandler<OcaStringChangedEventArgs> StringChanged;

		/// <summary>
		/// Lets the caller supply the sender; the delegate is read into a local first so that an
		/// unsubscribe on another thread between the check and the call cannot make it null.
		/// </summary>
		protected void raise_StringChanged(object sender, OcaStringChangedEventArgs e)
		{
			EventHandler<OcaStringChangedEventArgs> eventHandler = this.StringChanged;
			if (eventHandler != null)
			{
				eventHandler(sender, e);
			}
		}

		/// <summary>
		/// Raised only for maximum-length changes; a string change never triggers it, so a caller
		/// that wants both must subscribe to both events.
		/// </summary>
		public event EventHandler<OcaMaxLengthChangedEventArgs> MaxLenChanged;

		protected void raise_MaxLenChanged(object sender, OcaMaxLengthChangedEventArgs e)
		{
			EventHandler<OcaMaxLengthChangedEventArgs> eventHandler = this.MaxLenChanged;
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
		/// <summary>
		/// The native OcaString pointer is turned into the managed OcaString by its explicit
		/// conversion before the args are built. The int-then-byte narrowing of changeType keeps
		/// only the low 8 bits, so the managed enum must match the native numbering.
		/// </summary>
		protected unsafe void OnStringChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* stringData, OcaPropertyChangeType changeType)
		{
			OcaSessionID sessionID2 = (OcaSessionID)sessionID;
			Oca.Occ.DataTypes.OcaBlob context2 = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaONo emitterONo2 = (OcaONo)emitterONo;
			Oca.Occ.DataTypes.OcaString stringData2 = (Oca.Occ.DataTypes.OcaString)stringData;
			OcaStringChangedEventArgs e = new OcaStringChangedEventArgs(sessionID2, context2, emitterONo2, stringData2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)((byte)((int)changeType)));
			EventHandler<OcaStringChangedEventArgs> stringChanged = this.StringChanged;
			if (stringChanged != null)
			{
				stringChanged(this, e);
			}
		}
		/// <summary>
		/// Follows the same steps as OnStringChanged, except that the new maximum length arrives as
		/// a plain ushort, for example 64, and is wrapped as an OcaUint16.
		/// </summary>
		protected unsafe void OnMaxLengthChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort maxLength, OcaPropertyChangeType changeType)
		{
			OcaSessionID sessionID2 = (OcaSessionID)sessionID;
			Oca.Occ.DataTypes.OcaBlob context2 = (Oca.Occ.DataTypes.OcaBlob)context;
			OcaONo emitterONo2 = (OcaONo)emitterONo;
			OcaUint16 maxLength2 = (OcaUint16)maxLength;
			OcaMaxLengthChangedEventArgs e = new OcaMaxLengthChangedEventArgs(sessionID2, context2, emitterONo2, maxLength2, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)((byte)((int)changeType)));
			EventHandler<OcaMaxLengthChangedEventArgs> maxLenChanged = this.MaxLenChanged;
			if (maxLenChanged != null)
			{
				maxLenChanged(this, e);
			}
		}
		/// <summary>
		/// Internal so that code elsewhere in the assembly can reach the protected handlers; each
		/// Internal method forwards its arguments unchanged to its On counterpart.
		/// </summary>
		internal unsafe void InternalOnStringChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* stringData, OcaPropertyChangeType changeType)
		{
			this.OnStringChanged(sessionID, context, emitterONo, stringData, changeType);
		}
		internal unsafe void InternalOnMaxLengthChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, ushort maxLength, OcaPropertyChangeType changeType)
		{
			this.OnMaxLengthChanged(sessionID, context, emitterONo, maxLength, changeType);
		}
	}
}
