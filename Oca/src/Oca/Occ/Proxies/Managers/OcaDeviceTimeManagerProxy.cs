using System;
using System.Security;
using System.Security.Permissions;

namespace Oca.Occ.Proxies.Managers
{
    using Oca.Occ.DataTypes;
    using Oca.Occ.DataTypes.Framework;
    using Oca.Occ.DataTypes.Worker;

	/// <summary>
	/// Class is a wrapper for the native OcaDeviceTimeManagerProxy
	/// </summary>
	public partial class OcaDeviceTimeManagerProxy : OcaManagerProxy
	{
		/// <summary>
		/// Initiates call to SetDeviceTime remote command
		/// </summary>
		/// <param name="deviceTime">The device Time.</param>
		/// <returns>The status of the call</returns>
        public OcaStatus SetDeviceTime( OcaTimeOfDay deviceTime )
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.DeviceTimeManagerSetDeviceTime( (UInt16)SessionID, (UInt64)deviceTime );


            // return
            return (OcaStatus) status;
        }

		/// <summary>
		/// Executes EndSetDeviceTime remote command
		/// </summary>
		/// <param name="handle">The handle of the request</param>
		/// <returns>The status of the call</returns>
        public OcaStatus EndSetDeviceTime( OcaUint32 handle )
        {
            // call original method
            global::OcaNative.OcaStatus status = global::OcaNative.Methods.DeviceTimeManagerEndSetDeviceTime( (UInt16)SessionID, (UInt32)handle );


            // return
            return (OcaStatus) status;
        }
	}
}
