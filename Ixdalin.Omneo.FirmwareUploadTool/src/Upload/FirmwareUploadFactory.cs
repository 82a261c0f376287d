/*
 * Supplies the upload tool with its uploaders, its network interface choice and its modal
 * messages. A static table maps each component number to a delegate that builds a fresh uploader,
 * so CreateUploader hands out a new instance for each image, and the caller owns and disposes it.
 * The interface choice is passed on to NICSelector. ShowMessageBox moves onto the owner's UI
 * thread when needed and blocks its caller until the box has been closed.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;
using Ixdalin.CAP.OCP.Data;
using Ixdalin.Omneo.FirmwareUploadTool.Properties;
using Ixdalin.Omneo.FirmwareUploadTool.Upload.FpgaNIOS;
using Ixdalin.Omneo.FirmwareUploadTool.Upload.HostProcessor;
using Ixdalin.Omneo.FirmwareUploadTool.Upload.MCU2;
using Ixdalin.Omneo.FirmwareUploadTool.Upload.OAP;
using Ixdalin.Omneo.FirmwareUploadTool.Upload.OdinProcessor;
using Ixdalin.Omneo.FirmwareUploadTool.Upload.Okp;
using Ixdalin.Omneo.Gui;
using Ixdalin.Tools.FirmwareUpdate.ApplicationProcessorBootloaderUploadPlugin;
using Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload
{
    /// <summary>
    /// Creates what the main window needs: the network interface choice, the uploader for a
    /// component, and modal messages.
    /// </summary>
    public class FirmwareUploadFactory
    {
        /// <summary>
        /// The uploaders, one per component type
        /// </summary>
        private static readonly Dictionary<OcpComponent, Func<IFirmwareImageUploader>> s_uploaders = new Dictionary<OcpComponent, Func<IFirmwareImageUploader>>
        {
            [OcpComponent.ApplicationProcessorBootloader] = () => new ApplicationProcessorBootloaderUploader(),
            [OcpComponent.HOST_PROCESSOR] = () => new HostProcessorUploader(),
            [OcpComponent.OCP_COMPONENT_ODIN_PROCESSOR] = () => new OdinProcessorUploader(),
            [(OcpComponent)(ushort)Ixdalin.Omneo.DataTypes.OmneoComponent.GuiProcessor1] = () => new GuiProcessorUploader(),
            [(OcpComponent)(ushort)Ixdalin.Omneo.DataTypes.OmneoComponent.VIDEO_IO] = () => new VideoProcessorUploader(),
            [(OcpComponent)(ushort)Ixdalin.Omneo.DataTypes.OmneoComponent.ZYNQ] = () => new ZynqUploader(),
            [OcpComponent.OcpComponentDalrenexFpgaNios] = () => new NiosFPGA(),
            [OcpComponent.OcpComponentDalrenexBootLoader] = () => new NiosBootLoader(),
            [OcpComponent.OcpComponentDalrenexOsImage] = () => new NiosOSImage(),
            [OcpComponent.OcpComponentDalrenexFileSystemOrApplication] = () => new NiosFileSystemOrApplication(),
            [(OcpComponent)23] = () => new MCU2Uploader(),
            [OcpComponent.DECT] = () => new OAPDECTModule(),
            [OcpComponent.A8_1] = () => new OAPA8Module(),
            [OcpComponent.REBOOT] = () => new OAPReboot(),
            [OcpComponent.COMPONENT_OKPFPGA] = () => new OKPFPGA(),
            [OcpComponent.COMPONENT_OKPBOOTLOADER] = () => new OKPBootloader(),
            [OcpComponent.COMPONENT_OKPAPPLICATION] = () => new OKPClient(),
            [OcpComponent.COMPONENT_OKPREBOOT] = () => new OKPReboot(),
        };

        public FirmwareUploadFactory()
        {
        }

        /// <summary>
        /// Create the uploader for a component
        /// </summary>
        /// <param name="component">Component number of the image</param>
        /// <returns>The uploader, or null when no uploader handles the component</returns>
        public IFirmwareImageUploader CreateUploader(OcpComponent component)
        {
            // A lookup miss yields null rather than throwing, and the manager's RunUpload logs
            // that case and skips the image. Each hit calls the delegate again, so two images of
            // the same component get two separate uploaders that share no state.
            Func<IFirmwareImageUploader> create;
            return s_uploaders.TryGetValue(component, out create) ? create() : null;
        }

        /// <summary>
        /// Let the user choose the network interface
        /// </summary>
        public int GetNetworkInterfaceIndex(out String selectedIndexName, out String dnsSuffix, out UnicastIPAddressInformationCollection unicastAddresses)
        {
            // The out values are cleared first, so callers get empty strings and a null address
            // collection whenever the selector leaves these ref arguments unchanged.
            selectedIndexName = String.Empty;
            dnsSuffix = String.Empty;
            unicastAddresses = null;

            // Starts at 0 and is passed by ref, so 0 is returned if the selector does not set it.
            int selectedIndex = 0;
            // SelectNIC needs this ref argument, but its value is not read back here.
            Boolean unusedAllNetworkAdapterCheckBox = false;

            // The splash form and the window title from the resources go in; the index, name, DNS
            // suffix and unicast addresses come back through the ref arguments.
            NICSelector.SelectNIC(SplashScreen.SplashForm, Resources.AdapterInterfaceWindowTitle, null, true, false, ref selectedIndex,
                ref selectedIndexName, ref dnsSuffix, ref unusedAllNetworkAdapterCheckBox, ref unicastAddresses);

            return (selectedIndex);
        }

        /// <summary>
        /// Show a message in a modal window and do not continue until message box is closed
        /// </summary>
        /// <param name="owner">Owning form</param>
        /// <param name="text">Message</param>
        /// <param name="icon">Icon for message</param>
        public static void ShowMessageBox(Form owner, String text, MessageBoxIcon icon)
        {
            // Signalled once the box has been closed; the caller waits on it at the end, so the
            // method returns only after the user dismissed the message, whichever thread called
            // it.
            AutoResetEvent semaphore = new AutoResetEvent(false);

            if (owner != null && owner.InvokeRequired)
            {
                // From another thread the call is queued to the owner's UI thread. There the
                // recursive call finds InvokeRequired false and shows the box, and only then is
                // this outer event set, which releases this thread's WaitOne.
                owner.BeginInvoke(new MethodInvoker(() =>
                     {
                         ShowMessageBox(owner, text, icon);
                         semaphore.Set();
                     }));
            }
            else
            {
                // With no owner, or when already on the owner's UI thread, the box is shown
                // directly; MessageBox.Show is modal, so the event is set only after the user
                // closes it.
                MessageBox.Show(owner, text, Resources.ToolName, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1, 0);
                semaphore.Set();
            }

            // On the direct path the event is already set, so this returns at once.
            semaphore.WaitOne();
        }
    }
}
