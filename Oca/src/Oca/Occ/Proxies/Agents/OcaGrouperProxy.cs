namespace Oca.Occ.Proxies.Agents
{
	using Oca.Occ.DataTypes;
	using Oca.Occ.DataTypes.Agent;
	using Oca.Occ.DataTypes.Framework;
	using System;
	using System.Resources;
	using Oca.Occ.DataTypes.EventSubscription;
	using Oca.Occ.Proxies.Agents.Events;
	using System.Runtime.ExceptionServices;
	using System.Security.Permissions;

	/// <summary>
	///  The OCA Proxy for <see cref="OcaGrouperProxy"/> provides for management of grouper agent state.
	/// </summary>
	///
	/// <remarks>
	///  <para>
	///    The grouper is used to manage groups, citizens and the enrollment of citizens in groups.
	///  </para>
	/// </remarks>
	public class OcaGrouperProxy : OcaAgentProxy
	{
		#region Constructors
		/// <summary>
		/// Constructor for instantiating an OCA object Grouper
		/// </summary>
		/// <param name="sessionID">Identifier of the session.</param>
		/// <param name="targetONo">The ONo of the OCA object.</param>
		public OcaGrouperProxy(OcaSessionID sessionID, OcaONo targetONo)
			: base(sessionID, targetONo)
		{
		}
		#endregion Constructors

		#region Methods DeleteGroup and Asynchronous Pair(Begin/End)
		/// <summary>
		///  Removes an OCA <see cref="OcaGrouperGroup"/> from the grouper in a synchronous fashion.
		/// </summary>
		///
		/// <param name="idx">
		/// OCA uint16 for the group index location offset.
		/// </param>
		///
		/// <returns>Returns an *OcaStatus*.</returns>
		public unsafe OcaStatus DeleteGroup(OcaUint16 idx)
		{
			// TargetONo is read once, and that one value is what gets passed to the native call.
			OcaONo targetONo = TargetONo;
			// The index is passed through without a range check here. Any out-of-range result
			// comes back only as the returned OcaStatus.
			return (OcaStatus)global::OcaNative.native_Oca.Agents.Proxy.Delete_Group((ushort)SessionID, (uint)targetONo, (ushort)idx);
		}

		/// <summary>
		///  Completes the asynchronous delete group call for the Grouper object.
		/// </summary>
		/// <param name="handle">OCA Unsigned 32-bit handle</param>
		///
		public OcaStatus EndDeleteGroup(OcaUint32 handle)
		{
			// Only the session and handle are passed, not the target ONo. The handle must come
			// from the matching begin call on the same session.
			return (OcaStatus)global::OcaNative.native_Oca.Agents.Proxy.End_Delete_Group((ushort)SessionID, (uint)handle);
		}
		#endregion

		#region Methods DeleteCitizen and Asynchronous Pair(Begin/End)
		/// <summary>
		///  Removes an OCA <see cref="OcaGrouperCitizen"/> from the grouper in a synchronous fashion.
		/// </summary>
		///
		/// <param name="idx">
		/// OCA uint16 for the citizen index location offset.
		/// </param>
		///
		/// <returns>Returns an *OcaStatus*.</returns>
		public unsafe OcaStatus DeleteCitizen(OcaUint16 idx)
		{
			// TargetONo is read once, and that one value is what gets passed to the native call.
			OcaONo targetONo = TargetONo;
			// The citizen index is not range-checked on the managed side. The outcome is reported
			// only by the returned status.
			return (OcaStatus)global::OcaNative.native_Oca.Agents.Proxy.Delete_Citizen((ushort)SessionID, (uint)targetONo, (ushort)idx);
		}

		/// <summary>
		///  Completes the asynchronous delete citizen call for the Grouper object.
		/// </summary>
		/// <param name="handle">OCA Unsigned 32-bit handle</param>
		///
		public OcaStatus EndDeleteCitizen(OcaUint32 handle)
		{
			return (OcaStatus)global::OcaNative.native_Oca.Agents.Proxy.End_Delete_Citizen((ushort)SessionID, (uint)handle);
		}
		#endregion

		#region Methods SetEnrollment and Asynchronous Pair(Begin/End)
		/// <summary>
		///  Sets a enrollment state in the grouper in a synchronous fashion.
		/// </summary>
		///
		/// <param name="enrollment">
		/// OCA grouper enrollment
		/// </param>
		///
		/// <param name="isMember">
		/// OCA bool.
		/// </param>
		///
		/// <returns>Returns an *OcaStatus*.</returns>
		public unsafe OcaStatus SetEnrollment(OcaGrouperEnrollment enrollment, OcaBoolean isMember)
		{
			// Null is rejected here, before any native call is made.
			if(enrollment == null) throw new ArgumentNullException("enrollment");
			OcaONo targetONo = TargetONo;
			// The managed enrollment object is handed directly to the native call, and isMember is
			// reduced to a plain bool.
			global::OcaNative.OcaStatus status = global::OcaNative.native_Oca.Agents.Proxy.Set_Enrollment((ushort)SessionID, (uint)targetONo, enrollment, (bool)isMember);
			// Keeps the enrollment reachable until the native call has returned, so it cannot be
			// collected or finalized while the native call may still be using it.
			GC.KeepAlive(enrollment);
			return (OcaStatus)status;
		}

		/// <summary>
		///  Completes the asynchronous SetEnrollment state call for the Grouper object.
		/// </summary>
		/// <param name="handle">OCA Unsigned 32-bit handle</param>
		///
		public OcaStatus EndSetEnrollment(OcaUint32 handle)
		{
			return (OcaStatus)global::OcaNative.native_Oca.Agents.Proxy.End_Set_Enrollment((ushort)SessionID, (uint)handle);
		}
		#endregion

		#region Methods SetActuatorOrSensor and Asynchronous Pair(Begin/End)
		/// <summary>
		///  Sets an <see cref="OcaBoolean"/> actuatorOrSensor property of the grouper in a synchronous fashion.
		/// </summary>
		///
		/// <param name="actuatorOrSensor">
		/// OCA bool.
		/// </param>
		///
		/// <returns>Returns an *OcaStatus*.</returns>
		public unsafe OcaStatus SetActuatorOrSensor(OcaBoolean actuatorOrSensor)
		{
			OcaONo targetONo = TargetONo;
			// The OcaBoolean is reduced to a plain bool for the native call.
			return (OcaStatus)global::OcaNative.native_Oca.Agents.Proxy.Set_Actuator_Or_Sensor((ushort)SessionID, (uint)targetONo, (bool)actuatorOrSensor);
		}

		/// <summary>
		///  Completes the asynchronous SetActuatorOrSensor state call for the Grouper object.
		/// </summary>
		/// <param name="handle">OCA Unsigned 32-bit handle</param>
		///
		public OcaStatus EndSetActuatorOrSensor(OcaUint32 handle)
		{
			// Only the session and handle are passed, not the target ONo. The handle must come
			// from the matching begin call on the same session.
			return (OcaStatus)global::OcaNative.native_Oca.Agents.Proxy.End_Set_Actuator_Or_Sensor((ushort)SessionID, (uint)handle);
		}
		#endregion
	}
}
