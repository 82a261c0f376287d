namespace Oca.Occ.Proxies.Agents.Events
{
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.Agent;
	using Oca.Occ.DataTypes.EventSubscription;
	using Oca.Occ.DataTypes.Framework;
	using Oca.Occ.Proxies.Events;
	using System;
	using System.Resources;
	using System.Runtime.InteropServices;
	using System.Runtime.ExceptionServices;
	using System.Security.Permissions;


	/// <summary>
	///  This event handler class provides for the delivery of OCA <see cref ="OcaGrouperProxy">grouper</see> events.
	/// </summary>
	///
	/// <remarks>
	///  <para>
	///     This class contains definitions of events associated with the grouper class.  The native event handler
	///     receives an event and the managed handler then fires the appropriate <see cref ="EventHandler">.NET event</see>.
	///  </para>
	/// </remarks>
	/// <seealso cref="OcaAgentOwnerChangedEventArgs">Agent Owner Changed Event Arguments</seealso>
	/// <seealso cref="OcaAgentLabelChangedEventArgs">Agent Label Changed Event Arguments</seealso>
	/// <seealso cref="OcaGrouperGroupsChangedEventArgs">Grouper Groups Changed Event Arguments</seealso>
	/// <seealso cref="OcaGrouperCitizensChangedEventArgs">Grouper Citizens Changed Event Arguments</seealso>
	/// <seealso cref="OcaGrouperEnrollmentsChangedEventArgs">Grouper Enrollments Changed Event Arguments</seealso>
	/// <seealso cref="OcaGrouperActuatorOrSensorChangedEventArgs">Grouper Actuator or Sensor Changed Event Arguments</seealso>
	/// <seealso cref="OcaGrouperStatusChangeEventArgs">Grouper Status Change Event Arguments</seealso>
	public partial class OcaGrouperEventHandler : OcaAgentEventHandler
	{
		#region *** Instance Variables **********************************************************
		/// <summary>
		/// Each level of the handler hierarchy keeps its own native pointer under this same name.
		/// Native below returns this one, not the agent-level one.
		/// </summary>
		private unsafe global::OcaNative.OcaGrouperProxy.EventHandler *m_native = null;
		/// <summary>
		/// Set once the disposing path has run OnDispose, so a second Dispose(true) does not run it
		/// again.
		/// </summary>
		bool m_bDisposed = false;
		#endregion

		#region *** Public Properties ***********************************************************

        /// <summary>
        /// Raised when the groups of the grouper change.
        /// </summary>
        /// <remarks>
		/// Handles the *event* delivering information on groups change property for OcaGrouper.
		/// </remarks>
		/// <seealso cref="OcaGrouperGroupsChangedEventArgs">Groups Changed Event Arguments</seealso>
		/// <seealso cref="OcaGrouperCitizensChangedEventArgs">Citizens Changed Event Arguments</seealso>
		/// <seealso cref="OcaGrouperEnrollmentsChangedEventArgs">Enrollments Changed Event Arguments</seealso>
		/// <seealso cref="OcaGrouperActuatorOrSensorChangedEventArgs">Actuator or Sensor Changed Event Arguments</seealso>
		/// <seealso cref="OcaGrouperStatusChangeEventArgs">Status Change Event Arguments</seealso>
		public event EventHandler<OcaGrouperGroupsChangedEventArgs> GroupsChanged;
		public event EventHandler<OcaGrouperCitizensChangedEventArgs> CitizensChanged;
		public event EventHandler<OcaGrouperEnrollmentsChangedEventArgs> EnrollmentsChanged;
		public event EventHandler<OcaGrouperActuatorOrSensorChangedEventArgs> ActuatorOrSensorChanged;
		public event EventHandler<OcaGrouperStatusChangeEventArgs> StatusChange;

		/// <summary>
		/// Static, and read from the native library on every get; nothing is cached on the managed
		/// side.
		/// </summary>
		public unsafe static OcaEventID StatusChangeEventID
		{
			get	{ return (OcaEventID)global::OcaNative.native_Oca.Proxies.Agents.GrouperProxyEventHandler.StatusChangeEventID(); }
		}

		#endregion

		#region *** Event Handler Delegation Methods ****************************************
		/// <summary>
		/// Overridden so that code in the base classes which reads Native gets this grouper-level
		/// pointer, cast to OcaRoot.
		/// </summary>
		protected unsafe override global::OcaNative.OcaRoot *Native
		{
			get	{ return (global::OcaNative.OcaRoot *)m_native; }
		}

		/// <summary>
		/// Native event handler forwards groups changed event to the managed handler.
		/// </summary>
		/// <remarks>
		/// These functions are for internal use only and should *not* be called from user code.
		/// </remarks>

		protected unsafe void OnGroupsChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, global::OcaNative.OcaGrouperProxyGrouperGroupList *groups, global::OcaNative.OcaPropertyChangeType changeType)
		{
			// With no subscribers the handler returns before converting the native list, so a
			// notification nobody listens to costs no marshalling.
			if(null == GroupsChanged) return;
			// The native group list is converted to a managed ReadOnlyCollection here, and
			// subscribers receive only that converted value.
			OcaGrouperGroupsChangedEventArgs e = new OcaGrouperGroupsChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, GrouperGroupConverter.ConvertNativeToManaged((global::OcaNative.NativeGrouperGroupVector *)groups), (OcaPropertyChangeType)changeType);
			GroupsChanged(this, e);
		}

		/// <summary>
		/// Native event handler forwards citizens changed event to the managed handler.
		/// </summary>
		/// <remarks>
		/// These functions are for internal use only and should *not* be called from user code.
		/// </remarks>
			
		protected unsafe void OnCitizensChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, global::OcaNative.OcaGrouperProxyGrouperCitizenList *citizens, global::OcaNative.OcaPropertyChangeType changeType)
		{
			// Returns before converting the native citizen list when nothing is subscribed.
			if(null == CitizensChanged) return;
			OcaGrouperCitizensChangedEventArgs e = new OcaGrouperCitizensChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, GrouperCitizenConverter.ConvertNativeToManaged((global::OcaNative.NativeGrouperCitizenVector *)citizens), (OcaPropertyChangeType)changeType);
			CitizensChanged(this, e);
		}

		/// <summary>
		/// Native event handler forwards enrollments changed event to the managed handler.
		/// </summary>
		/// <remarks>
		/// These functions are for internal use only and should *not* be called from user code.
		/// </remarks>
			
		protected unsafe void OnEnrollmentsChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, global::OcaNative.OcaGrouperProxyGrouperEnrollmentList *enrollments, global::OcaNative.OcaPropertyChangeType changeType)
		{
			// Returns before converting the native enrollment list when nothing is subscribed.
			if(null == EnrollmentsChanged) return;
			OcaGrouperEnrollmentsChangedEventArgs e = new OcaGrouperEnrollmentsChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, EnrollmentMarshaller.ConvertNativeToManaged((global::OcaNative.NativeEnrollmentList *)enrollments), (OcaPropertyChangeType)changeType);
			EnrollmentsChanged(this, e);
		}

		/// <summary>
		/// Native event handler forwards actuator or sensor changed event to the managed handler.
		/// </summary>
		/// <remarks>
		/// These functions are for internal use only and should *not* be called from user code.
		/// </remarks>

		protected unsafe void OnActuatorOrSensorChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool actuatorOrSensor, global::OcaNative.OcaPropertyChangeType changeType)
		{
			// The flag arrives as a one-byte boolean (U1), matching the attribute on the
			// parameter.
			if(null == ActuatorOrSensorChanged) return;
			OcaGrouperActuatorOrSensorChangedEventArgs e = new OcaGrouperActuatorOrSensorChangedEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, (OcaBoolean)actuatorOrSensor, (OcaPropertyChangeType)changeType);
			ActuatorOrSensorChanged(this, e);
		}

		/// <summary>
		/// Native event handler forwards event for status change of citizen to the managed handler.
		/// </summary>
		/// <remarks>
		/// These functions are for internal use only and should *not* be called from user code.
		/// </remarks>

		protected unsafe void OnStatusChange(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, ushort groupIndex, ushort citizenIndex, global::OcaNative.OcaGrouperStatusChangeType changeType)
		{
			// Unlike the property events, this carries a group index and a citizen index, and uses
			// OcaGrouperStatusChangeType rather than a property change type.
			if(null == StatusChange) return;
			OcaGrouperStatusChangeEventArgs e = new OcaGrouperStatusChangeEventArgs((OcaSessionID)sessionID, (OcaBlob)context, (OcaONo)emitterONo, (OcaUint16)groupIndex, (OcaUint16)citizenIndex, (OcaGrouperStatusChangeType)changeType);
			StatusChange(this, e);
		}

		/// <summary>
		/// These internal entry points let callback code in this assembly reach the protected On*
		/// handlers. Each one forwards its arguments unchanged.
		/// </summary>
		internal unsafe void InternalOnGroupsChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, global::OcaNative.OcaGrouperProxyGrouperGroupList *groups, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnGroupsChanged(sessionID, context, emitterONo, groups, changeType);
		}

		internal unsafe void InternalOnCitizensChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, global::OcaNative.OcaGrouperProxyGrouperCitizenList *citizens, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnCitizensChanged(sessionID, context, emitterONo, citizens, changeType);
		}

		internal unsafe void InternalOnEnrollmentsChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, global::OcaNative.OcaGrouperProxyGrouperEnrollmentList *enrollments, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnEnrollmentsChanged(sessionID, context, emitterONo, enrollments, changeType);
		}

		internal unsafe void InternalOnActuatorOrSensorChanged(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, [MarshalAs(UnmanagedType.U1)] bool actuatorOrSensor, global::OcaNative.OcaPropertyChangeType changeType)
		{
			OnActuatorOrSensorChanged(sessionID, context, emitterONo, actuatorOrSensor, changeType);
		}

		internal unsafe void InternalOnStatusChange(ushort sessionID, global::OcaNative.OcaBlob *context, uint emitterONo, ushort groupIndex, ushort citizenIndex, global::OcaNative.OcaGrouperStatusChangeType changeType)
		{
			OnStatusChange(sessionID, context, emitterONo, groupIndex, citizenIndex, changeType);
		}

		#endregion Event handler delegation methods.

		#region Cleanup/Disposal

		/// <summary>
		/// Lets handlers in this method see corrupted-state exceptions, such as access violations
		/// from native code, which .NET 4 otherwise keeps from managed handlers.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Only the disposing path goes through the m_bDisposed guard. The finalizer path below
			// calls OnDispose directly.
			if(disposing)
			{
				try
				{
					DisposeUnmanagedResources();
				}
				finally
				{
					// The finally makes base disposal run even when OnDispose throws, so each
					// class level still gets to release its own part.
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
			// This line is not reached if OnDispose throws, so the flag stays false and a later
			// Dispose(true) calls OnDispose again.
			m_bDisposed = true;
		}

		#endregion
	}
}
