/*
 * Adds native-backed getters and serialization to the media connection (secure flag, stream
 * parameters, cast mode) and the media connector status (connector ID, state, error code). Each
 * getter calls a ManagedAdditionsNative accessor on m_native, converts the result, then calls
 * GC.KeepAlive(this) so the wrapper is not collected while the native call uses the pointer. Each
 * GetObjectData reads the getters and stores three values under their property names, so every
 * value is fetched from the native side again.
 */
using System;
using System.Runtime.Serialization;

namespace Oca.Occ.DataTypes.Network.MediaConnection {
    public sealed partial class OcaMediaConnection {
        public unsafe OcaBoolean Secure {
            get { OcaBoolean value = global::OcaNative.ManagedAdditionsNative.OcaMediaConnection_GetSecure(m_native); GC.KeepAlive(this); return value; }
        }

        public unsafe Oca.Occ.DataTypes.Network.MediaStream.OcaMediaStreamParameters StreamParameters {
            get { Oca.Occ.DataTypes.Network.MediaStream.OcaMediaStreamParameters value = (Oca.Occ.DataTypes.Network.MediaStream.OcaMediaStreamParameters)global::OcaNative.ManagedAdditionsNative.OcaMediaConnection_GetStreamParameters(m_native); GC.KeepAlive(this); return value; }
        }

        public unsafe OcaMediaStreamCastMode StreamCastMode {
            get { OcaMediaStreamCastMode value = (OcaMediaStreamCastMode)global::OcaNative.ManagedAdditionsNative.OcaMediaConnection_GetStreamCastMode(m_native); GC.KeepAlive(this); return value; }
        }

        /// <summary>
        /// The keys Secure, StreamParameters and StreamCastMode are the names a reader of this
        /// serialized data must use.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("Secure", this.Secure);
            info.AddValue("StreamParameters", this.StreamParameters);
            info.AddValue("StreamCastMode", this.StreamCastMode);
        }
    }
}
namespace Oca.Occ.DataTypes.Network.MediaConnector {
    public sealed partial class OcaMediaConnectorStatus {
        public unsafe OcaMediaConnectorID ConnectorId {
            get { OcaMediaConnectorID value = (OcaMediaConnectorID)global::OcaNative.ManagedAdditionsNative.OcaMediaConnectorStatus_GetConnectorId(m_native); GC.KeepAlive(this); return value; }
        }

        public unsafe OcaMediaConnectorState State {
            get { OcaMediaConnectorState value = (OcaMediaConnectorState)global::OcaNative.ManagedAdditionsNative.OcaMediaConnectorStatus_GetState(m_native); GC.KeepAlive(this); return value; }
        }

        public unsafe OcaUint16 ErrorCode {
            get { OcaUint16 value = global::OcaNative.ManagedAdditionsNative.OcaMediaConnectorStatus_GetErrorCode(m_native); GC.KeepAlive(this); return value; }
        }

        /// <summary>
        /// The three getter calls mean three native reads; the stored values are the converted
        /// managed types.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            info.AddValue("ConnectorId", this.ConnectorId);
            info.AddValue("State", this.State);
            info.AddValue("ErrorCode", this.ErrorCode);
        }
    }
}
