/*
 * Client-side proxy for a remote media transport network object, addressed by the session ID and
 * target object number that the base class holds. Each Set, Control or Delete method converts its
 * managed arguments to native numbers or objects, calls a native module function and returns the
 * resulting OcaStatus. The matching End methods take a handle and the session ID but not the
 * target number. The class keeps no state of its own beyond a disposal flag.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Oca.Occ.Proxies.Networks
{
    public class OcaMediaTransportNetworkProxy : Oca.Occ.Proxies.Networks.OcaApplicationNetworkProxy
    {
        private bool m_bDisposed;
        
		/// <summary>
		/// Only passes the addressing pair to the base constructor; no remote call happens here.
		/// </summary>
		public OcaMediaTransportNetworkProxy(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.Framework.OcaONo targetONo) : 
				base(sessionID, targetONo)
		{
		    m_bDisposed = false;
		}
		
		private void Destructor()
		{
		    m_bDisposed = true;
		}
		
		/// <summary>
		/// Rejects a null id or name before any native work, so neither can reach the native
		/// function as null. Both objects are passed to that function as they are, without a cast.
		/// </summary>
		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetPortName(Oca.Occ.DataTypes.BlockMatrix.OcaPortID id, Oca.Occ.DataTypes.OcaString name)
		{
			if ((null == id))
			{
				throw new System.ArgumentNullException("id");
			}
			if ((null == name))
			{
				throw new System.ArgumentNullException("name");
			}
			Oca.Occ.DataTypes.Framework.OcaONo targetONo = this.TargetONo;
			// SessionID is cast to ushort and TargetONo to uint to match the native signature, and
			// the native status number is converted back to OcaStatus.
			Oca.Occ.DataTypes.Framework.OcaStatus _retVal = ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_SetPortName(((ushort)(this.SessionID)), ((uint)(targetONo)), id, name)));
			// KeepAlive keeps id and name reachable until the native call has returned, so the
			// garbage collector cannot reclaim or finalize them while native code may still use
			// data taken from them.
			System.GC.KeepAlive(id);
			System.GC.KeepAlive(name);
			return _retVal;
		}
		
		/// <summary>
		/// Identifies the operation by session and handle alone; the target object number is not
		/// sent.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetPortName(Oca.Occ.DataTypes.OcaUint32 handle)
		{
			return ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_EndSetPortName(((ushort)(this.SessionID)), ((uint)(handle)))));
		}
		
		/// <summary>
		/// connectorID is cast to ushort and command to the native command enum before the call.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus ControlConnector(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID, Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorCommand command)
		{
			Oca.Occ.DataTypes.Framework.OcaONo targetONo = this.TargetONo;
			Oca.Occ.DataTypes.Framework.OcaStatus _retVal = ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_ControlConnector(((ushort)(this.SessionID)), ((uint)(targetONo)), ((ushort)(connectorID)), ((global::OcaNative.OcaMediaConnectorCommand)(command)))));
			return _retVal;
		}
		
		public Oca.Occ.DataTypes.Framework.OcaStatus EndControlConnector(Oca.Occ.DataTypes.OcaUint32 handle)
		{
			return ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_EndControlConnector(((ushort)(this.SessionID)), ((uint)(handle)))));
		}
		
		/// <summary>
		/// The pin map End methods take the same session-and-handle form as the other End methods.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetSourceConnectorPinMap(Oca.Occ.DataTypes.OcaUint32 handle)
		{
			return ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_EndSetSourceConnectorPinMap(((ushort)(this.SessionID)), ((uint)(handle)))));
		}
		
		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetSinkConnectorPinMap(Oca.Occ.DataTypes.OcaUint32 handle)
		{
			return ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_EndSetSinkConnectorPinMap(((ushort)(this.SessionID)), ((uint)(handle)))));
		}
		
		/// <summary>
		/// connection is passed without a cast and kept alive with GC.KeepAlive until the native
		/// call returns.
		/// </summary>
		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetConnectorConnection(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID, Oca.Occ.DataTypes.Network.MediaConnection.OcaMediaConnection connection)
		{
			Oca.Occ.DataTypes.Framework.OcaONo targetONo = this.TargetONo;
			Oca.Occ.DataTypes.Framework.OcaStatus _retVal = ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_SetConnectorConnection(((ushort)(this.SessionID)), ((uint)(targetONo)), ((ushort)(connectorID)), connection)));
			System.GC.KeepAlive(connection);
			return _retVal;
		}
		
		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetConnectorConnection(Oca.Occ.DataTypes.OcaUint32 handle)
		{
			return ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_EndSetConnectorConnection(((ushort)(this.SessionID)), ((uint)(handle)))));
		}
		
		/// <summary>
		/// Same pattern as SetConnectorConnection: coding is passed as is and kept alive across the
		/// native call.
		/// </summary>
		public unsafe Oca.Occ.DataTypes.Framework.OcaStatus SetConnectorCoding(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID, Oca.Occ.DataTypes.Network.MediaCoding.OcaMediaCoding coding)
		{
			Oca.Occ.DataTypes.Framework.OcaONo targetONo = this.TargetONo;
			Oca.Occ.DataTypes.Framework.OcaStatus _retVal = ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_SetConnectorCoding(((ushort)(this.SessionID)), ((uint)(targetONo)), ((ushort)(connectorID)), coding)));
			System.GC.KeepAlive(coding);
			return _retVal;
		}
		
		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetConnectorCoding(Oca.Occ.DataTypes.OcaUint32 handle)
		{
			return ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_EndSetConnectorCoding(((ushort)(this.SessionID)), ((uint)(handle)))));
		}
		
		/// <summary>
		/// level is turned into a plain float. No range check happens here, so any rejection can
		/// only come back through the returned status.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus SetConnectorAlignmentLevel(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID, Oca.Occ.DataTypes.Worker.OcaDBfs level)
		{
			Oca.Occ.DataTypes.Framework.OcaONo targetONo = this.TargetONo;
			Oca.Occ.DataTypes.Framework.OcaStatus _retVal = ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_SetConnectorAlignmentLevel(((ushort)(this.SessionID)), ((uint)(targetONo)), ((ushort)(connectorID)), ((float)(level)))));
			return _retVal;
		}
		
		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetConnectorAlignmentLevel(Oca.Occ.DataTypes.OcaUint32 handle)
		{
			return ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_EndSetConnectorAlignmentLevel(((ushort)(this.SessionID)), ((uint)(handle)))));
		}
		
		/// <summary>
		/// gain is converted to a float the same way as the alignment level, with no range check on
		/// the managed side.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus SetConnectorAlignmentGain(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID, Oca.Occ.DataTypes.Worker.OcaDB gain)
		{
			Oca.Occ.DataTypes.Framework.OcaONo targetONo = this.TargetONo;
			Oca.Occ.DataTypes.Framework.OcaStatus _retVal = ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_SetConnectorAlignmentGain(((ushort)(this.SessionID)), ((uint)(targetONo)), ((ushort)(connectorID)), ((float)(gain)))));
			return _retVal;
		}
		
		public Oca.Occ.DataTypes.Framework.OcaStatus EndSetConnectorAlignmentGain(Oca.Occ.DataTypes.OcaUint32 handle)
		{
			return ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_EndSetConnectorAlignmentGain(((ushort)(this.SessionID)), ((uint)(handle)))));
		}
		
		/// <summary>
		/// Sends only the session, the target and the connector number, and returns the native
		/// status unchanged.
		/// </summary>
		public Oca.Occ.DataTypes.Framework.OcaStatus DeleteConnector(Oca.Occ.DataTypes.Network.MediaConnector.OcaMediaConnectorID connectorID)
		{
			Oca.Occ.DataTypes.Framework.OcaONo targetONo = this.TargetONo;
			Oca.Occ.DataTypes.Framework.OcaStatus _retVal = ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_DeleteConnector(((ushort)(this.SessionID)), ((uint)(targetONo)), ((ushort)(connectorID)))));
			return _retVal;
		}
		
		public Oca.Occ.DataTypes.Framework.OcaStatus EndDeleteConnector(Oca.Occ.DataTypes.OcaUint32 handle)
		{
			return ((Oca.Occ.DataTypes.Framework.OcaStatus)(global::OcaNative.Module1.OcaMediaTransportNetworkProxy_EndDeleteConnector(((ushort)(this.SessionID)), ((uint)(handle)))));
		}
		
		private void InitProperties()
		{
		}
		#region IDisposable Members

		/// <summary>
		/// On the disposing path the flag is set first, and base.Dispose(true) runs in finally. The
		/// finalizer path has nothing of its own to release and only calls base.Dispose(false).
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
		    if (disposing)
		    {
		        try
		        {
		            m_bDisposed = true;
		        }
		        finally
		        {
		            base.Dispose(true);
		        }
		    }
		    else
		    {
		        try
		        {
		        }
		        finally
		        {
		            base.Dispose(false);
		        }
		    }
		}
        #endregion
    }
}
#pragma warning restore 108
#pragma warning restore 114
