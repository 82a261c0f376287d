/*
 * Exposes a remote audio validator object as a worker proxy. Each public method forwards one
 * request to a native entry point and passes the session this proxy was created for. The Set, Add
 * and Remove calls also pass the target object number. Input and output are handled the same way:
 * each side has an interface setter and channel add and remove calls, and the output side also has
 * an audio signal setter. Every request method has an End counterpart that sends only the session
 * and a caller-supplied handle, never the target object number. This class keeps no state of its
 * own, and every method hands back the native status code as an OcaStatus.
 */
namespace Ixdalin.Omneo
{
    using System;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;
    using Ixdalin.Omneo.DataTypes;
    
    
    /// <summary>
    /// Every call reads SessionID and TargetONo from the base worker proxy, and these come from the
    /// constructor arguments.
    /// </summary>
    public class OmneoAudioValidatorProxy : Oca.Occ.Proxies.Workers.OcaWorkerProxy
    {
        
        /// <summary>
        /// Does no work beyond the base constructor. The identifiers are only used when one of the
        /// methods below calls into native code.
        /// </summary>
        public OmneoAudioValidatorProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.Framework.OcaONo targetONo) : 
                base(sessionID, targetONo)
        {
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus SetInputInterface(Ixdalin.Omneo.DataTypes.OmneoAudioInterface audioInterface)
        {
            // SessionID is narrowed to an unsigned 16-bit value and TargetONo to an unsigned
            // 32-bit value, the parameter types the native function takes. The interface argument
            // is cast to the native OmneoAudioInterface type.
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorSetInputInterface(((ushort)(this.SessionID)), ((uint)(this.TargetONo)), ((global::OcaNative.OmneoAudioInterface)(audioInterface)));
            // Keeps this proxy reachable until the native call has returned, so the garbage
            // collector cannot reclaim it while its identifiers are still in use.
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetInputInterface(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // Unlike the setter, this call sends no target object number. The native side receives
            // only the session and the handle, passed on as a raw 32-bit value.
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorEndSetInputInterface(((ushort)(this.SessionID)), ((uint)(handle)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus AddInputChannel(Oca.Occ.DataTypes.Framework.OcaONo channel)
        {
            // The channel travels as its raw object number next to the validator's own number.
            // Success or failure comes back only through the returned status, not as an exception.
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorAddInputChannel(((ushort)(this.SessionID)), ((uint)(this.TargetONo)), ((uint)(channel)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus EndAddInputChannel(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorEndAddInputChannel(((ushort)(this.SessionID)), ((uint)(handle)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus RemoveInputChannel(Oca.Occ.DataTypes.Framework.OcaONo channel)
        {
            // This mirrors AddInputChannel with the same arguments. If the channel was never
            // added, the outcome is whatever status the native call reports.
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorRemoveInputChannel(((ushort)(this.SessionID)), ((uint)(this.TargetONo)), ((uint)(channel)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus EndRemoveInputChannel(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorEndRemoveInputChannel(((ushort)(this.SessionID)), ((uint)(handle)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus SetOutputInterface(Ixdalin.Omneo.DataTypes.OmneoAudioInterface audioInterface)
        {
            // This follows the same path as SetInputInterface, but targets the output side through
            // a separate native entry point.
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorSetOutputInterface(((ushort)(this.SessionID)), ((uint)(this.TargetONo)), ((global::OcaNative.OmneoAudioInterface)(audioInterface)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetOutputInterface(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorEndSetOutputInterface(((ushort)(this.SessionID)), ((uint)(handle)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus AddOutputChannel(Oca.Occ.DataTypes.Framework.OcaONo channel)
        {
            // This output-side channel call follows the same pattern as the input side: session,
            // validator number and channel number, with no checks in managed code.
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorAddOutputChannel(((ushort)(this.SessionID)), ((uint)(this.TargetONo)), ((uint)(channel)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus EndAddOutputChannel(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorEndAddOutputChannel(((ushort)(this.SessionID)), ((uint)(handle)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus RemoveOutputChannel(Oca.Occ.DataTypes.Framework.OcaONo channel)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorRemoveOutputChannel(((ushort)(this.SessionID)), ((uint)(this.TargetONo)), ((uint)(channel)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus EndRemoveOutputChannel(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorEndRemoveOutputChannel(((ushort)(this.SessionID)), ((uint)(handle)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus SetOutputAudioSignal(Oca.Occ.DataTypes.Worker.OcaTransferFunction audioSignal)
        {
            // The null check runs before any conversion. A missing transfer function therefore
            // fails here with ArgumentNullException instead of reaching op_Implicit or the native
            // call.
            if ((null == audioSignal))
            {
                throw new System.ArgumentNullException("audioSignal");
            }
            unsafe
            {
                // The op_Implicit conversion runs inside the unsafe block, and its result goes
                // straight to the native setter without being stored.
                Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorSetOutputAudioSignal(((ushort)(this.SessionID)), ((uint)(this.TargetONo)), audioSignal.op_Implicit());
                System.GC.KeepAlive(this);
                return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
            }
        }
        
        public Oca.Occ.DataTypes.Framework.OcaStatus EndSetOutputAudioSignal(Oca.Occ.DataTypes.OcaUint32 handle)
        {
            // This completes the output signal request using only the session and the handle, like
            // the other End methods.
            Oca.Occ.DataTypes.Framework.OcaStatus returnvalue = (Oca.Occ.DataTypes.Framework.OcaStatus)global::OcaNative.NativeMethods.AudioValidatorEndSetOutputAudioSignal(((ushort)(this.SessionID)), ((uint)(handle)));
            System.GC.KeepAlive(this);
            return ((Oca.Occ.DataTypes.Framework.OcaStatus)(returnvalue));
        }
    }
}
