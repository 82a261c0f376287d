using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Network.Media
{
    /// <summary>
    /// Base of the network-specific IDs of a signal channel. The derived class owns the native ID
    /// and hands it out through Native.
    /// </summary>
    [Serializable]
    public abstract class OcaNetworkSignalChannelID : ISerializable, IDisposable
    {
        protected OcaNetworkSignalChannelID()
        {
        }

        ~OcaNetworkSignalChannelID()
        {
            Dispose(false);
        }

        protected abstract unsafe global::OcaNative.OcaNetworkSignalChannelID* Native
        {
            get;
        }

        public unsafe global::OcaNative.OcaNetworkSignalChannelID* op_Implicit()
        {
            return Native;
        }

        /// <summary>
        /// The only network whose channel IDs the native side hands out is Dante.
        /// </summary>
        public static unsafe explicit operator OcaNetworkSignalChannelID(global::OcaNative.OcaNetworkSignalChannelID* value)
        {
            return (OcaNetworkSignalChannelDanteID)(global::OcaNative.OcaNetworkSignalChannelDanteID*)value;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
