using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;

using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Worker;

namespace Oca.Occ.Proxies.Workers.Actuators
{
    /// <summary>
    /// A class that represents a proxy for the Oca.Occ.Workers.Actuators.DynamicsDetector class.
    /// </summary>
    public class OcaDynamicsDetectorProxy : OcaActuatorProxy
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
        public OcaDynamicsDetectorProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }

        /// <summary>
        /// DynamicsDetector method: SetLaw.
        /// </summary>
        /// <param name="law">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetLaw(Oca.Occ.DataTypes.Worker.OcaLevelDetectionLaw law)
        {
            // The target number is read once into a local, so this call uses one target
            // throughout. The native entry takes the session as a 16-bit value and the object
            // number as a 32-bit value.
            OcaONo targetONo = TargetONo;
            // The law enum passes straight through to the device. A failing status comes back as
            // the return value; this method does not turn it into an exception itself.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsDetectorSetLaw((ushort)SessionID, (uint)targetONo, (OcaLevelDetectionLaw)law);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.DynamicsDetector method end: SetLaw.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetLaw(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // End calls send only the session and the handle, not the target number. The handle is
            // looked up within this proxy's session, so it has to come from a call on that
            // session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsDetectorEndSetLaw((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// DynamicsDetector method: SetAttackTime.
        /// </summary>
        /// <param name="time">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetAttackTime(Oca.Occ.DataTypes.Worker.OcaTimeInterval time)
        {
            OcaONo targetONo = TargetONo;
            // OcaTimeInterval's explicit conversion turns the attack time into the 32-bit float
            // that the native entry takes.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsDetectorSetAttackTime((ushort)SessionID, (uint)targetONo, (float)time);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.DynamicsDetector method end: SetAttackTime.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetAttackTime(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetAttackTime by its handle. Like every End call here, it does
            // not use TargetONo.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsDetectorEndSetAttackTime((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// DynamicsDetector method: SetReleaseTime.
        /// </summary>
        /// <param name="time">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetReleaseTime(Oca.Occ.DataTypes.Worker.OcaTimeInterval time)
        {
            OcaONo targetONo = TargetONo;
            // The release time goes through the same float conversion as the attack time, but to
            // its own native entry.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsDetectorSetReleaseTime((ushort)SessionID, (uint)targetONo, (float)time);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.DynamicsDetector method end: SetReleaseTime.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetReleaseTime(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetReleaseTime by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsDetectorEndSetReleaseTime((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// DynamicsDetector method: SetHoldTime.
        /// </summary>
        /// <param name="time">Input value for method arg 1</param>
        /// <returns>Status of the invoked method</returns>
        /// <exception cref="ArgumentException">Invalid SessionID</exception>
        /// <exception cref="InvalidOperationException">Proxy isn't registered</exception>
        /// <exception cref="OcaRemoteException">Error from native code (probably marshaled into a specific exception type)</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus SetHoldTime(Oca.Occ.DataTypes.Worker.OcaTimeInterval time)
        {
            OcaONo targetONo = TargetONo;
            // The hold time is sent as a 32-bit float, the same way as attack and release.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsDetectorSetHoldTime((ushort)SessionID, (uint)targetONo, (float)time);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        /// <summary>
        /// Oca.Occ.Workers.Actuators.DynamicsDetector method end: SetHoldTime.
        /// </summary>
        /// <param name="handle">Start processing handle.</param>
        /// <returns>Operation status.</returns>
        /// <exception cref="ArgumentException">Unknown handle.</exception>
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetHoldTime(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Finishes a pending SetHoldTime by its handle within this session.
            OcaStatus __retVal = (OcaStatus)global::OcaNative.NativeMethods.DynamicsDetectorEndSetHoldTime((ushort)SessionID, (uint)handle);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)__retVal;
        }
        #endregion
    }
}
