using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    /// <summary>
    /// A class that represents a proxy for the Oca.Occ.Workers.Actuators.Dynamics class.
    /// </summary>
    public class OcaDynamicsProxy : OcaActuatorProxy
    {
        // Constructor and methods defined by OCA specification
        #region Constructor and methods defined by OCA specification
        /// <summary>
        /// Constructs an instance of the class.
        /// </summary>
        /// <param name="sessionID">Session which object belongs</param>
        /// <param name="targetONo">Target ONo</param>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public OcaDynamicsProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// Dynamics method: SetFunction.
        /// </summary>
        /// <param name="dynamicsFunction">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetFunction(Oca.Occ.DataTypes.Worker.OcaDynamicsFunction dynamicsFunction)
        {
            // The target number is read once into a local. The session is narrowed to 16 bits and
            // the object number to 32 bits for the native entry.
            OcaONo targetONo = TargetONo;
            // The function enum passes through unchanged. The returned status is the device's
            // result and is not turned into an exception here.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetFunction((ushort)SessionID, (uint)targetONo, (OcaDynamicsFunction)dynamicsFunction);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetFunction.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetFunction(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Sends only the session and the handle, with no target number. The handle has to come
            // from a call on this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetFunction((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Dynamics method: SetRatio.
        /// </summary>
        /// <param name="ratio">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetRatio(Oca.Occ.DataTypes.OcaFloat32 ratio)
        {
            OcaONo targetONo = TargetONo;
            // The ratio is sent as a plain 32-bit float. No range check is made on this side, so
            // the device decides which values are accepted.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetRatio((ushort)SessionID, (uint)targetONo, (float)ratio);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetRatio.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetRatio(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetRatio by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetRatio((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Dynamics method: SetThreshold.
        /// </summary>
        /// <param name="threshold">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetThreshold(Oca.Occ.DataTypes.Worker.OcaDBr threshold)
        {
            // The cast to object makes this a plain reference test that an overloaded == on OcaDBr
            // cannot change. A null threshold is rejected before anything reaches native code.
            if ((object)threshold == null)
                throw new ArgumentNullException("threshold");

            OcaONo targetONo = TargetONo;
            // Unlike the other setters, the threshold object is handed over whole instead of being
            // cast to float first.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetThreshold((ushort)SessionID, (uint)targetONo, threshold);
            // KeepAlive keeps the threshold reachable until the native call has returned, so it
            // cannot be collected or finalized while native code may still read from it.
            GC.KeepAlive(threshold);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetThreshold.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetThreshold(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetThreshold by its handle. The threshold object is not needed
            // here.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetThreshold((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Dynamics method: SetThresholdPresentationUnits.
        /// </summary>
        /// <param name="units">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetThresholdPresentationUnits(Oca.Occ.DataTypes.Worker.OcaPresentationUnit units)
        {
            OcaONo targetONo = TargetONo;
            // The presentation-unit enum passes straight through. It is set by its own call,
            // separate from the threshold value.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetThresholdPresentationUnits((ushort)SessionID, (uint)targetONo, (OcaPresentationUnit)units);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetThresholdPresentationUnits.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetThresholdPresentationUnits(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetThresholdPresentationUnits by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetThresholdPresentationUnits((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Dynamics method: SetDetectionLaw.
        /// </summary>
        /// <param name="law">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetDetectionLaw(Oca.Occ.DataTypes.Worker.OcaLevelDetectionLaw law)
        {
            OcaONo targetONo = TargetONo;
            // This uses the Dynamics entry for detection law, not the DynamicsDetector SetLaw
            // entry, even though both take the same enum.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetDetectionLaw((ushort)SessionID, (uint)targetONo, (OcaLevelDetectionLaw)law);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetDetectionLaw.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetDetectionLaw(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetDetectionLaw by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetDetectionLaw((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Dynamics method: SetAttackTime.
        /// </summary>
        /// <param name="time">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetAttackTime(Oca.Occ.DataTypes.Worker.OcaTimeInterval time)
        {
            OcaONo targetONo = TargetONo;
            // The attack time is converted from OcaTimeInterval to a 32-bit float, the same as in
            // the detector proxy.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetAttackTime((ushort)SessionID, (uint)targetONo, (float)time);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetAttackTime.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetAttackTime(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetAttackTime by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetAttackTime((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Dynamics method: SetReleaseTime.
        /// </summary>
        /// <param name="time">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetReleaseTime(Oca.Occ.DataTypes.Worker.OcaTimeInterval time)
        {
            OcaONo targetONo = TargetONo;
            // The release time is sent as a 32-bit float through its own native entry.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetReleaseTime((ushort)SessionID, (uint)targetONo, (float)time);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetReleaseTime.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetReleaseTime(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetReleaseTime by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetReleaseTime((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Dynamics method: SetHoldTime.
        /// </summary>
        /// <param name="time">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetHoldTime(Oca.Occ.DataTypes.Worker.OcaTimeInterval time)
        {
            OcaONo targetONo = TargetONo;
            // The hold time is sent as a 32-bit float through its own native entry.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetHoldTime((ushort)SessionID, (uint)targetONo, (float)time);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetHoldTime.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetHoldTime(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetHoldTime by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetHoldTime((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Dynamics method: SetDynamicGainFloor.
        /// </summary>
        /// <param name="limit">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetDynamicGainFloor(Oca.Occ.DataTypes.Worker.OcaDB limit)
        {
            OcaONo targetONo = TargetONo;
            // The floor is converted from OcaDB to a 32-bit float. Floor and ceiling are sent
            // separately, and no ordering between them is checked here.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetDynamicGainFloor((ushort)SessionID, (uint)targetONo, (float)limit);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetDynamicGainFloor.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetDynamicGainFloor(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetDynamicGainFloor by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetDynamicGainFloor((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Dynamics method: SetDynamicGainCeiling.
        /// </summary>
        /// <param name="limit">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetDynamicGainCeiling(Oca.Occ.DataTypes.Worker.OcaDB limit)
        {
            OcaONo targetONo = TargetONo;
            // The ceiling is converted from OcaDB to a 32-bit float and goes to its own entry,
            // independent of the floor.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetDynamicGainCeiling((ushort)SessionID, (uint)targetONo, (float)limit);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetDynamicGainCeiling.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetDynamicGainCeiling(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetDynamicGainCeiling by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetDynamicGainCeiling((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Dynamics method: SetKneeParameter.
        /// </summary>
        /// <param name="parameter">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetKneeParameter(Oca.Occ.DataTypes.OcaFloat32 parameter)
        {
            OcaONo targetONo = TargetONo;
            // The knee parameter is passed as a bare 32-bit float with no range check on this
            // side.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsSetKneeParameter((ushort)SessionID, (uint)targetONo, (float)parameter);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.Dynamics method end: SetKneeParameter.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetKneeParameter(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetKneeParameter by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsEndSetKneeParameter((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        #endregion
    }
}
