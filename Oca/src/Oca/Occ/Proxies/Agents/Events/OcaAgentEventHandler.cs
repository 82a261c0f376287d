namespace Oca.Occ.Proxies.Agents.Events
{
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.EventSubscription;
	using Oca.Occ.DataTypes.Framework;
	using Oca.Occ.Proxies.Events;
	using System;
	using System.Resources;
	using System.Runtime.InteropServices;
	using System.Runtime.ExceptionServices;
	using System.Security.Permissions;


	/// <summary>
	///  This event handler class provides for the delivery of OCA <see cref ="OcaAgentProxy">agent</see> events.
	/// </summary>
	///
	/// <remarks>
	///  <para>
	///     This class contains definitions of events associated with the agent class
	///     and its derived classes.  The native event handler receives an event and the managed handler
	///     then fires the appropriate <see cref ="EventHandler">.NET event</see>.
	///  </para>
	/// </remarks>
	/// <seealso cref="OcaAgentOwnerChangedEventArgs">Agent Owner Changed Event Arguments</seealso>
	/// <seealso cref="OcaAgentLabelChangedEventArgs">Agent Label Changed Event Arguments</seealso>
	/// <seealso cref="OcaGrouperGroupsChangedEventArgs">Grouper Groups Changed Event Arguments</seealso>
	/// <seealso cref="OcaGrouperCitizensChangedEventArgs">Grouper Citizens Changed Event Arguments</seealso>
	/// <seealso cref="OcaGrouperEnrollmentsChangedEventArgs">Grouper Enrollments Changed Event Arguments</seealso>
	/// <seealso cref="OcaGrouperActuatorOrSensorChangedEventArgs">Grouper Actuator or Sensor Changed Event Arguments</seealso>
	/// <seealso cref="OcaGrouperStatusChangeEventArgs">Grouper Status Change Event Arguments</seealso>
	public partial class OcaAgentEventHandler : OcaRootEventHandler
	{
		#region *** Instance Variables **********************************************************
		/// <summary>
		/// This pointer is separate from the grouper handler's field of the same name. Each class
		/// level holds and disposes its own pointer.
		/// </summary>
		private unsafe global::OcaNative.OcaAgentProxy.EventHandler *m_native = null;
		bool m_bDisposed = false;
		#endregion
		#region *** Public Properties ***********************************************************

        /// <summary>
        /// Raised when the label of the agent changes.
        /// </summary>
        /// <remarks>
		/// Handles the *event* containing the *string* property information on the label change for OcaAgent.
		/// </remarks>
		/// <seealso cref="OcaAgentOwnerChangedEventArgs">Owner Changed Event Arguments</seealso>
		/// <seealso cref="OcaAgentLabelChangedEventArgs">Label Change Event Arguments</seealso>
		public event EventHandler<OcaAgentLabelChangedEventArgs> LabelChanged;
		public event EventHandler<OcaAgentOwnerChangedEventArgs> OwnerChanged;

		#endregion

		#region *** Event Handler Delegation Methods ****************************************
		/// <summary>
		/// Pointer to the native event handler.
		/// </summary>
		/// <remarks>
		/// These functions are for internal use only and should *not* be called from user code.
		/// </remarks>

		protected unsafe override global::OcaNative.OcaRoot *Native
		{
			// Derived handlers override this to expose their own pointer. The agent-level value is
			// what Native returns only when the type is exactly this class.
			get	{ return (global::OcaNative.OcaRoot *)m_native; }
		}

		/// <summary>
		/// Native event handler forwards label changed event to the managed one.
		/// </summary>
		/// <remarks>
		/// These functions are for internal use only and should *not* be called from user code.
		/// </remarks>

		protected unsafe void OnLabelChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, global::OcaNative.OcaString *label, global::OcaNative.OcaPropertyChangeType changeType)
		{
			// Returns before building event args when there are no subscribers, so the native
			// string is not converted.
			if(null == LabelChanged) return;
			OcaAgentLabelChangedEventArgs e = new OcaAgentLabelChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, (OcaString)label, (OcaPropertyChangeType)changeType);
			LabelChanged(this, e);
		}

		/// <summary>
		/// Native event handler forwards owner changed event to the managed one.
		/// </summary>
		/// <remarks>
		/// These functions are for internal use only and should *not* be called from user code.
		/// </remarks>

		protected unsafe void OnOwnerChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, uint owner, global::OcaNative.OcaPropertyChangeType changeType)
		{
			if(null == OwnerChanged) return;
			// The raw owner number is wrapped as an OcaONo, the same type as the emitter.
			OcaAgentOwnerChangedEventArgs e = new OcaAgentOwnerChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, (OcaONo)owner, (OcaPropertyChangeType)changeType);
			OwnerChanged(this, e);
		}

		/// <summary>
		/// These are internal forwarders that let callback code in this assembly raise the
		/// protected handlers without changing any argument.
		/// </summary>
		internal unsafe void InternalOnLabelChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, global::OcaNative.OcaString *label, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnLabelChanged(sessionID, context, emitterONo, label, changeType);
		}

		internal unsafe void InternalOnOwnerChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, uint owner, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnOwnerChanged(sessionID, context, emitterONo, owner, changeType);
		}

		#endregion Event handler delegation methods.

		#region Cleanup/Disposal

		/// <summary>
		/// Lets this method's handlers see corrupted-state exceptions raised by native cleanup.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Disposing calls go through the guard in DisposeUnmanagedResources. The finalizer
			// path calls OnDispose without checking m_bDisposed.
			if(disposing)
			{
				try
				{
					DisposeUnmanagedResources();
				}
				finally
				{
					// Runs base disposal even if this level's cleanup throws.
					base.Dispose(disposing);
				}
			}
			else
			{
				try
				{
                    OnDispose();
				}
				finally
				{
					base.Dispose(disposing);
				}
			}
		}
		private void DisposeUnmanagedResources()
		{
			if (!m_bDisposed)
			{
				OnDispose();
			}
			// If OnDispose throws, this line is skipped and the guard stays unset.
			m_bDisposed = true;
		}

		#endregion
	}
}
