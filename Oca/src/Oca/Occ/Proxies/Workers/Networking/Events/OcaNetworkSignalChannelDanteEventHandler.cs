/*
 * Managed event handler for OcaNetworkSignalChannelDanteProxy. Native code enters through
 * InternalOnChannelLabelChanged, which converts the native arguments into
 * OcaNetworkSignalChannelDanteChannelLabelChangedEventArgs and raises ChannelLabelChanged with
 * this handler as the sender. The handler holds its own native handler pointer, exposes it to
 * base-class code through Native, and releases it together with the base on disposal.
 */
namespace Oca.Occ.Proxies.Workers.Networking.Events
{
	using System;
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.Framework;
	using Oca.Occ.DataTypes.EventSubscription;

	[global::System.Reflection.ObfuscationAttribute (ApplyToMembers=false, Exclude=true, Feature="renaming")]
	public partial class OcaNetworkSignalChannelDanteEventHandler : OcaNetworkSignalChannelEventHandler
	{
		private unsafe global::OcaNative.OcaNetworkSignalChannelDanteProxy.EventHandler* m_native;

		/// <summary>
		/// Overrides the base Native, so code that goes through this property reaches this class's
		/// native handler, cast to OcaRoot*.
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native
		{
			get
			{
				return (global::OcaNative.OcaRoot*)m_native;
			}
		}
		
		/// <summary>
		/// Guards the parameterless Dispose so that DisposeNative runs only once on the disposing
		/// path.
		/// </summary>
		bool m_bDisposed;

		void Dispose ()
		{
			if( !m_bDisposed)
				DisposeNative();

			m_bDisposed = true;
		}

		public event EventHandler< OcaNetworkSignalChannelDanteChannelLabelChangedEventArgs> ChannelLabelChanged;

		[global::System.Runtime.CompilerServices.SpecialNameAttribute]
		protected void raise_ChannelLabelChanged(object sender, OcaNetworkSignalChannelDanteChannelLabelChangedEventArgs e)
		{
			global::System.EventHandler< OcaNetworkSignalChannelDanteChannelLabelChangedEventArgs> handler;
			
			// Copying the delegate into a local first means an unsubscribe between the null check
			// and the call cannot leave a null delegate to invoke.
			handler = ChannelLabelChanged;

			if (null != handler)
				handler(sender,e);
		}
		
		unsafe protected void OnChannelLabelChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* label, global::OcaNative.OcaPropertyChangeType changeType)
		{
			EventHandler<OcaNetworkSignalChannelDanteChannelLabelChangedEventArgs> handler;
			OcaNetworkSignalChannelDanteChannelLabelChangedEventArgs eventArgs;

			OcaSessionID sessionID_0;
			OcaBlob context_1;
			OcaONo emitterONo_2;
			OcaString label_3;
			OcaPropertyChangeType changeType_4;

			sessionID_0 = (OcaSessionID)sessionID;
			context_1 = (OcaBlob)context;
			emitterONo_2 = (OcaONo)emitterONo;
			label_3 = (OcaString)label;
			changeType_4 = (OcaPropertyChangeType)changeType;
			
			// The label pointer is converted to OcaString before the subscriber check, so the
			// conversion runs even when nobody is subscribed.
			eventArgs = new OcaNetworkSignalChannelDanteChannelLabelChangedEventArgs( sessionID_0,context_1,emitterONo_2,label_3,changeType_4);
			
			handler = ChannelLabelChanged;

			if (null != handler)
				handler(this,eventArgs);
		}

		unsafe internal void InternalOnChannelLabelChanged(ushort sessionID, global::OcaNative.OcaBlob* context, uint emitterONo, global::OcaNative.OcaString* channelLabel, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnChannelLabelChanged( sessionID,context,emitterONo,channelLabel,changeType);
		}
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)]global::System.Boolean disposing)
		{
			if (disposing)
			{
				try
				{
					Dispose();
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

					// The finalizer path calls DisposeNative directly, without checking
					// m_bDisposed.
					DisposeNative();
				}
				finally
				{
					base.Dispose(false);
				}
			}
		}
	}
}
