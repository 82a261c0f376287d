using System;
using System.Runtime.InteropServices;

using Ixdalin.CAP.OCP.Data;


namespace Ixdalin.CAP.OCP.Proxies
{
  /// <summary>
  /// A proxy class for the native OCP Firmware Manager - use to upgrade new firmware images on a device.
  /// </summary>
  public partial class OcpFirmwareManagerProxy : OcpManagerProxy
  {
    #region Static Fields

    /// <summary>
    /// The <see cref="OcpPropertyID">id</see> of the <b>Component Versions Property</b>.
    /// </summary>
    public static OcpPropertyID COMPONENT_VERSIONS_PROPERTY_ID
    {
      // A new id is built on every read, so callers comparing ids need value equality rather than
      // reference equality.
      get { return new OcpPropertyID(ClassID, 1); }
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the <see cref="OcpONo">object number</see> of this object.
    /// </summary>
    public new static OcpONo ObjectNumber
    {
      // The new modifier hides the base member, so a call through an OcpManagerProxy reference
      // gets the base value, not this firmware manager number.
      get { return OcpONo.OCP_PRIMARY_OBJECTS_FIRMWARE_MANAGER; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Initiates an image update for the application processor of the module associated with the proxy.
    /// </summary>
    /// <returns>OCP_STATUS_OK if the method completed normally.
    /// OCP_WRONG_CRC if the operation cannot proceed due to a prior attempt failing by the wrong CRC of the
    /// file uploaded. <see cref="OcpFirmwareManagerProxy.EndAddHostProcessorImageData" /> and <see cref="OcpFirmwareManagerProxy.EndVerifyHostProcessorImage" /> in such cases. 
    /// OCP_STATUS_NOT_ALLOWED if the operation cannot proceed because the proxy is not connected to the server.
    /// OCP_NETWORK_FULL if the network is full and no more restarts can be accepted at this time.  This is a
    /// normal response, the client may retry sending the restart command.
    /// OCP_TIMEOUT if the device did not respond within the designated time frame.
    /// OCP_NOT_READY if the device is otherwise locked doing some background operation.
    /// OCP_STATUS_FAILED if the operation was performed but may not have been successful handling the
    /// event.</returns>
    public OcpStatus BeginHostProcessorImageUpdate()
    {
      // Only the session id is passed; the image and its CRC must already have been sent and
      // verified on this session before this call.
      return (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_FirmwareManager_BeginHostProcessorImageUpdate(SessionID);
    }

    /// <summary>
    /// Finishes a pending asynchronous call to <see cref="OcpFirmwareManagerProxy.BeginHostProcessorImageUpdate" />.
    /// </summary>
    /// <param name="handle">
    /// Result object returned by a prior invocation of <see cref="OcpFirmwareManagerProxy.BeginHostProcessorImageUpdate" />.
    /// </param>
    /// <returns>OCP_STATUS_OK if the method completed normally.
    /// OCP_WRONG_CRC if the operation cannot proceed due to a prior attempt failing by the wrong CRC of the
    /// file uploaded. <see cref="OcpFirmwareManagerProxy.EndAddHostProcessorImageData" /> and <see cref="OcpFirmwareManagerProxy.EndVerifyHostProcessorImage" /> in such cases. 
    /// OCP_STATUS_NOT_ALLOWED if the operation cannot proceed because the proxy is not connected to the server.
    /// OCP_NETWORK_FULL if the network is full and no more restarts can be accepted at this time.  This is a
    /// normal response, the client may retry sending the restart command.
    /// OCP_TIMEOUT if the device did not respond within the designated time frame.
    /// OCP_NOT_READY if the device is otherwise locked doing some background operation.
    /// OCP_STATUS_FAILED if the operation was performed but may not have been successful handling the
    /// event.</returns>
    public OcpStatus EndBeginHostProcessorImageUpdate(uint handle)
    {
      // The handle comes from an earlier asynchronous begin call and is passed to native code
      // unchecked; a stale or foreign handle is not detected here.
      return (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_FirmwareManager_EndBeginHostProcessorImageUpdate(handle);
    }

    /// <summary>
    /// Finishes a pending asynchronous call that adds host processor image data.
    /// </summary>
    /// <param name="handle">
    /// Result object returned by a prior invocation that added host processor image data.
    /// </param>
    /// <returns>OCP_STATUS_OK if the method completed normally.
    /// OCP_WRONG_CRC if the operation cannot proceed due to a prior attempt failing by the wrong CRC of the
    /// file uploaded. <see cref="OcpFirmwareManagerProxy.EndAddHostProcessorImageData" /> and <see cref="OcpFirmwareManagerProxy.EndVerifyHostProcessorImage" /> in such cases. 
    /// OCP_STATUS_NOT_ALLOWED if the operation cannot proceed because the proxy is not connected to the server.
    /// OCP_NETWORK_FULL if the network is full and no more restarts can be accepted at this time.  This is a
    /// normal response, the client may retry sending the restart command.
    /// OCP_TIMEOUT if the device did not respond within the designated time frame.
    /// OCP_NOT_READY if the device is otherwise locked doing some background operation.
    /// OCP_STATUS_FAILED if the operation was performed but may not have been successful handling the
    /// event.</returns>
    public OcpStatus EndAddHostProcessorImageData(uint handle)
    {
      // No begin counterpart for adding image data is exposed by this class, so the handle must
      // come from elsewhere in the native layer.
      return (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_FirmwareManager_EndAddHostProcessorImageData(handle);
    }

    /// <summary>
    /// Verifies that all of the image data sent to the <see cref="OcpFirmwareManagerProxy" /> is correct. This method is required to initiate the update after that.
    /// </summary>
    /// <param name="crc">CRC of the entire image. </param>
    /// <returns>OCP_STATUS_OK if the method completed normally.
    /// OCP_WRONG_CRC if the operation cannot proceed due to a prior attempt failing by the wrong CRC of the
    /// file uploaded. <see cref="OcpFirmwareManagerProxy.EndAddHostProcessorImageData" /> and <see cref="OcpFirmwareManagerProxy.EndVerifyHostProcessorImage" /> in such cases. 
    /// OCP_STATUS_NOT_ALLOWED if the operation cannot proceed because the proxy is not connected to the server.
    /// OCP_NETWORK_FULL if the network is full and no more restarts can be accepted at this time.  This is a
    /// normal response, the client may retry sending the restart command.
    /// OCP_TIMEOUT if the device did not respond within the designated time frame.
    /// OCP_NOT_READY if the device is otherwise locked doing some background operation.
    /// OCP_STATUS_FAILED if the operation was performed but may not have been successful handling the
    /// event.</returns>
    public OcpStatus VerifyHostProcessorImage(UInt32 crc)
    {
      // The CRC covers the whole uploaded image, not the last chunk; a mismatch leaves the manager
      // in the wrong CRC state that later begin and end calls report.
      return (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_FirmwareManager_VerifyHostProcessorImage(SessionID, crc);
    }

    /// <summary>
    /// Finishes a pending asynchronous call to <see cref="OcpFirmwareManagerProxy.VerifyHostProcessorImage" />.
    /// </summary>
    /// <param name="handle">
    /// Result object returned by a prior invocation of <see cref="OcpFirmwareManagerProxy.VerifyHostProcessorImage" />.
    /// </param>
    /// <returns>OCP_STATUS_OK if the method completed normally.
    /// OCP_WRONG_CRC if the operation cannot proceed due to a prior attempt failing by the wrong CRC of the
    /// file uploaded. <see cref="OcpFirmwareManagerProxy.EndAddHostProcessorImageData" /> and <see cref="OcpFirmwareManagerProxy.EndVerifyHostProcessorImage" /> in such cases. 
    /// OCP_STATUS_NOT_ALLOWED if the operation cannot proceed because the proxy is not connected to the server.
    /// OCP_NETWORK_FULL if the network is full and no more restarts can be accepted at this time.  This is a
    /// normal response, the client may retry sending the restart command.
    /// OCP_TIMEOUT if the device did not respond within the designated time frame.
    /// OCP_NOT_READY if the device is otherwise locked doing some background operation.
    /// OCP_STATUS_FAILED if the operation was performed but may not have been successful handling the
    /// event.</returns>
    public OcpStatus EndVerifyHostProcessorImage(uint handle)
    {
      // Completes the verify step only; a successful result here is what allows the update to be
      // started afterwards.
      return (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_FirmwareManager_EndVerifyHostProcessorImage(handle);
    }

    /// <summary>
    /// Initiates the updating and restarting of the module's application processor using the file image previously passed to this object.
    /// </summary>
    /// <returns>TRUE if the upgrade procedure has been initiated.</returns>
    /// <remarks>This function should be called by the same client that completed the transfer request and restart verification, or an appropriate timeout will occur and the module will not be upgraded.</remarks>
    [return: MarshalAs( UnmanagedType.U1)]
    public bool EndHostProcessorImageUpdate()
    {
      // The bool return is marshalled as a single byte, matching the attribute on the method;
      // changing the marshalling would misread the native result.
      return global::OcaNative.UnsafeNativeMethods.Managers_FirmwareManager_EndHostProcessorImageUpdate(SessionID);
    }

    /// <summary>
    /// Finishes a pending asynchronous call that started a CAP module update.
    /// </summary>
    /// <param name="handle">Result object returned by the prior asynchronous call.</param>
    public OcpStatus EndBeginCAPModuleUpdate(UInt32 handle)
    {
      // Like the other end calls, this only forwards the handle and returns the native status
      // without touching session state.
      return (OcpStatus)global::OcaNative.UnsafeNativeMethods.Managers_FirmwareManager_EndBeginCAPModuleUpdate(handle);
    }

    #endregion

    #region Protected methods

    /// <summary>
    /// There is no state of its own to release; both branches exist so the base class always gets
    /// disposed even if cleanup is added to the try blocks later.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The empty try keeps base.Dispose in a finally block, so a throwing managed cleanup step
        // would still release the base.
        try
        {
        }
        finally
        {
          // Dispose managed
          base.Dispose(disposing);
        }
      }
      else
      {
        // This path runs from the finalizer, where other managed objects must not be touched.
        try
        {
        }
        finally
        {
          // Dispose unmanaged
          base.Dispose(disposing);
        }
      }
    }

#endregion
  }
}
