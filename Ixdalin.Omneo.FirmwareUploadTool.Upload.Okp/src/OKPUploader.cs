using Ixdalin.CAP.OCP.Data;
using Ixdalin.Omneo.FirmwareUploadTool.Upload.MCU2;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.Okp
{
    /// <summary>
    /// Uploads one image to an OKP component: the update steps of the MCU2 uploader, through the
    /// OKP firmware managers. The derived classes name the component.
    /// </summary>
    public abstract class OKPUploader : MCU2Uploader
    {
        private OKPOCAFirmwareManagerProxy m_ocaFirmwareManagerProxy;
        private OKPFirmwareManagerProxy m_ocpFirmwareManagerProxy;

        protected OKPUploader()
        {
        }

        /// <summary>
        /// Whether the device reported bootloader mode when the update was started
        /// </summary>
        protected bool StartedUpInBootloader { get; private set; }

        /// <summary>
        /// The component the derived uploader updates
        /// </summary>
        public abstract override OcpComponent ComponentType { get; set; }

        protected override void CreateOcpFirmwareManagerProxy(SessionID sessionID)
        {
            m_ocpFirmwareManagerProxy = new OKPFirmwareManagerProxy(sessionID);
        }

        protected override OcpStatus BeginOcpImageUpdate(byte[] data)
        {
            // Place the module in updating state
            // The mode the device is in decides which image OKPClient targets
            OKPFirmwareManagerProxy.OKP_DEVICE_MODE deviceMode = m_ocpFirmwareManagerProxy.StartOKPImageUpdate();
            StartedUpInBootloader = deviceMode == OKPFirmwareManagerProxy.OKP_DEVICE_MODE.OKP_BOOTLOADER_MODE;
            OcfHostInterface.LogInfo("Device {0}:{1} is in mode {2}", HostOrIpAddress, Port, deviceMode);

            return m_ocpFirmwareManagerProxy.BeginOKPComponentUpdate(ComponentType);
        }

        protected override int GetOcpFirmwareManagerState()
        {
            return (int)m_ocpFirmwareManagerProxy.GetState();
        }

        protected override bool AddOcpImageData(uint id, byte[] data)
        {
            return m_ocpFirmwareManagerProxy.AddOKPImageData(id, data);
        }

        protected override OcpStatus VerifyOcpImage(uint crc)
        {
            return m_ocpFirmwareManagerProxy.VerifyOKPImage(crc);
        }

        protected override void EndOcpImageData()
        {
            if (m_ocpFirmwareManagerProxy != null)
            {
                m_ocpFirmwareManagerProxy.EndOKPImageData();
                m_ocpFirmwareManagerProxy.Dispose();
                m_ocpFirmwareManagerProxy = null;
            }
        }

        protected override void CreateOcaFirmwareManagerProxy(OcaSessionID sessionID)
        {
            m_ocaFirmwareManagerProxy = new OKPOCAFirmwareManagerProxy(sessionID);
        }

        protected override OcaStatus BeginOcaImageUpdate(byte[] data)
        {
            // Place the module in updating state
            // The mode the device is in decides which image OKPClient targets
            OkpDeviceMode deviceMode = m_ocaFirmwareManagerProxy.StartOKPImageUpdate();
            StartedUpInBootloader = deviceMode == OkpDeviceMode.OKP_BOOTLOADER_MODE;
            OcfHostInterface.LogInfo("Device {0}:{1} is in mode {2}", HostOrIpAddress, Port, deviceMode);

            return m_ocaFirmwareManagerProxy.BeginOKPImageUpdate((OcaComponent)(ushort)(int)ComponentType);
        }

        protected override byte GetOcaFirmwareManagerState()
        {
            return (byte)m_ocaFirmwareManagerProxy.GetState();
        }

        protected override OcaStatus AddOcaImageData(OcaUint32 id, OcaBlob data)
        {
            return m_ocaFirmwareManagerProxy.AddImageData(id, data);
        }

        protected override OcaStatus VerifyOcaImage(OcaBlob crc)
        {
            return m_ocaFirmwareManagerProxy.VerifyImage(crc);
        }

        protected override void EndOcaImageData()
        {
            if (m_ocaFirmwareManagerProxy != null)
            {
                m_ocaFirmwareManagerProxy.EndOKPImageData();
                m_ocaFirmwareManagerProxy.Dispose();
                m_ocaFirmwareManagerProxy = null;
            }
        }

        /// <summary>
        /// Releases the proxies still held; End disposes and clears its proxy itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!Disposed && disposing)
            {
                if (m_ocaFirmwareManagerProxy != null)
                    m_ocaFirmwareManagerProxy.Dispose();
                if (m_ocpFirmwareManagerProxy != null)
                    m_ocpFirmwareManagerProxy.Dispose();
            }
            m_ocaFirmwareManagerProxy = null;
            m_ocpFirmwareManagerProxy = null;
            base.Dispose(disposing);
        }
    }
}
