using System;
using System.Security;
using System.Security.Permissions;

namespace Oca.Occ.Proxies.Managers
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Management;
    using Oca.Occ.DataTypes.Network;

	/// <summary>
	/// OcaFirmwareManagerProxy class is a wrapper for the native OcaFirmwareManagerProxy
	/// </summary>
	public partial class OcaFirmwareManagerProxy : OcaManagerProxy
	{
		/// <summary>
		/// Initiates call to StartUpdateProcess remote command
		/// </summary>
		/// <returns>The status of the call</returns>
        public OcaStatus StartUpdateProcess()
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerStartUpdateProcess( (UInt16)SessionID );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Executes EndStartUpdateProcess remote command
		/// </summary>
		/// <param name="handle">The handle of the request</param>
		/// <returns>The status of the call</returns>
        public OcaStatus EndStartUpdateProcess( OcaUint32 handle )
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerEndStartUpdateProcess( (UInt16)SessionID, (UInt32)handle );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Initiates call to BeginActiveImageUpdate remote command
		/// </summary>
		/// <param name="component">Component to be Updated.</param>
		/// <returns>The status of the call</returns>
        public OcaStatus BeginActiveImageUpdate( OcaComponent component )
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerBeginActiveImageUpdate( (UInt16)SessionID, (global::OcaNative.OcaComponent)component );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Executes EndBeginActiveImageUpdate remote command
		/// </summary>
		/// <param name="handle">The handle of the request</param>
		/// <returns>The status of the call</returns>
        public OcaStatus EndBeginActiveImageUpdate( OcaUint32 handle )
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerEndBeginActiveImageUpdate( (UInt16)SessionID, (UInt32)handle );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Initiates call to AddImageData remote command
		/// </summary>
		/// <param name="id">The id of image chunk</param>
		/// <param name="imageData">The imageData to be added</param>
		/// <returns>The status of the call</returns>
        public unsafe OcaStatus AddImageData( OcaUint32 id, OcaBlob imageData )
        {
            // validate parameters
            if( null == imageData )
            {
                // imageData is checked before the native call, so a missing blob raises
                // ArgumentNullException and no null pointer is passed. SessionID and id go to the
                // native call as plain UInt16 and UInt32.
                throw new ArgumentNullException( "imageData" );
            }

            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerAddImageData( (UInt16)SessionID, (UInt32)id, imageData.op_Implicit() );


            // prevent garbage collection
            GC.KeepAlive( imageData );

            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Executes EndAddImageData remote command
		/// </summary>
		/// <param name="handle">The handle of the request</param>
		/// <returns>The status of the call</returns>
        public OcaStatus EndAddImageData( OcaUint32 handle )
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerEndAddImageData( (UInt16)SessionID, (UInt32)handle );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Initiates call to VerifyImage remote command
		/// </summary>
		/// <param name="verifyData">Data to be passed to the image verification Algorithm.  Contents of this parameter may overwrite data previously sent using AddImageData command.</param>
		/// <returns>The status of the call</returns>
        public unsafe OcaStatus VerifyImage( OcaBlob verifyData )
        {
            // validate parameters
            if( null == verifyData )
            {
                // verifyData is checked the same way before the native call. GC.KeepAlive after
                // the call keeps the blob reachable while the native side reads through its
                // pointer.
                throw new ArgumentNullException( "verifyData" );
            }

            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerVerifyImage( (UInt16)SessionID, verifyData.op_Implicit() );


            // prevent garbage collection
            GC.KeepAlive( verifyData );

            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Executes EndVerifyImage remote command
		/// </summary>
		/// <param name="handle">The handle of the request</param>
		/// <returns>The status of the call</returns>
        public OcaStatus EndVerifyImage( OcaUint32 handle )
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerEndVerifyImage( (UInt16)SessionID, (UInt32)handle );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Initiates call to EndActiveImageUpdate remote command
		/// </summary>
		/// <returns>The status of the call</returns>
        public OcaStatus EndActiveImageUpdate()
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerEndActiveImageUpdate( (UInt16)SessionID );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Executes EndEndActiveImageUpdate remote command
		/// </summary>
		/// <param name="handle">The handle of the request</param>
		/// <returns>The status of the call</returns>
        public OcaStatus EndEndActiveImageUpdate( OcaUint32 handle )
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerEndEndActiveImageUpdate( (UInt16)SessionID, (UInt32)handle );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Initiates call to BeginPassiveComponentUpdate remote command
		/// </summary>
		/// <param name="component">Component to be Updated.</param>
		/// <param name="serverAddress">Address of the server from which the update should be downloaded.</param>
		/// <param name="updateFileName">Name of the update file.</param>
		/// <returns>The status of the call</returns>
        public unsafe OcaStatus BeginPassiveComponentUpdate( OcaComponent component, OcaNetworkAddress serverAddress, OcaString updateFileName )
        {
            // validate parameters
            if( null == serverAddress )
            {
                // serverAddress and updateFileName are both required and are checked in order, so
                // the first null one is the parameter the exception names.
                throw new ArgumentNullException( "serverAddress" );
            }
            // component needs no check, because it is only cast to the native enum.
            if( null == updateFileName )
            {
                // This check runs before the native call, so nothing is sent to the device for a
                // missing file name.
                throw new ArgumentNullException( "updateFileName" );
            }

            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerBeginPassiveComponentUpdate( (UInt16)SessionID, (global::OcaNative.OcaComponent)component, serverAddress.op_Implicit(), updateFileName.op_Implicit() );


            // prevent garbage collection
            GC.KeepAlive( serverAddress );
            // Only native pointers were passed, so both managed wrappers must stay reachable until
            // the native call has returned.
            GC.KeepAlive( updateFileName );

            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Executes EndBeginPassiveComponentUpdate remote command
		/// </summary>
		/// <param name="handle">The handle of the request</param>
		/// <returns>The status of the call</returns>
        public OcaStatus EndBeginPassiveComponentUpdate( OcaUint32 handle )
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerEndBeginPassiveComponentUpdate( (UInt16)SessionID, (UInt32)handle );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Initiates call to EndUpdateProcess remote command
		/// </summary>
		/// <returns>The status of the call</returns>
        public OcaStatus EndUpdateProcess()
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerEndUpdateProcess( (UInt16)SessionID );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Executes EndEndUpdateProcess remote command
		/// </summary>
		/// <param name="handle">The handle of the request</param>
		/// <returns>The status of the call</returns>
        public OcaStatus EndEndUpdateProcess( OcaUint32 handle )
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.FirmwareManagerEndEndUpdateProcess( (UInt16)SessionID, (UInt32)handle );


            // return
            return (OcaStatus) status;
        }
	}
}
