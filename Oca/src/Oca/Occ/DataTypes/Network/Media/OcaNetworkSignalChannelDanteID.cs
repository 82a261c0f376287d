/*
 * Serializable managed wrapper around a native channel ID whose pointer field is left out of
 * serialization. ChannelID reads the ID string from the native object, and both GetHashCode and
 * GetObjectData depend on it. Equality uses the native channel ID comparison on base-type
 * pointers. On the disposing-false path, this class releases its own native object and then runs
 * the base disposal in a finally block.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Network.Media
{
    [Serializable]
    public sealed partial class OcaNetworkSignalChannelDanteID : OcaNetworkSignalChannelID
    {
        /// <summary>
        /// A native pointer has no meaning in another process, so it is not serialized; the channel
        /// ID string carries the state instead.
        /// </summary>
        [NonSerialized]
        private unsafe global::OcaNative.OcaNetworkSignalChannelDanteID* m_native;
        public unsafe Oca.Occ.DataTypes.OcaString ChannelID
        {
            get
            {
                // Each read goes to the native getter; nothing is cached on the managed side.
                Oca.Occ.DataTypes.OcaString channelID = (Oca.Occ.DataTypes.OcaString)global::OcaNative.Module1.OcaNetworkSignalChannelDanteID_GetChannelID(this.m_native);
                System.GC.KeepAlive(this);
                return channelID;
            }
        }
        public sealed override bool Equals(object obj)
        {
            OcaNetworkSignalChannelDanteID other = obj as OcaNetworkSignalChannelDanteID;
            bool isEqual = null != (object)other;
            if (isEqual)
            {
                isEqual = (this == other);
            }
            return isEqual;
        }
        public sealed override int GetHashCode()
        {
            // The hash depends only on the channel ID string.
            return this.ChannelID.GetHashCode();
        }
        public sealed override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Base data is written first, then the channel ID under the key "ChannelID".
            base.GetObjectData(info, context);
            info.AddValue("ChannelID", this.ChannelID);
        }
        [global::System.Runtime.CompilerServices.SpecialName()]
        public unsafe global::OcaNative.OcaNetworkSignalChannelDanteID* op_Implicit()
        {
            return this.m_native;
        }
        public static unsafe explicit operator OcaNetworkSignalChannelDanteID(global::OcaNative.OcaNetworkSignalChannelDanteID* value)
        {
            return new OcaNetworkSignalChannelDanteID(value);
        }
        public static unsafe bool operator ==(OcaNetworkSignalChannelDanteID lhs, OcaNetworkSignalChannelDanteID rhs)
        {
            bool result = false;
            if (null != (object)lhs)
            {
                if (null != (object)rhs)
                {
                    // Both pointers are upcast to the base ID type and compared by the shared
                    // native Equals for channel IDs.
                    result = global::OcaNative.Module1.OcaNetworkSignalChannelID_Equals((global::OcaNative.OcaNetworkSignalChannelID*)lhs.m_native, (global::OcaNative.OcaNetworkSignalChannelID*)rhs.m_native);
                }
            }
            else
            {
                result = (null == (object)rhs);
            }
            System.GC.KeepAlive(lhs);
            System.GC.KeepAlive(rhs);
            return result;
        }
        public static bool operator !=(OcaNetworkSignalChannelDanteID lhs, OcaNetworkSignalChannelDanteID rhs)
        {
            return !(lhs == rhs);
        }
    
        /// <summary>
        /// Upcast of m_native, so base-class code can work with any channel ID type.
        /// </summary>
        protected override unsafe global::OcaNative.OcaNetworkSignalChannelID* Native
        {
            get
            {
                return (global::OcaNative.OcaNetworkSignalChannelID*)this.m_native;
            }
        }
    
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected sealed override void Dispose(bool disposing)
        {
            // Releases only when disposing is false; the finally makes the base disposal run even
            // if ReleaseNative throws.
            if (!(disposing)) 
            {
                try
                {
                    this.ReleaseNative();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
            return;
        }
    }
}
