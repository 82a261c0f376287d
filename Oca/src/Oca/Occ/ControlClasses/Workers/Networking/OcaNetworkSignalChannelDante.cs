/*
 * Wraps a native network signal channel object held in m_native. Its property descriptors are
 * fetched from the native library, and SetChannelLabel forwards a label to a native export. Native
 * is the path through which base-class code and SetChannelLabel reach the object. Dispose() runs
 * Dispose(true), which releases at most once through m_bDisposed, and then suppresses the
 * finalizer. The finalizer calls Dispose(false), which releases without checking that flag.
 */
using System;

namespace Oca.Occ.ControlClasses.Workers.Networking
{
    public partial class OcaNetworkSignalChannelDante : OcaNetworkSignalChannel, IDisposable
    {
        /// <summary>
        /// Set by DisposeOnce after the first disposing release, so repeated Dispose calls skip
        /// ReleaseNative.
        /// </summary>
        private bool m_bDisposed;
        private unsafe global::OcaNative.OcaNetworkSignalChannelDante* m_native;
    
        /// <summary>
        /// Each descriptor property calls its native getter on every read and casts the result;
        /// nothing is cached.
        /// </summary>
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor EncodingsPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaNetworkSignalChannelDante_GetEncodingsPropertyDescriptor();
            }
        }
        
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor ChannelLabelPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaNetworkSignalChannelDante_GetChannelLabelPropertyDescriptor();
            }
        }
        
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor SampleRatePropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaNetworkSignalChannelDante_GetSampleRatePropertyDescriptor();
            }
        }
        
        public static unsafe Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor ChannelNumberPropertyDescriptor
        {
            get
            {
                return (Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.Module1.OcaNetworkSignalChannelDante_GetChannelNumberPropertyDescriptor();
            }
        }
    
        /// <summary>
        /// Starts with no native object, so Native returns null until m_native is assigned.
        /// </summary>
        protected unsafe OcaNetworkSignalChannelDante() : base()
        {
            this.m_bDisposed = false;
            this.m_native = null;
            return;
        }
    
        ~OcaNetworkSignalChannelDante()
        {
            Dispose(false);
            return;
        }
       
        /// <summary>
        /// The flag is written even when it is already true, so the check alone is what stops a
        /// second ReleaseNative.
        /// </summary>
        private void DisposeOnce()
        {
            if (!(this.m_bDisposed)) 
            {
                this.ReleaseNative();
            }
            this.m_bDisposed = true;
            return;
        }
    
        public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetChannelLabel(Oca.Occ.DataTypes.OcaString label)
        {
            // A null label is rejected before its native pointer is taken.
            if (null == (object)label)
            {
                throw new System.ArgumentNullException("label");
            }
            // Native is m_native upcast to the root type, so casting it back to the channel type
            // recovers the original pointer.
            global::OcaNative.OcaStatus status = global::OcaNative.Module1.OcaNetworkSignalChannelDante_SetChannelLabel((global::OcaNative.OcaNetworkSignalChannelDante*)this.Native, label.op_Implicit());
            // Both objects stay alive until the native call returns, because only raw pointers
            // were passed to it.
            System.GC.KeepAlive(label);
            System.GC.KeepAlive(this);
            // The native status passes through int and byte on its way to the managed enum, so
            // only its low byte survives.
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)(int)status;
        }
       
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                return (global::OcaNative.OcaRoot*)this.m_native;
            }
        }
    
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose(bool disposing)
        {
            // Dispose() passes true and takes the once-only path. Only the finalizer passes false,
            // and Dispose() suppresses it, so for one object normally only one of these branches
            // runs.
            if (disposing) 
            {
                this.DisposeOnce();
            }
            else
            {
                this.ReleaseNative();
            }
            return;
        }
    
        public void Dispose()
        {
            this.Dispose(true);
            // Suppressing finalization keeps the finalizer from releasing the native object a
            // second time.
            System.GC.SuppressFinalize(this);
            return;
        }
    }
}
