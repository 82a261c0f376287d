/*
 * Sends commands to a target object through native functions. Each call passes the session ID and
 * the target object number as raw integers. The End... methods pass the session ID and a
 * caller-supplied handle instead. Every method returns the native result cast through byte into
 * OcaStatus.
 */
using System;


using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.EventSubscription;
using Oca.Occ.DataTypes.Sampling;
using Oca.Occ.DataTypes.Network;

namespace Oca.Occ.Proxies.Agents
{
    public partial class OcaNetworkProxy : OcaAgentProxy
    {
        public OcaNetworkProxy(OcaSessionID sessionID, OcaONo targetONo)
            : base(sessionID, targetONo)
        {
        }

		/// <summary>
		/// Rejects a null name before any native call. The name is converted to OcaString for the
		/// call, and GC.KeepAlive keeps name reachable until the native function has returned.
		/// </summary>
		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetIDAdvertised(Oca.Occ.DataTypes.Network.OcaNetworkNodeID name)
		{
		    if (null == name)
            {
                throw new System.ArgumentNullException("name");
            }

			// Casting through byte keeps only the low eight bits of the native result before it
			// becomes an OcaStatus. Every method here does the same.
			Oca.Occ.DataTypes.Framework.OcaStatus returnValue = (Oca.Occ.DataTypes.Framework.OcaStatus) (byte) global::OcaNative.OcaNetworkProxy.OcaNetwork_SetIDAdvertised((UInt16) this.SessionID, (UInt32) this.TargetONo, (OcaString)name);
			GC.KeepAlive(name);

    	    return returnValue;
        }

		/// <summary>
		/// The target object number is not passed here, only the session ID and the handle.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetIDAdvertised(OcaUint32 handle)
		{
			Oca.Occ.DataTypes.Framework.OcaStatus returnValue = (Oca.Occ.DataTypes.Framework.OcaStatus) (byte) global::OcaNative.OcaNetworkProxy.OcaNetwork_EndSetIDAdvertised((UInt16) this.SessionID, (UInt32) handle);
			    
            return returnValue;
        }

		public Oca.Occ.DataTypes.Framework.OcaStatus ResetStatistics()
		{
			Oca.Occ.DataTypes.Framework.OcaStatus returnValue = (Oca.Occ.DataTypes.Framework.OcaStatus) (byte) global::OcaNative.OcaNetworkProxy.OcaNetwork_ResetStatistics((UInt16) this.SessionID, (UInt32) this.TargetONo);

    	    return returnValue;
        }

		public Oca.Occ.DataTypes.Framework.OcaStatus EndResetStatistics(OcaUint32 handle)
		{
			Oca.Occ.DataTypes.Framework.OcaStatus returnValue = (Oca.Occ.DataTypes.Framework.OcaStatus) (byte) global::OcaNative.OcaNetworkProxy.OcaNetwork_EndResetStatistics((UInt16) this.SessionID, (UInt32) handle);
			    
            return returnValue;
        }

		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetSystemInterfaces(OcaUint32 handle)
		{
			Oca.Occ.DataTypes.Framework.OcaStatus returnValue = (Oca.Occ.DataTypes.Framework.OcaStatus) (byte) global::OcaNative.OcaNetworkProxy.OcaNetwork_EndSetSystemInterfaces((UInt16) this.SessionID, (UInt32) handle);
			    
            return returnValue;
        }

		/// <summary>
		/// Startup and Shutdown, like ResetStatistics, send only the session ID and the target
		/// object number.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus Startup()
		{
			Oca.Occ.DataTypes.Framework.OcaStatus returnValue = (Oca.Occ.DataTypes.Framework.OcaStatus) (byte) global::OcaNative.OcaNetworkProxy.OcaNetwork_Startup((UInt16) this.SessionID, (UInt32) this.TargetONo);

    	    return returnValue;
        }

		public Oca.Occ.DataTypes.Framework.OcaStatus EndStartup(OcaUint32 handle)
		{
			Oca.Occ.DataTypes.Framework.OcaStatus returnValue = (Oca.Occ.DataTypes.Framework.OcaStatus) (byte) global::OcaNative.OcaNetworkProxy.OcaNetwork_EndStartup((UInt16) this.SessionID, (UInt32) handle);
			    
            return returnValue;
        }

		public Oca.Occ.DataTypes.Framework.OcaStatus Shutdown()
		{
			Oca.Occ.DataTypes.Framework.OcaStatus returnValue = (Oca.Occ.DataTypes.Framework.OcaStatus) (byte) global::OcaNative.OcaNetworkProxy.OcaNetwork_Shutdown((UInt16) this.SessionID, (UInt32) this.TargetONo);

    	    return returnValue;
        }

		public Oca.Occ.DataTypes.Framework.OcaStatus EndShutdown(OcaUint32 handle)
		{
			Oca.Occ.DataTypes.Framework.OcaStatus returnValue = (Oca.Occ.DataTypes.Framework.OcaStatus) (byte) global::OcaNative.OcaNetworkProxy.OcaNetwork_EndShutdown((UInt16) this.SessionID, (UInt32) handle);

            return returnValue;
        }
    }
}
