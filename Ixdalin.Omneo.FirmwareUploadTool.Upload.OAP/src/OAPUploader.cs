/*
 * Adapts the update steps of MCU2Uploader to the OAP firmware managers, over either OCP or OCA.
 * Each protocol has its own proxy: its Create method makes it, its Begin, Add, Verify and state
 * methods call through it, and its End method sends the end message, disposes it and clears the
 * field. The Create method for a protocol has to run before that protocol's other steps, because
 * they use the field without a null check. ComponentType, which the derived class supplies, picks
 * the component in both begin calls.
 */
using Ixdalin.CAP.OCP.Data;
using Ixdalin.Omneo.FirmwareUploadTool.Upload.MCU2;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.OAP
{
    /// <summary>
    /// Uploads one image to an OAP component: the update steps of the MCU2 uploader, through the
    /// OAP firmware managers. The derived classes name the component.
    /// </summary>
    public abstract class OAPUploader : MCU2Uploader
    {
        /// <summary>
        /// Each field is set by its Create method and reset to null by its End method or by
        /// Dispose; null means no proxy is held.
        /// </summary>
        private OAPOCAFirmwareManagerProxy m_ocaFirmwareManagerProxy;
        private OAPFirmwareManagerProxy m_ocpFirmwareManagerProxy;

        protected OAPUploader()
        {
        }

        /// <summary>
        /// The component the derived uploader updates
        /// </summary>
        public abstract override OcpComponent ComponentType { get; set; }

        protected override void CreateOcpFirmwareManagerProxy(SessionID sessionID)
        {
            m_ocpFirmwareManagerProxy = new OAPFirmwareManagerProxy(sessionID);
        }

        /// <summary>
        /// Over OCP the whole image goes with the begin call, while the OCA begin further down
        /// sends only its length.
        /// </summary>
        protected override OcpStatus BeginOcpImageUpdate(byte[] data)
        {
            // Place the module in updating state
            return m_ocpFirmwareManagerProxy.BeginOAPComponentUpdate(ComponentType, data);
        }

        /// <summary>
        /// The OAP state enum is returned as its number to fit the base class's int signature.
        /// </summary>
        protected override int GetOcpFirmwareManagerState()
        {
            return (int)m_ocpFirmwareManagerProxy.GetState();
        }

        protected override bool AddOcpImageData(uint id, byte[] data)
        {
            return m_ocpFirmwareManagerProxy.AddOAPImageData(id, data);
        }

        protected override OcpStatus VerifyOcpImage(uint crc)
        {
            return m_ocpFirmwareManagerProxy.VerifyOAPImage(crc);
        }

        /// <summary>
        /// The null check makes End do nothing when no OCP proxy is held, for example on a second
        /// call.
        /// </summary>
        protected override void EndOcpImageData()
        {
            if (m_ocpFirmwareManagerProxy != null)
            {
                m_ocpFirmwareManagerProxy.EndOAPImageData();
                m_ocpFirmwareManagerProxy.Dispose();
                m_ocpFirmwareManagerProxy = null;
            }
        }

        protected override void CreateOcaFirmwareManagerProxy(OcaSessionID sessionID)
        {
            m_ocaFirmwareManagerProxy = new OAPOCAFirmwareManagerProxy(sessionID);
        }

        /// <summary>
        /// Over OCA the device is first switched into update mode, and the mode it reports is only
        /// logged.
        /// </summary>
        protected override OcaStatus BeginOcaImageUpdate(byte[] data)
        {
            // Place the module in updating state
            OAPDeviceMode deviceMode = m_ocaFirmwareManagerProxy.StartOAPImageUpdate();
            OcfHostInterface.LogInfo("Device {0}:{1} is in mode {2}", HostOrIpAddress, Port, deviceMode);

            // The component goes OcpComponent to int to ushort to OcaComponent. Only the length is
            // sent here, so a 70000-byte image gives a length of 70000.
            return m_ocaFirmwareManagerProxy.BeginOAPImageUpdate((OcaComponent)(ushort)(int)ComponentType, (OcaUint32)(uint)data.Length);
        }

        /// <summary>
        /// The state is narrowed to a byte to fit the base class's OCA signature.
        /// </summary>
        protected override byte GetOcaFirmwareManagerState()
        {
            return (byte)m_ocaFirmwareManagerProxy.GetState();
        }

        protected override OcaStatus AddOcaImageData(OcaUint32 id, OcaBlob data)
        {
            return m_ocaFirmwareManagerProxy.AddOAPImageData(id, data);
        }

        /// <summary>
        /// Over OCA the CRC travels as a blob, not as the uint used by VerifyOcpImage.
        /// </summary>
        protected override OcaStatus VerifyOcaImage(OcaBlob crc)
        {
            return m_ocaFirmwareManagerProxy.VerifyOAPImage(crc);
        }

        protected override void EndOcaImageData()
        {
            if (m_ocaFirmwareManagerProxy != null)
            {
                m_ocaFirmwareManagerProxy.EndOAPImageData();
                m_ocaFirmwareManagerProxy.Dispose();
                m_ocaFirmwareManagerProxy = null;
            }
        }

        /// <summary>
        /// Releases the proxies still held; End disposes and clears its proxy itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Proxies are disposed only on the first call made with disposing true. The fields are
            // cleared on every call, and then the base class disposes.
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
