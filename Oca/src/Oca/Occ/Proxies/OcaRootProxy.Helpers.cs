/*
 * Creates and tears down the root proxy's native async delegate, and offers a raw command path.
 * The constructor stores the session and target, wraps CommandCallback in a delegate held in a
 * field, creates the native delegate with it and then attaches the callback. ReleaseNative
 * detaches before it destroys, then nulls the field so a second call does nothing.
 * SendCommandWithResponse converts already serialised parameters to bytes, sends them, and
 * converts the response back.
 */
using System.Runtime.CompilerServices;

namespace Oca.Occ.Proxies
{
    using System;

    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;

    public partial class OcaRootProxy
    {
        /// <summary>
        /// Kept here so the callback the native async delegate calls stays alive with the proxy.
        /// </summary>
        private global::OcaNative.CommandCallbackDelegate m_commandCallback;

        public unsafe OcaRootProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.Framework.OcaONo targetONo)
        {
            this.m_bDisposed = false;
            this.m_sessionID = sessionID;
            this.m_targetONo = targetONo;
            // Responses to Begin* commands come back through CommandCallback.
            this.m_commandCallback = new global::OcaNative.CommandCallbackDelegate(this.CommandCallback);
            // The delegate object in the field is the one handed to native code, so it stays
            // reachable as long as the proxy does.
            this.m_asyncDelegate = global::OcaNative.ProxyNative.OcaRootProxy_Create((ushort)sessionID, (uint)targetONo, this.m_commandCallback);
            global::OcaNative.ManagedAdditionsNative.OcaRootProxyAsyncDelegate_Attach(this.m_asyncDelegate, this.m_commandCallback);
        }

        private unsafe void ReleaseNative()
        {
            if (null != this.m_asyncDelegate)
            {
                // Detach comes first, the reverse of the constructor's create-then-attach order.
                global::OcaNative.ManagedAdditionsNative.OcaRootProxyAsyncDelegate_Detach(this.m_asyncDelegate);
                global::OcaNative.ProxyNative.OcaRootProxy_Destroy(this.m_asyncDelegate);
                this.m_asyncDelegate = null;
            }
        }

        /// <summary>
        /// Sends a method the proxy classes do not know (for example a vendor method) with its
        /// parameters already serialised, and waits for the response.
        /// </summary>
        protected Oca.Occ.DataTypes.Framework.OcaStatus SendCommandWithResponse(Oca.Occ.DataTypes.Framework.OcaMethodID methodID, OcaUint8 parameterCount, OcaUint8[] parameters,
            out OcaUint8 responseParameterCount, out OcaUint8[] response)
        {
            if (null == (object)methodID)
            {
                throw new ArgumentNullException("methodID");
            }
            // A null parameter array is sent as an empty one; parameterCount goes across as given
            // and is not checked against the array length.
            byte[] data = Array.ConvertAll(parameters ?? new OcaUint8[0], value => (byte)value);
            byte responseCount;
            byte[] responseData;
            global::OcaNative.OcaStatus status = global::OcaNative.ManagedAdditionsNative.OcaRootProxy_SendCommandWithResponse((ushort)this.m_sessionID, (uint)this.m_targetONo,
                (ushort)methodID.DefLevel, (ushort)methodID.MethodIndex, (byte)parameterCount, data, out responseCount, out responseData);
            responseParameterCount = responseCount;
            // A null native response becomes an empty array, so response is never null on return.
            response = Array.ConvertAll(responseData ?? new byte[0], value => (OcaUint8)value);
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)status;
        }
    }
}
