/*
 * Turns native property-change callbacks for a signal generator into managed .NET events. Each
 * Internal* entry point forwards to a protected On* method. That method converts the raw native
 * arguments (session number, blob pointer, emitter object number, new value and change type) into
 * managed wrapper types, builds the matching event-args object and raises the event if anyone
 * subscribes. The class keeps a typed pointer to a native event-handler object, hands it to the
 * base class through Native, and frees it when disposed.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Worker;
using Oca.Occ.Proxies.Events;

using System.Runtime.ExceptionServices;

namespace Oca.Occ.Proxies.Workers.Actuators.Events {
	public partial class OcaSignalGeneratorEventHandler : OcaActuatorEventHandler {
		/// <summary>
		/// Frequency1Changed and Frequency2Changed share one args type, so a subscriber can tell
		/// the two frequencies apart only by which event it subscribed to.
		/// </summary>
		public event EventHandler<OcaSignalGeneratorFrequencyChangedEventArgs> Frequency1Changed;
		public event EventHandler<OcaSignalGeneratorFrequencyChangedEventArgs> Frequency2Changed;
		public event EventHandler<OcaSignalGeneratorLevelChangedEventArgs> LevelChanged;
		public event EventHandler<OcaSignalGeneratorWaveformChangedEventArgs> WaveformChanged;
		public event EventHandler<OcaSignalGeneratorSweepTypeChangedEventArgs> SweepTypeChanged;
		public event EventHandler<OcaSignalGeneratorSweepTimeChangedEventArgs> SweepTimeChanged;
		public event EventHandler<OcaSignalGeneratorSweepRepeatChangedEventArgs> SweepRepeatChanged;
		public event EventHandler<OcaSignalGeneratorGeneratingChangedEventArgs> GeneratingChanged;
		/// <summary>
		/// Set after ReleaseDevice has run, so a second explicit Dispose skips ReleaseNative; the
		/// finalizer branch of Dispose never reads it.
		/// </summary>
		private bool m_bDisposed = false;
		/// <summary>
		/// Typed pointer to the native signal-generator event handler; this file reads it only
		/// through Native.
		/// </summary>
		private unsafe global::OcaNative.OcaSignalGeneratorProxy.EventHandler* m_native;
		/// <summary>
		/// Casts the typed pointer to the native root type, so base-class members that work through
		/// Native can use it without knowing it belongs to a signal generator.
		/// </summary>
		protected override unsafe global::OcaNative.OcaRoot* Native {
			get {
				return (global::OcaNative.OcaRoot*)m_native;
			}
		}
		/// <summary>
		/// The event-args object is built even when there are no subscribers. The frequency float
		/// is wrapped as OcaFrequency, and the native change type is cast to the managed enum by
		/// its underlying value.
		/// </summary>
		unsafe protected void OnFrequency1Changed (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float frequency, global::OcaNative.OcaPropertyChangeType changeType) {
			OcaSessionID oca_SessionID = (OcaSessionID)sessionID;
			// The delegate is copied into a local first, so a subscriber that unsubscribes on
			// another thread between the null check and the call can't make the call throw a
			// NullReferenceException.
			EventHandler<OcaSignalGeneratorFrequencyChangedEventArgs> handler = Frequency1Changed;
			Oca.Occ.DataTypes.OcaBlob oca_context;
			OcaONo oca_emitterONo;
			OcaFrequency oca_frequency;
			// The cast uses a conversion that the managed OcaBlob type defines from the native
			// blob pointer.
			oca_context = (Oca.Occ.DataTypes.OcaBlob)context;
			oca_emitterONo = (OcaONo)emitterONo;
			oca_frequency = (OcaFrequency)frequency;
			OcaSignalGeneratorFrequencyChangedEventArgs args = new OcaSignalGeneratorFrequencyChangedEventArgs (oca_SessionID, oca_context, oca_emitterONo, oca_frequency, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			// The sender is this handler, not the remote object; emitterONo inside the args
			// identifies which object changed.
			if (handler != null) handler (this, args);
		}
		/// <summary>
		/// Works like OnFrequency1Changed but raises Frequency2Changed.
		/// </summary>
		unsafe protected void OnFrequency2Changed (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float frequency, global::OcaNative.OcaPropertyChangeType changeType) {
			OcaSessionID oca_SessionID = (OcaSessionID)sessionID;
			EventHandler<OcaSignalGeneratorFrequencyChangedEventArgs> handler = Frequency2Changed;
			Oca.Occ.DataTypes.OcaBlob oca_context;
			OcaONo oca_emitterONo;
			OcaFrequency oca_frequency;
			oca_context = (Oca.Occ.DataTypes.OcaBlob)context;
			oca_emitterONo = (OcaONo)emitterONo;
			oca_frequency = (OcaFrequency)frequency;
			OcaSignalGeneratorFrequencyChangedEventArgs args = new OcaSignalGeneratorFrequencyChangedEventArgs (oca_SessionID, oca_context, oca_emitterONo, oca_frequency, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			if (handler != null) handler (this, args);
		}
		/// <summary>
		/// The level float is wrapped as OcaDBz before it goes into the args.
		/// </summary>
		unsafe protected void OnLevelChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float level, global::OcaNative.OcaPropertyChangeType changeType) {
			OcaSessionID oca_SessionID = (OcaSessionID)sessionID;
			EventHandler<OcaSignalGeneratorLevelChangedEventArgs> handler = LevelChanged;
			Oca.Occ.DataTypes.OcaBlob oca_context;
			OcaONo oca_emitterONo;
			OcaDBz oca_level;
			oca_context = (Oca.Occ.DataTypes.OcaBlob)context;
			oca_emitterONo = (OcaONo)emitterONo;
			oca_level = (OcaDBz)level;
			OcaSignalGeneratorLevelChangedEventArgs args = new OcaSignalGeneratorLevelChangedEventArgs (oca_SessionID, oca_context, oca_emitterONo, oca_level, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			if (handler != null) handler (this, args);
		}
		/// <summary>
		/// The waveform needs no wrapper local: the native enum is cast straight to the managed
		/// OcaWaveformType by its numeric value inside the args constructor call.
		/// </summary>
		unsafe protected void OnWaveformChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaWaveformType waveform, global::OcaNative.OcaPropertyChangeType changeType) {
			OcaSessionID oca_SessionID = (OcaSessionID)sessionID;
			EventHandler<OcaSignalGeneratorWaveformChangedEventArgs> handler = WaveformChanged;
			Oca.Occ.DataTypes.OcaBlob oca_context;
			OcaONo oca_emitterONo;
			oca_context = (Oca.Occ.DataTypes.OcaBlob)context;
			oca_emitterONo = (OcaONo)emitterONo;
			OcaSignalGeneratorWaveformChangedEventArgs args = new OcaSignalGeneratorWaveformChangedEventArgs (oca_SessionID, oca_context, oca_emitterONo, (Oca.Occ.DataTypes.Worker.OcaWaveformType)waveform, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			if (handler != null) handler (this, args);
		}
		/// <summary>
		/// The sweep type is cast from the native enum to the managed OcaSweepType by numeric
		/// value, like the waveform.
		/// </summary>
		unsafe protected void OnSweepTypeChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaSweepType sweepType, global::OcaNative.OcaPropertyChangeType changeType) {
			OcaSessionID oca_SessionID = (OcaSessionID)sessionID;
			EventHandler<OcaSignalGeneratorSweepTypeChangedEventArgs> handler = SweepTypeChanged;
			Oca.Occ.DataTypes.OcaBlob oca_context;
			OcaONo oca_emitterONo;
			oca_context = (Oca.Occ.DataTypes.OcaBlob)context;
			oca_emitterONo = (OcaONo)emitterONo;
			OcaSignalGeneratorSweepTypeChangedEventArgs args = new OcaSignalGeneratorSweepTypeChangedEventArgs (oca_SessionID, oca_context, oca_emitterONo, (Oca.Occ.DataTypes.Worker.OcaSweepType)sweepType, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			if (handler != null) handler (this, args);
		}
		/// <summary>
		/// The sweep time float is wrapped as OcaTimeInterval.
		/// </summary>
		unsafe protected void OnSweepTimeChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float sweepTime, global::OcaNative.OcaPropertyChangeType changeType) {
			OcaSessionID oca_SessionID = (OcaSessionID)sessionID;
			EventHandler<OcaSignalGeneratorSweepTimeChangedEventArgs> handler = SweepTimeChanged;
			Oca.Occ.DataTypes.OcaBlob oca_context;
			OcaONo oca_emitterONo;
			OcaTimeInterval oca_sweepTime;
			oca_context = (Oca.Occ.DataTypes.OcaBlob)context;
			oca_emitterONo = (OcaONo)emitterONo;
			oca_sweepTime = (OcaTimeInterval)sweepTime;
			OcaSignalGeneratorSweepTimeChangedEventArgs args = new OcaSignalGeneratorSweepTimeChangedEventArgs (oca_SessionID, oca_context, oca_emitterONo, oca_sweepTime, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			if (handler != null) handler (this, args);
		}
		/// <summary>
		/// MarshalAs(U1) declares the flag as a one-byte boolean for calls that cross the native
		/// boundary. The flag is then wrapped as OcaBoolean.
		/// </summary>
		unsafe protected void OnSweepRepeatChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [MarshalAs (UnmanagedType.U1)] bool sweepRepeat, global::OcaNative.OcaPropertyChangeType changeType) {
			OcaSessionID oca_SessionID = (OcaSessionID)sessionID;
			EventHandler<OcaSignalGeneratorSweepRepeatChangedEventArgs> handler = SweepRepeatChanged;
			Oca.Occ.DataTypes.OcaBlob oca_context;
			OcaONo oca_emitterONo;
			OcaBoolean oca_sweepRepeat;
			oca_context = (Oca.Occ.DataTypes.OcaBlob)context;
			oca_emitterONo = (OcaONo)emitterONo;
			oca_sweepRepeat = (OcaBoolean)sweepRepeat;
			OcaSignalGeneratorSweepRepeatChangedEventArgs args = new OcaSignalGeneratorSweepRepeatChangedEventArgs (oca_SessionID, oca_context, oca_emitterONo, oca_sweepRepeat, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			if (handler != null) handler (this, args);
		}
		/// <summary>
		/// Same shape as OnSweepRepeatChanged; the generating flag is also wrapped as OcaBoolean.
		/// </summary>
		unsafe protected void OnGeneratingChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [MarshalAs (UnmanagedType.U1)] bool generating, global::OcaNative.OcaPropertyChangeType changeType) {
			OcaSessionID oca_SessionID = (OcaSessionID)sessionID;
			EventHandler<OcaSignalGeneratorGeneratingChangedEventArgs> handler = GeneratingChanged;
			Oca.Occ.DataTypes.OcaBlob oca_context;
			OcaONo oca_emitterONo;
			OcaBoolean oca_generating;
			oca_context = (Oca.Occ.DataTypes.OcaBlob)context;
			oca_emitterONo = (OcaONo)emitterONo;
			oca_generating = (OcaBoolean)generating;
			OcaSignalGeneratorGeneratingChangedEventArgs args = new OcaSignalGeneratorGeneratingChangedEventArgs (oca_SessionID, oca_context, oca_emitterONo, oca_generating, (Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType)changeType);
			if (handler != null) handler (this, args);
		}
		/// <summary>
		/// These internal forwarders let code elsewhere in the assembly raise the events through
		/// the protected On* methods without making them public. Each passes its arguments on
		/// unchanged.
		/// </summary>
		internal unsafe void InternalOnFrequency1Changed (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float frequency, global::OcaNative.OcaPropertyChangeType changeType) { OnFrequency1Changed (sessionID, context, emitterONo, frequency, changeType); }
		internal unsafe void InternalOnFrequency2Changed (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float frequency, global::OcaNative.OcaPropertyChangeType changeType) { OnFrequency2Changed (sessionID, context, emitterONo, frequency, changeType); }
		internal unsafe void InternalOnLevelChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float level, global::OcaNative.OcaPropertyChangeType changeType) { OnLevelChanged (sessionID, context, emitterONo, level, changeType); }
		internal unsafe void InternalOnWaveformChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaWaveformType waveform, global::OcaNative.OcaPropertyChangeType changeType) { OnWaveformChanged (sessionID, context, emitterONo, waveform, changeType); }
		internal unsafe void InternalOnSweepTypeChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, global::OcaNative.OcaSweepType sweepType, global::OcaNative.OcaPropertyChangeType changeType) { OnSweepTypeChanged (sessionID, context, emitterONo, sweepType, changeType); }
		internal unsafe void InternalOnSweepTimeChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, float sweepTime, global::OcaNative.OcaPropertyChangeType changeType) { OnSweepTimeChanged (sessionID, context, emitterONo, sweepTime, changeType); }
		internal unsafe void InternalOnSweepRepeatChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [MarshalAs (UnmanagedType.U1)] bool sweepRepeat, global::OcaNative.OcaPropertyChangeType changeType) { OnSweepRepeatChanged (sessionID, context, emitterONo, sweepRepeat, changeType); }
		internal unsafe void InternalOnGeneratingChanged (UInt16 sessionID, global::OcaNative.OcaBlob* context, UInt32 emitterONo, [MarshalAs (UnmanagedType.U1)] bool generating, global::OcaNative.OcaPropertyChangeType changeType) { OnGeneratingChanged (sessionID, context, emitterONo, generating, changeType); }
		/// <summary>
		/// If ReleaseNative throws, the flag assignment below is skipped, so a later explicit
		/// Dispose tries the release again.
		/// </summary>
		private void ReleaseDevice () {
			if (!m_bDisposed)
			{
				ReleaseNative ();
			}
			m_bDisposed = true;
		}
		/// <summary>
		/// The attribute lets this method observe corrupted-state exceptions, such as access
		/// violations, that come from native code on the .NET Framework.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose ([MarshalAs (UnmanagedType.U1)] bool disposing) {
			// The explicit-dispose branch goes through ReleaseDevice so the native object is
			// released at most once. The finally block makes sure base.Dispose(true) runs even if
			// the native release throws.
			if (disposing)
			{
				try
				{
					ReleaseDevice ();
				}
				finally
				{
					base.Dispose (true);
				}
			}
			else
			{
				// The finalizer branch calls ReleaseNative directly, without the m_bDisposed
				// guard, and still hands on to base.Dispose(false) if it throws.
				try
				{
					ReleaseNative ();
				}
				finally
				{
					base.Dispose (false);
				}
			}
		}
	}
}
