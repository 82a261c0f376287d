using Ixdalin.CAP.OCP.Data;
using Oca.HostInterface.Interfaces;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;
using Oca.Ocf;
using Oca.Ocp1;
using Ixdalin.CAP.OCP;
using Ixdalin.CAP.OCP.Proxies;
using Ixdalin.Omneo.HostInterface.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using Ixdalin.Omneo.DataTypes;
using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.Helpers.Tftp;

namespace Ixdalin.Omneo.FirmwareUploadTool.Upload.FpgaNIOS
{
	/// <summary>
	/// Subclasses supply the component kind through ComponentType and the TFTP file name prefix
	/// through the constructor; the protocol is decided here at run time from the device's
	/// registration type.
	/// </summary>
	public abstract class NiosUploader : Ixdalin.Omneo.Helpers.BaseClass, IFirmwareUploadManagerUser
	{

		/// <summary>
		/// Static, so one value is shared by every uploader instance. In the OCP path Start stores
		/// the TFTP port chosen from the component's major version, and SendData passes whatever
		/// value is current to StartUsingServer. The OCA path never writes it.
		/// </summary>
		private static ushort m_portToUse = 0;

		/// <summary>
		/// Held per instance. It is written by discovery events for this device and cleared by
		/// Reset.
		/// </summary>
		private bool m_DeviceDiscovered = false;
		/// <summary>
		/// States run in the listed order up to VerifyingData. After verification FpgaNios goes to
		/// WaitForStateOperational and other components go to Resetting and then
		/// WaitingForResetFinished. WaitingForResetFinished can send the upload back to
		/// WaitForStateOperational, and WaitForStateOperational falls through to Resetting for
		/// NiosNtk20XCon and NiosNtk20X4. Only Finished ends the loop. The switch matches states by
		/// name, so declaration order carries no meaning.
		/// </summary>
		private enum UploadState
		{
			Idle,
			CheckParameters,
			Connecting,
			Starting,
			SendingData,
			WaitingForAllDataSent,
			VerifyingData,
			WaitForStateOperational,
			Finished,
			WaitingForResetFinished,
			Resetting
		}

		/// <summary>
		/// Current step. ExecuteUploadStep reads it once per call, and only the step methods move
		/// it on.
		/// </summary>
		private UploadState m_uploadState = UploadState.Idle;

		private const string OBJECT_NAME = "Nios1Nios2Uploader";

		private const string IMAGE_FILE_NAME_EXTENSION = ".dnt";

		private const double DATA_TRANSPORT_PROGRESS_PART = 0.9;

		/// <summary>
		/// All limits are in milliseconds. This one is 8 minutes for the firmware manager to report
		/// Allocated without Error once the device has been told where to fetch the image.
		/// </summary>
		private const int WAIT_UPDATING_TIME_OUT = 480000;

		/// <summary>
		/// 9 minutes for the device to become operational; WaitforOperational subtracts 360000 for
		/// NiosNtk20X4, leaving 180000 ms, or 3 minutes.
		/// </summary>
		private const int WAIT_OPERATIONAL_TIME_OUT = 540000;
		/// <summary>
		/// Used twice: by Reset for how long to wait for the old session to drop, and by
		/// WaitForResetFinished for how long to keep reconnecting. Reset clears the start time
		/// between the two, so each wait gets the full 8 minutes.
		/// </summary>
		private const int RESET_TIME_OUT = 480000;

		/// <summary>
		/// 5 minutes that WaitForResetFinished waits for discovery to announce the device again
		/// before the upload fails.
		/// </summary>
		private const int ETHERNET_CONNECTION_REMOVE_TIME_OUT = 300000;

		private string m_baseImageFileName;

		private bool m_useIpV6;

		private string m_hostOrIpAddress;

		private int m_port;

		private bool m_secure;

		/// <summary>
		/// Only one of the two session IDs is connected in an upload, chosen by m_registrationType.
		/// The connection-lost handlers set the matching one to invalid, which is what lets Reset
		/// move on.
		/// </summary>
		private Oca.Occ.DataTypes.Framework.OcaSessionID m_ocaSessionID;

		private Ixdalin.CAP.OCP.Data.SessionID m_ocpSessionID;

		private IPAddress m_localIPAddress;

		/// <summary>
		/// Image bytes from SetData. Start announces the length to the device and SendData
		/// registers the array with the TFTP server.
		/// </summary>
		public byte[] m_data;

		/// <summary>
		/// CRC from SetData, sent in VerifyData so the device can check the image it stored.
		/// </summary>
		private uint m_crc;

		private AutoResetEvent m_dataTransferFinished = new AutoResetEvent(false);

		/// <summary>
		/// True only between a successful StartUsingServer and the matching StopUsingServer in
		/// Finish or Dispose, so each successful start by this instance is matched by exactly one
		/// stop.
		/// </summary>
		private bool m_bTftpServerInUse;

		/// <summary>
		/// Per-host TFTP file name built in SendData. Finish and Dispose use it to remove the
		/// registration, and the TFTP event handlers use it to ignore events for other uploads'
		/// files.
		/// </summary>
		private string m_imageFileName;

		private TftpFinishedEventArgs.TftpFinishedState m_dataTransferFinishedState;

		/// <summary>
		/// OCA proxy, created in Start and again in WaitForResetFinished, and disposed in Reset,
		/// Finish and Dispose.
		/// </summary>
		private FpgaOCANIOSFirmwareManagerProxy m_firmwareManagerProxy;

		/// <summary>
		/// OCP counterpart of the proxy above, used when the registration type is the OCP service
		/// type.
		/// </summary>
		private FpgaNIOSFirmwareManagerProxy m_ocpFirmwareManagerProxy;

		/// <summary>
		/// Sticky failure flag. Each failing step sets it, and only Finish reads it, to choose
		/// between FailedToUpload and Uploaded.
		/// </summary>
		private bool m_bFailed;

		/// <summary>
		/// Last progress value sent by WaitforOperational. A new value is reported only when it
		/// differs, so repeated polls that land on the same rounded percentage raise no duplicate
		/// events.
		/// </summary>
		private double m_latestKnownProgressPercentage;

		/// <summary>
		/// Registration type and domain from the upload manager. The registration type picks the
		/// OCP or OCA branch in every step, and WaitForResetFinished refreshes both on each call.
		/// </summary>
		private string m_registrationType;
		private string m_domainName;

		/// <summary>
		/// DateTime.MinValue marks a timer that has not started; each wait starts its own timer on
		/// its first poll.
		/// </summary>
		private DateTime m_startResetTime = DateTime.MinValue;

		private DateTime m_startOperationalTime = DateTime.MinValue;

		private DateTime m_startEthernetCableRemovetime = DateTime.MinValue;

		private DateTime m_startWaitUpdatingTime = DateTime.MinValue;

		private DateTime m_startTransferTime = DateTime.MinValue;

		/// <summary>
		/// Component being uploaded. It picks the version index in Start, the progress curve and
		/// time window in WaitforOperational, and whether VerifyData goes to a reset.
		/// </summary>
		public abstract OcpComponent ComponentType { get; }

		public event EventHandler<UploadEventArgs> UploadStatus;

		public event EventHandler<ProgressEventArgs> UploadProgress;

		/// <summary>
		/// Set by SetFirmwareUploadManager before the first step; CheckParameters fails the upload
		/// if it is still null.
		/// </summary>
		private IFirmwareUploadManager m_firmwareUploadManager = null;

		/// <summary>
		/// Fixed at 50 for every instance; it depends on no state.
		/// </summary>
		public int MaximumConcurrentUploads
		{
			get
			{
				if (!Disposed)
				{
					return 50;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
		}

		/// <summary>
		/// This property and those below share one pattern: plain field access that throws
		/// ObjectDisposedException once the object is disposed.
		/// </summary>
		public bool UseIpV6
		{
			get
			{
				if (!Disposed)
				{
					return m_useIpV6;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
			set
			{
				if (!Disposed)
				{
					m_useIpV6 = value;
					return;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
		}

		/// <summary>
		/// Besides being the connect target, the address names the TFTP file and is matched against
		/// discovery events. WaitForResetFinished may replace it with the '_' or '-' variant that
		/// reconnected.
		/// </summary>
		public string HostOrIpAddress
		{
			get
			{
				if (!Disposed)
				{
					return m_hostOrIpAddress;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
			set
			{
				if (!Disposed)
				{
					m_hostOrIpAddress = value;
					return;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
		}

		/// <summary>
		/// WaitForResetFinished overwrites this with the port the upload manager now reports for
		/// the device.
		/// </summary>
		public int Port
		{
			get
			{
				if (!Disposed)
				{
					return m_port;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
			set
			{
				if (!Disposed)
				{
					m_port = value;
					return;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
		}

		public bool Secure
		{
			get
			{
				if (!Disposed)
				{
					return m_secure;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
			set
			{
				if (!Disposed)
				{
					m_secure = value;
					return;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
		}

		/// <summary>
		/// Local interface that SendData starts the TFTP server on.
		/// </summary>
		public IPAddress LocalIPAddress
		{
			get
			{
				if (!Disposed)
				{
					return m_localIPAddress;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
			set
			{
				if (!Disposed)
				{
					m_localIPAddress = value;
					return;
				}
				throw new ObjectDisposedException("Nios1Nios2Uploader");
			}
		}

		/// <summary>
		/// The prefix is joined in SendData with the host name, after dots and colons in the host
		/// name are changed to underscores, and with the .dnt extension.
		/// </summary>
		protected NiosUploader(string baseImageFileName)
		{
			m_baseImageFileName = baseImageFileName;
		}

		/// <summary>
		/// The int CRC is reinterpreted as uint with no range check, so -1 becomes 4294967295. The
		/// array reference is stored, not copied.
		/// </summary>
		public void SetData(byte[] data, int crc)
		{
			if (!Disposed)
			{
				m_data = data;
				m_crc = (uint)crc;
				return;
			}
			throw new ObjectDisposedException("Nios1Nios2Uploader");
		}

		/// <summary>
		/// Releases the OCA proxy, and the TFTP server and discovery handler of an upload stopped
		/// before Finished. The proxy reference is cleared even when disposing is false.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The finally block makes base.Dispose run even when releasing the proxy or the TFTP
			// server throws.
			try
			{
				if (!Disposed)
				{
					if (disposing && m_firmwareManagerProxy != null)
					{
						m_firmwareManagerProxy.Dispose();
					}
					// Same TFTP release as in Finish, for an upload abandoned before that step:
					// the file is removed first, then the handlers are detached and the server use
					// ends.
					if (disposing && m_bTftpServerInUse)
					{
						if (null != m_imageFileName)
						{
							TftpServerHelper.RemoveData(m_imageFileName);
						}
						TftpServerHelper.SessionFinished -= this.OnSessionFinished;
						TftpServerHelper.SessionProgress -= this.OnSessionProgress;
						TftpServerHelper.StopUsingServer();
						m_bTftpServerInUse = false;
					}
					if (disposing && m_firmwareUploadManager != null)
					{
						// Removing a new delegate instance works because delegate equality
						// compares target and method, so this detaches the handler added in the
						// Idle step.
						m_firmwareUploadManager.DeviceDiscovered -= new EventHandler<DiscoveredDeviceEventArgs>(OnDeviceDiscovered);
					}
					m_firmwareManagerProxy = null;
				}
			}
			finally
			{
				base.Dispose(disposing);
			}
		}

		/// <summary>
		/// Runs one state per call and returns true while more calls are needed. It returns false
		/// only from the Finished state, after Finish has run. Several states sleep for 5 or 10
		/// seconds, so a single call can block that long.
		/// </summary>
		public bool ExecuteUploadStep()
		{
			if (!Disposed)
			{
				bool result = true;
				switch (m_uploadState)
				{
					case UploadState.Idle:
						{


							// Both connection-lost handlers are attached before any connection is
							// made. When this instance's connection drops they mark its session
							// invalid, which is the event Reset waits for.
							OcpCommandHandlerController.Instance.ConnectionLost += this.OnOcpConnectionLost;
							OcaCommandHandlerController.Instance.ConnectionLost += this.OnOcaConnectionLost;

							// The registration type and domain must be known before Connecting,
							// because Connect and every later step choose OCP or OCA from
							// m_registrationType. The discovery subscription feeds
							// m_DeviceDiscovered for WaitForResetFinished.
							if (m_firmwareUploadManager != null)
							{
								m_registrationType = m_firmwareUploadManager.GetDeviceRegistrationType(HostOrIpAddress);
								m_domainName = m_firmwareUploadManager.GetDeviceDomainName(HostOrIpAddress);

								m_firmwareUploadManager.DeviceDiscovered += new EventHandler<DiscoveredDeviceEventArgs>(OnDeviceDiscovered);
							}

							m_uploadState = NiosUploader.UploadState.CheckParameters;
							break;
						}

					case UploadState.CheckParameters:
						CheckParameters();
						break;

					case UploadState.Connecting:
						Connect();
						break;

					case UploadState.Starting:
						Start();
						break;

					case UploadState.SendingData:
						SendData();
						break;

					case UploadState.WaitingForAllDataSent:
						WaitingForAllDataSent();
						break;

					case UploadState.VerifyingData:
						VerifyData();
						break;

					case UploadState.WaitForStateOperational:
						WaitforOperational();
						break;

					case UploadState.Resetting:
						Reset();
						break;

					case UploadState.WaitingForResetFinished:
						WaitForResetFinished();
						break;

					case UploadState.Finished:

						if (m_firmwareUploadManager != null)
						{
							// The discovery handler is detached before Finish, so late
							// announcements no longer touch the flag.
							m_firmwareUploadManager.DeviceDiscovered -= new EventHandler<DiscoveredDeviceEventArgs>(OnDeviceDiscovered);
						}

						Finish();
						result = false;
						break;

				}
				// A 1 ms pause yields the thread between steps when the caller runs them in a
				// tight loop.
				Thread.Sleep(1);
				return result;
			}
			throw new ObjectDisposedException("Nios1Nios2Uploader");
		}

		/// <summary>
		/// Added and removed announcements for this device set and clear the flag that
		/// WaitForResetFinished waits on. Reset clears the flag on each waiting poll, so only
		/// announcements that arrive after Reset's last waiting poll count.
		/// </summary>
		private void OnDeviceDiscovered(object sender, DiscoveredDeviceEventArgs e)
		{
			if (!Disposed && IsThisDevice(e))
			{
				if (e.Added)
				{
					OcfHostInterface.LogInfo("OnDeviceDiscovered Added {0} {1} {2} {3} {4}", e.Name, e.RegistrationType, e.DomainName, e.HostName, e.HostIpAddress);

					m_DeviceDiscovered = true;
				}
				else
				{
					OcfHostInterface.LogInfo("OnDeviceDiscovered Removed {0} {1} {2} {3} {4}", e.Name, e.RegistrationType, e.DomainName, e.HostName, e.HostIpAddress);

					m_DeviceDiscovered = false;
				}
			}
		}

		/// <summary>
		/// Matches on the exact IP string, on equal normalised host names, or on a host name that
		/// extends the own name with a domain. For example, own "dev_a." becomes "dev-a", and an
		/// announced "DEV-A.local." becomes "DEV-A.local", which starts with "dev-a." ignoring case
		/// and so matches. The length check stops an empty own name from matching every host that
		/// starts with a dot.
		/// </summary>
		private bool IsThisDevice(DiscoveredDeviceEventArgs e)
		{
			string own = Convert.ToString((object)HostOrIpAddress).Replace('_', '-').TrimEnd('.');
			string host = Convert.ToString((object)e.HostName).Replace('_', '-').TrimEnd('.');
			return String.Equals(Convert.ToString((object)e.HostIpAddress), HostOrIpAddress, StringComparison.OrdinalIgnoreCase)
				|| String.Equals(host, own, StringComparison.OrdinalIgnoreCase)
				|| (own.Length > 0 && host.StartsWith(own + ".", StringComparison.OrdinalIgnoreCase));
		}

		// a trick to acces to the reference of firmware upload manager as we need to get registration BEFORE connection.
		public void SetFirmwareUploadManager(IFirmwareUploadManager firmwareUploadManager)
		{
			OcfHostInterface.LogInfo("Setting firmwareupload manager");
			m_firmwareUploadManager = firmwareUploadManager;
		}

		/// <summary>
		/// Checks that image data exists and that a manager is linked. Only then is Uploading
		/// reported and Connecting entered. Nothing is connected yet, so a failure here leaves
		/// Finish with little more than the failure notification.
		/// </summary>
		private void CheckParameters()
		{
			bool readyForUpload = true;
			if (m_data == null || m_data.Length == 0)
			{
				OcfHostInterface.LogWarning("Warning: No data to be sent to {0}:{1} for component {2}", HostOrIpAddress, Port, ComponentType);
				readyForUpload = false;
			}

			if (readyForUpload)
			{
				if (m_firmwareUploadManager == null)
				{
					OcfHostInterface.LogWarning("No firmware upload manager available.");
					readyForUpload = false;
				}
			}

			if (readyForUpload)
			{
				NotifyUploadStatus(FirmwareUploadStatus.Uploading);
				m_uploadState = UploadState.Connecting;
			}
			else
			{
				m_bFailed = true;
				m_uploadState = UploadState.Finished;
			}
		}
		/// <summary>
		/// The OCP type is compared as a literal, while the two OCA types come from
		/// FirmwareUploadManagerHelpers. Any other value fails the upload, including null for a
		/// device the manager does not know.
		/// </summary>
		private void Connect()
		{
			if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
			{

				OcfHostInterface.LogInfo("Trying to make a{0} connection to {1}:{2}", ((Secure) ? " secure" : "n insecure"), HostOrIpAddress, Port);
				m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(HostOrIpAddress, (ushort)Port, Secure, false, null);

				if (m_ocpSessionID != Ixdalin.CAP.OCP.Data.SessionID.INVALID)
				{
					OcfHostInterface.LogInfo("Connected to {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);
					m_uploadState = NiosUploader.UploadState.Starting;
				}
				else
				{
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
				}
			}
			else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase) || FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase))
			{

				OcfHostInterface.LogInfo("Trying to make a{0} connection to {1}:{2}", ((Secure) ? " secure" : "n insecure"), HostOrIpAddress, Port);
				// OCA connects through the manager's service browser for the device's domain. The
				// 'as' cast yields null when the browser is not an Ocp1ServiceBrowser.
				// CheckParameters has already ensured that the manager is non-null here.
				OcaConnectParameters ocaConnectParameters = new Ocp1ConnectParameters(new OcaString(HostOrIpAddress),
					(OcaUint16)(ushort)Port,
					SocketNetworkProtocolType.TcpProtocol,
					m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_firmwareUploadManager.GetDeviceDomainName(HostOrIpAddress)) as Ocp1ServiceBrowser,
					new OcaString(HostOrIpAddress),
					new OcaBoolean(Secure),
					new OcaString(m_firmwareUploadManager.PskIdentity));
				m_ocaSessionID = OcaCommandHandlerController.Instance.Connect(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, ocaConnectParameters);
				if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != m_ocaSessionID)
				{
					OcfHostInterface.LogInfo("Connected to {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocaSessionID);
					m_uploadState = NiosUploader.UploadState.Starting;
				}
				else
				{
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
				}
			}
			else
			{
				OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
				m_bFailed = true;
				m_uploadState = NiosUploader.UploadState.Finished;
			}

		}
		/// <summary>
		/// Creates the protocol's firmware manager proxy and announces the image length to the
		/// device. Only the OCP path queries component versions and picks the TFTP port.
		/// </summary>
		private void Start()
		{
			if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
			{
				m_ocpFirmwareManagerProxy = new FpgaNIOSFirmwareManagerProxy(m_ocpSessionID);

				// Get the version of the component
				ReadOnlyCollection<OcpVersion> componentVersions = null;
				OcpStatus result = m_ocpFirmwareManagerProxy.GetComponentVersions(out componentVersions);

				if(result != OcpStatus.OK)
				{
					OcfHostInterface.LogError("Failed to get component version");
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
					return;
				}
				// The version list index depends on the component: entry 2 for FpgaNios and entry
				// 3 otherwise, so the device must report at least three or four versions. For
				// example, a major version of 5 at that index picks port 6869 below.
				int istart = ( ComponentType == OcpComponent.FpgaNios ) ? 2 : 3;

				uint major_fpga_version = componentVersions[istart].Major;
				uint minor_fpga_version = componentVersions[istart].Minor;
				uint build_fpga_version = componentVersions[istart].Build;

				// If major version is 4 or less then it expects 6701 port otherwise 6869 port.
				if (major_fpga_version <=4 )
				{
					m_portToUse = (ushort)6701;
				}
				else
				{
					m_portToUse = (ushort)6869;
				}

				OcfHostInterface.LogInfo("Major No of {0}:{1} ", ComponentType, major_fpga_version);

				OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}", ComponentType, HostOrIpAddress, Port);
				OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}", (OmneoComponent)(ushort)ComponentType, HostOrIpAddress, Port);
				// The device is told the image size before any data is offered. A non-OK status
				// fails the upload with the return code logged.
				result = m_ocpFirmwareManagerProxy.BeginNIOSImageUpdate(ComponentType, (ulong)m_data.Length);
				if (result == OcpStatus.OK)
				{
					m_uploadState = NiosUploader.UploadState.SendingData;
				}
				else
				{
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
					OcfHostInterface.LogError("Starting upload {0} on {1}:{2} failed (rc = {3})", ComponentType, HostOrIpAddress, Port, result);
				}


			}
			else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase) || FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase))
			{
				// No version query is made here, so m_portToUse keeps whatever the static field
				// already holds.
				m_firmwareManagerProxy = new FpgaOCANIOSFirmwareManagerProxy(m_ocaSessionID);

				OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}", ComponentType, HostOrIpAddress, Port);
				OcaStatus result = m_firmwareManagerProxy.BeginNiosImageUpdate((OcaComponent)(ushort)ComponentType, (OcaUint64)(uint)m_data.Length);
				if (result == OcaStatus.OK)
				{
					m_uploadState = NiosUploader.UploadState.SendingData;
				}
				else
				{
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
					OcfHostInterface.LogError("Error: Starting upload {0} on {1}:{2} failed", ComponentType, HostOrIpAddress, Port);
				}
			}
			else
			{
				OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
				m_bFailed = true;
				m_uploadState = NiosUploader.UploadState.Finished;
			}
		}
		/// <summary>
		/// Starts or joins the shared TFTP server, registers the image under a per-host name, and
		/// tells the device where to fetch it. Any failing stage leaves OK false and the upload
		/// finishes as failed.
		/// </summary>
		private void SendData()
		{
			// Handlers are attached and the in-use flag is set only when StartUsingServer
			// succeeds, so Finish ends only a server use this instance actually started.
			bool OK = TftpServerHelper.StartUsingServer(LocalIPAddress, 5, m_portToUse);
			if (OK)
			{
				TftpServerHelper.SessionProgress += this.OnSessionProgress;
				TftpServerHelper.SessionFinished += this.OnSessionFinished;

				m_bTftpServerInUse = true;
			}
			else
			{
				OcfHostInterface.LogError("Error: Uploading could not be started for {0} on {1}:{2}. TFTP server not available.", ComponentType, HostOrIpAddress, Port);
			}

			if (OK)
			{
				// For the prefix "nios_" and the host "dev.local", the file name becomes
				// "nios_dev_local.dnt", so concurrent uploads to different hosts register
				// different files.
				m_imageFileName = m_baseImageFileName + HostOrIpAddress.Replace('.', '_').Replace(':', '_') + NiosUploader.IMAGE_FILE_NAME_EXTENSION;
				OK = TftpServerHelper.AddData(m_imageFileName, m_data);
				OcfHostInterface.LogInfo("Registered file '{0}' in TFTP server", m_imageFileName);

			}

			if (OK)
			{
				OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}", ComponentType, HostOrIpAddress, Port);

				// The port and address are read back from the running server's endpoint and
				// wrapped for the OCA call; the OCP call below takes the endpoint directly.
				OcaUint16 oNumber;
				oNumber = (OcaUint16)(ushort)TftpServerHelper.ServerEndPoint.Port;

				OcaString IpString;
				IpString = new OcaString(TftpServerHelper.ServerEndPoint.Address.ToString());

				Ocp1NetworkAddress octetString = new Ocp1NetworkAddress(IpString, oNumber);

				OcaString imageFileName = new OcaString(m_imageFileName);

				if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
				{
					OcfHostInterface.LogInfo("Starting {0} upload to {1}:{2}", ComponentType, HostOrIpAddress, Port);

					OcpStatus result = m_ocpFirmwareManagerProxy.AddNIOSImageData(TftpServerHelper.ServerEndPoint, m_imageFileName);
					if (result != OcpStatus.OK)
					{
						OK = false;
						OcfHostInterface.LogError("Error: Uploading could not be started for {0} on {1}:{2}. Start request return code {3}", ComponentType, HostOrIpAddress, Port, result);
					}
				}
				else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase) || FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase))
				{
					OcaStatus result = m_firmwareManagerProxy.AddNiosImageData((OcaComponent)(ushort)ComponentType, octetString, imageFileName);
					if (result != OcaStatus.OK)
					{
						OK = false;
						OcfHostInterface.LogError("Error: Uploading could not be started for {0} on {1}:{2}. Start request return code {3}", ComponentType, HostOrIpAddress, Port, result);
					}
				}
				else
				{
					OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
				}
			}

			if (OK)
			{
				// The data transfer to the devices is not completed when we tell the NIOS upload manger that all data was sent, so skip step
				m_uploadState = NiosUploader.UploadState.WaitingForAllDataSent;
			}
			else
			{
				m_bFailed = true;
				m_uploadState = NiosUploader.UploadState.Finished;
			}
		}
		/// <summary>
		/// Polls the device's firmware manager state until it reports Allocated, which leads to
		/// VerifyingData, or until the session is lost or the 8-minute limit passes.
		/// </summary>
		private void WaitingForAllDataSent()
		{
			if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
			{
				// The timer starts on the first poll and is not reset later, so WaitforOperational
				// also measures its progress curve from this moment.
				if (DateTime.MinValue == m_startWaitUpdatingTime)
				{
					m_startWaitUpdatingTime = DateTime.Now;
				}

				// Check to see if it has been more than WAIT_UPDATING_TIME_OUT milliseconds since we started checkingup NIOS device state.
				// If so this process is considered to have time out and upgrade=failed. Else continue to check if device is in updating state
				DateTime nowMarker = DateTime.Now;
				// OCP folds the session check and the time limit into one test, so either failing
				// ends the upload with the same log line.
				if (OcpCommandHandlerController.Instance.IsSessionIDValid(m_ocpSessionID) &&
					((nowMarker - m_startWaitUpdatingTime).TotalMilliseconds <= WAIT_UPDATING_TIME_OUT))
				{

					FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState niosState = m_ocpFirmwareManagerProxy.GetState();

					// DataReceived is tested first, so a state with both DataReceived and
					// Allocated keeps waiting. A state that carries Error, or matches neither
					// test, changes nothing and is polled again on the next call until the time
					// limit. Each still-receiving poll sleeps 5 s, so at most about 96 such polls
					// fit in the 480000 ms.
					if ((FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.DataReceived & niosState) == FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.DataReceived &&
						(FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.Error & niosState) != FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.Error)
					{
						OcfHostInterface.LogInfo("Device state on {0}:{1} now {2}", HostOrIpAddress, Port, niosState);

						m_uploadState = NiosUploader.UploadState.WaitingForAllDataSent;
						Thread.Sleep(5000);
					}
					else if ((FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.Allocated & niosState) ==
						FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.Allocated &&
						(FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.Error & niosState) != FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.Error)
					{
						OcfHostInterface.LogInfo("Device state on {0}:{1} now {2}", HostOrIpAddress, Port, niosState);
						m_uploadState = NiosUploader.UploadState.VerifyingData;
					}

				}
				else
				{
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
					OcfHostInterface.LogError("Device not in updating state to upload {0} on {1}:{2}", ComponentType, HostOrIpAddress, Port);

				}

			}
			else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase) || FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase))
			{
				if (DateTime.MinValue == m_startWaitUpdatingTime)
				{
					m_startWaitUpdatingTime = DateTime.Now;
				}

				// Check to see if it has been more than WAIT_UPDATING_TIME_OUT milliseconds since we started checkingup NIOS device state.
				// If so this process is considered to have time out and upgrade=failed. Else continue to check if device is in updating state
				DateTime nowMarker = DateTime.Now;
				// OCA tests the session and the time limit separately, so the log tells an invalid
				// session apart from a timeout.
				if ((bool)OcaCommandHandlerController.Instance.IsSessionIDValid(m_ocaSessionID))
				{
					if ((nowMarker - m_startWaitUpdatingTime).TotalMilliseconds <= WAIT_UPDATING_TIME_OUT)
					{
						OcpNiosFirmwareManagerState niosState = m_firmwareManagerProxy.GetState();
						if ((OcpNiosFirmwareManagerState.DataReceived & niosState) == OcpNiosFirmwareManagerState.DataReceived &&
							(OcpNiosFirmwareManagerState.Error & niosState) != OcpNiosFirmwareManagerState.Error)
						{
							m_uploadState = NiosUploader.UploadState.WaitingForAllDataSent;
							Thread.Sleep(5000);
						}
						else if ((OcpNiosFirmwareManagerState.Allocated & niosState) == OcpNiosFirmwareManagerState.Allocated &&
							(OcpNiosFirmwareManagerState.Error & niosState) != OcpNiosFirmwareManagerState.Error)
						{
							OcfHostInterface.LogInfo("Device state on {0}:{1} now {2}", HostOrIpAddress, Port, niosState);
							m_uploadState = NiosUploader.UploadState.VerifyingData;
						}
					}
					else
					{
						m_bFailed = true;
						m_uploadState = NiosUploader.UploadState.Finished;
						OcfHostInterface.LogError("Error: Device not in updating state to upload {0} on {1}:{2}", ComponentType, HostOrIpAddress, Port);
					}
				}
				else
				{
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
					OcfHostInterface.LogError("Error: Device not in updating state to upload {0} on {1}:{2} : Invalid Session ID", ComponentType, HostOrIpAddress, Port);
				}
			}
			else
			{
				OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
				m_bFailed = true;
				m_uploadState = NiosUploader.UploadState.Finished;
			}
		}
		/// <summary>
		/// Asks the device to check the stored image against the CRC from SetData. On success,
		/// FpgaNios waits for operational state and other components go on to the reset.
		/// </summary>
		private void VerifyData()
		{
			if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
			{
				OcfHostInterface.LogInfo("Verifying {0} image on {1}:{2}", ComponentType, HostOrIpAddress, Port);

				OcpStatus result = m_ocpFirmwareManagerProxy.VerifyNIOSImage(m_crc);
				if (result != OcpStatus.OK)
				{
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
					OcfHostInterface.LogError("Error: Verification of {0} for {1} to {2}:{3} failed. Result = {4}", ComponentType, ComponentType, HostOrIpAddress, Port, result);
				}
				else if (ComponentType == OcpComponent.FpgaNios)
				{
					// as FPGA and NIOS uploaders can be chained (NIOS is used to transmit FGPA firmware),
					// we must not reset the device here if the NIOS component state is just upgraded.
					// the NIOS component will get the reset according to its FirmwareImageInfo (in FirmwareUploadManager)
					m_uploadState = NiosUploader.UploadState.WaitForStateOperational;
				}
				else
				{
					m_uploadState = NiosUploader.UploadState.Resetting;

				}
			}
			else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase) || FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase))
			{
				OcfHostInterface.LogInfo("Verifying {0} image on {1}:{2}", ComponentType, HostOrIpAddress, Port);

				// OCA takes the CRC wrapped in an OmneoCrc value, while OCP takes the raw uint.
				OmneoCrc crcBlob = new OmneoCrc((OcaUint32)m_crc);
				OcaStatus result = m_firmwareManagerProxy.VerifyNiosImage(crcBlob);
				if (result != OcaStatus.OK)
				{
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
					OcfHostInterface.LogError("Error: Verification of {0} for {1} to {2}:{3} failed. Result = {4}", ComponentType, ComponentType, HostOrIpAddress, Port, result);
				}
				else if (ComponentType == OcpComponent.FpgaNios)
				{
					// as FPGA and NIOS uploaders can be chained (NIOS is used to transmit FGPA firmware),
					// we must not reset the device here if the NIOS component state is just upgraded.
					// the NIOS component will get the reset according to its FirmwareImageInfo (in FirmwareUploadManager)
					m_uploadState = NiosUploader.UploadState.WaitForStateOperational;
				}
				else
				{
					m_uploadState = NiosUploader.UploadState.Resetting;

				}
			}
			else
			{
				OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
				m_bFailed = true;
				m_uploadState = NiosUploader.UploadState.Finished;
			}
		}
		/// <summary>
		/// Reports progress above 90% while the device finishes writing the image, and polls its
		/// firmware manager until the state shows it is operational, it fails, or the window ends.
		/// </summary>
		private void WaitforOperational()
		{
			DateTime now = DateTime.Now;

			double xtra_delay = 0;

			// Set only on first entry and never cleared, so a return here from
			// WaitForResetFinished continues the same window.
			if (m_startOperationalTime == DateTime.MinValue)
			{
				m_startOperationalTime = DateTime.Now;
			}

			// NiosNtk20X4 gets a shorter window: 540000 - 360000 = 180000 ms.
			if (OcpComponent.NiosNtk20X4 == ComponentType)
			{
				xtra_delay = 360000;
			}

			if ((now - m_startWaitUpdatingTime).TotalMilliseconds <= (WAIT_OPERATIONAL_TIME_OUT - xtra_delay))      // Update percentage till the WAIT_OPERATIONAL_TIME_OUT is reached,  similar to what is done in OCA.
			{                                                                                                       // This is needed when component is in updating state till new image is verified in flash.
																													// This task managed by OCP FIRMWARE_BROKER_TCP_COMMEX_FIRMWARE_MGR_TASK, hence needs to wait till operational

				double currentwait = (now - m_startWaitUpdatingTime).TotalMilliseconds;

				double latestKnownProgressPercentage = 0.0;
				// FpgaNios and NiosNtk20X2 reach 100 at half the window. With no extra delay,
				// 135000 ms since m_startWaitUpdatingTime gives 9.999... x 0.5, which rounds to 5,
				// so 95 is reported. From 270000 ms on, the capped 9.999... rounds to 10, giving
				// 100.
				if (OcpComponent.FpgaNios == ComponentType || OcpComponent.NiosNtk20X2 == ComponentType)
				{

					latestKnownProgressPercentage = Math.Round(Math.Min(9.999999999999998 * ((double)(now - m_startWaitUpdatingTime).TotalMilliseconds / ((double)(WAIT_OPERATIONAL_TIME_OUT - xtra_delay) / 2.0)), 9.999999999999998), 0) + 90.0;

				}
				else if (OcpComponent.NiosNtk20XCon == ComponentType || OcpComponent.NiosNtk20X4 == ComponentType)
				{
					latestKnownProgressPercentage = Math.Round(Math.Min(9.499999999999998 * ((double)(now - m_startWaitUpdatingTime).TotalMilliseconds / ((double)(WAIT_OPERATIONAL_TIME_OUT - xtra_delay) / 1.5)), 9.499999999999998), 0) + 90.0;
				}

				if (latestKnownProgressPercentage != m_latestKnownProgressPercentage)
				{
					m_latestKnownProgressPercentage = latestKnownProgressPercentage;
					NotifyUploadProgress(latestKnownProgressPercentage);
				}

			}

			// This second window is measured from m_startOperationalTime, the first entry into
			// this state, while the progress curve above uses the earlier start of
			// WaitingForAllDataSent.
			if ((now - m_startOperationalTime).TotalMilliseconds <= (WAIT_OPERATIONAL_TIME_OUT - xtra_delay))
			{

				if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
				{

					FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState niosState = m_ocpFirmwareManagerProxy.GetState();
					// A state of 0 or exactly Disabled counts as restarted and operational. An
					// exact Error state fails the upload only for FpgaNios. Any other state sleeps
					// 10 s and is polled again.
					if (0 == (int)niosState ||
						FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.Disabled == niosState)
					{
						m_uploadState = NiosUploader.UploadState.Finished;
						OcfHostInterface.LogInfo("Device on {0}:{1} restarted correctly", HostOrIpAddress, Port);
					}
					else if (OcpComponent.FpgaNios == ComponentType &&
						niosState == FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.Error)
					{

						m_bFailed = true;
						m_uploadState = NiosUploader.UploadState.Finished;
					}
					else
					{
						Thread.Sleep(10000);
					}
				}
				else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase) || FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase))
				{

					OcpNiosFirmwareManagerState niosState = m_firmwareManagerProxy.GetState();
					if (0 == (int)niosState ||
						OcpNiosFirmwareManagerState.Disabled == niosState)
					{
						m_uploadState = NiosUploader.UploadState.Finished;
						OcfHostInterface.LogInfo("Device on {0}:{1} restarted correctly", HostOrIpAddress, Port);
					}
					else if (OcpComponent.FpgaNios == ComponentType &&
						niosState == OcpNiosFirmwareManagerState.Error)
					{

						m_bFailed = true;
						m_uploadState = NiosUploader.UploadState.Finished;
					}
					else
					{
						Thread.Sleep(10000);
					}
				}
				else
				{
					OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
				}

			}
			else
			{
				// Once the window has elapsed, only NiosNtk20XCon and NiosNtk20X4 move on to
				// Resetting. Every other component finishes as failed.
				if (OcpComponent.NiosNtk20XCon == ComponentType || OcpComponent.NiosNtk20X4 == ComponentType)
				{
					m_uploadState = NiosUploader.UploadState.Resetting;
				}
				else
				{
					OcfHostInterface.LogError("Error: Device {0} on {1}:{2} did not become operational", ComponentType, HostOrIpAddress, Port);
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
				}
			}
		}
		/// <summary>
		/// While the session is still valid, this step only sleeps and stays in Resetting. Teardown
		/// runs after a connection-lost handler has set the session ID to invalid, which happens
		/// when the device drops the link as it restarts, or once RESET_TIME_OUT has passed.
		/// </summary>
		private void Reset()
		{
			if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase) || FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase))
			{
				// ResetWaitTimedOut is reached only while the session is still valid, so its timer
				// starts on the first such poll. Each waiting poll sleeps 10 s and clears the
				// discovered flag, so WaitForResetFinished needs a fresh Added announcement.
				if (m_ocaSessionID != Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid && !ResetWaitTimedOut())
				{
					System.Threading.Thread.Sleep(10000);
					m_DeviceDiscovered = false;
					return;
				}
			}
			else if ("_ocp._tcp.".Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase))
			{
				if (m_ocpSessionID != Ixdalin.CAP.OCP.Data.SessionID.INVALID && !ResetWaitTimedOut())
				{
					System.Threading.Thread.Sleep(10000);
					m_DeviceDiscovered = false;
					return;
				}
			}

			// Teardown ends the image update on whichever proxy exists, then disposes it, then
			// disconnects any session ID that is not yet invalid and marks it invalid.
			if (null != m_firmwareManagerProxy)
			{
				OcfHostInterface.LogInfo("Resetting device on {0}:{1}", HostOrIpAddress, Port);
				m_firmwareManagerProxy.EndNiosImageData();
			}

			if (null != m_firmwareManagerProxy)
			{
				m_firmwareManagerProxy.Dispose();
				m_firmwareManagerProxy = null;
			}

			if (null != m_ocpFirmwareManagerProxy)
			{
				OcfHostInterface.LogInfo("Resetting device on {0}:{1}", HostOrIpAddress, Port);
				m_ocpFirmwareManagerProxy.EndNIOSImageData();
			}

			if (null != m_ocpFirmwareManagerProxy)
			{
				m_ocpFirmwareManagerProxy.Dispose();
				m_ocpFirmwareManagerProxy = null;
			}

			if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != m_ocaSessionID)
			{
				OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
				m_ocaSessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
			}

			if (Ixdalin.CAP.OCP.Data.SessionID.INVALID != m_ocpSessionID)
			{
				OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
				m_ocpSessionID = Ixdalin.CAP.OCP.Data.SessionID.INVALID;
			}

			// Reconfirmation is requested only when the manager returns a non-empty registration
			// type and domain for the device.
			if (m_firmwareUploadManager != null)
			{
				string registrationType = m_firmwareUploadManager.GetDeviceRegistrationType(HostOrIpAddress);
				string domainName = m_firmwareUploadManager.GetDeviceDomainName(HostOrIpAddress);
				OcfHostInterface.LogInfo("Reconfirm service with information _{0}_{1}_{2}", HostOrIpAddress, registrationType, domainName);
				if (!String.IsNullOrEmpty(registrationType) && !String.IsNullOrEmpty(domainName))
				{
					m_firmwareUploadManager.ReconfirmService(HostOrIpAddress, registrationType, domainName);
				}
			}
			else
			{
				OcfHostInterface.LogInfo("firmware upload manager not available to reconfirm");
			}

			// The state moves on only after every proxy and session held by this instance has been
			// released. WaitForResetFinished starts its own RESET_TIME_OUT.
			m_startResetTime = DateTime.MinValue;
			m_uploadState = NiosUploader.UploadState.WaitingForResetFinished;
		}

		/// <summary>
		/// Starts the wait for the device to drop its session on the first call; true once
		/// RESET_TIME_OUT has passed since then.
		/// </summary>
		private bool ResetWaitTimedOut()
		{
			if (m_startResetTime == DateTime.MinValue)
			{
				m_startResetTime = DateTime.Now;
			}
			// With RESET_TIME_OUT at 480000, a first call at t = 0 returns false until more than
			// 480000 ms have passed, that is, from just past 8 minutes.
			return (DateTime.Now - m_startResetTime).TotalMilliseconds > RESET_TIME_OUT;
		}

		private void Update_ProgressStatus()
		{
			DateTime now = DateTime.Now;

			double xtra_delay = 0;

			if (OcpComponent.NiosNtk20X4 == ComponentType)
			{
				xtra_delay = 360000;
			}

			double currentwait = (now - m_startWaitUpdatingTime).TotalMilliseconds;
			double latestKnownProgressPercentage = 0.0;

			if (OcpComponent.NiosNtk20XCon == ComponentType ||
				OcpComponent.NiosNtk20X4 == ComponentType)
			{
				if (currentwait < (WAIT_OPERATIONAL_TIME_OUT - xtra_delay))
				{
					latestKnownProgressPercentage = ProgressCalculator.CalculateAsymptoticProgress(DATA_TRANSPORT_PROGRESS_PART, 94.1, currentwait, (WAIT_OPERATIONAL_TIME_OUT - xtra_delay));
				}

			}

			if (latestKnownProgressPercentage != m_latestKnownProgressPercentage)
			{
				m_latestKnownProgressPercentage = latestKnownProgressPercentage;
				NotifyUploadProgress(latestKnownProgressPercentage);
			}
		}

		/// <summary>
		/// Waits for the restarted device to be rediscovered, then reconnects with the current
		/// registration type, port and name variants. It finishes when the firmware manager reports
		/// an idle or disabled state, and returns to WaitForStateOperational otherwise.
		/// </summary>
		private void WaitForResetFinished()
		{

			bool bSufix = false;
			string sufix = null;


			// Get information again from UploadManager.
			// Once successfully uploaded, UploadManager gets reconfirmation and has updated registration types, domain and other informaion.
			// Since entire process is in single thread, device registration type, hostname and domain has not been changed when reaching this code.
			//


			m_registrationType = m_firmwareUploadManager.GetDeviceRegistrationType(HostOrIpAddress);
			m_domainName = m_firmwareUploadManager.GetDeviceDomainName(HostOrIpAddress);

			// m_DeviceDiscovered is per instance and only follows discovery events for this
			// device.
			if (!m_DeviceDiscovered)
			{
				// The timer starts at the first poll without discovery, and the upload fails
				// 300000 ms later. It is not reset when the device appears, so a later spell
				// without discovery continues the same count.
				if (m_startEthernetCableRemovetime == DateTime.MinValue)
				{
					m_startEthernetCableRemovetime = DateTime.Now;
				}

				// Check to see if it has been more than ETHERNET_CONNECTION_REMOVE_TIME_OUT milliseconds since we started checking
				// for disconnect. If so this wait process is considered to have time out.
				// Else continue the wait process.
				DateTime nowMarker = DateTime.Now;
				if ((nowMarker - m_startEthernetCableRemovetime).TotalMilliseconds >= ETHERNET_CONNECTION_REMOVE_TIME_OUT)
				{

					OcfHostInterface.LogError(" ETHERNET REMOVE TOMEOUT : Failed", m_registrationType, HostOrIpAddress, Port);

					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
				}
				Thread.Sleep(5000);
			}
			else
				if ("_ocp._tcp.".Equals(m_registrationType, StringComparison.OrdinalIgnoreCase))
			{
				// Reset cleared m_startResetTime, so this timer starts at the first poll that sees
				// the device rediscovered.
				if (m_startResetTime == DateTime.MinValue)
				{
					m_startResetTime = DateTime.Now;
				}
				// [ONOOO-6228] this port needs to be initialized correctly.
				ushort new_port = m_firmwareUploadManager.GetDevicePort(m_hostOrIpAddress);
				Port = new_port; // default port always 20000, whereas the real port could be different on a device.

				// Check to see if it has been more than RESET_TIME_OUT milliseconds since we started checking for restart.
				// If so this wait process is considered to have timeout.
				// Else continue the wait process.
				DateTime nowMarker = DateTime.Now;
				if ((nowMarker - m_startResetTime).TotalMilliseconds <= RESET_TIME_OUT)
				{
					// Up to three attempts: the name as it is, then with '_' replaced by '-', then
					// with '-' replaced by '_'. For "dev_a-1" the tries are "dev_a-1", "dev-a-1"
					// and "dev_a_1".
					m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(HostOrIpAddress, (ushort)Port, Secure, false, null);

					if (Ixdalin.CAP.OCP.Data.SessionID.INVALID == m_ocpSessionID)
					{
						sufix = HostOrIpAddress.Replace('_', '-');
						m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(sufix, (ushort)Port, Secure, false, null);
						bSufix = true;
					}

					if (Ixdalin.CAP.OCP.Data.SessionID.INVALID == m_ocpSessionID)
					{
						sufix = HostOrIpAddress.Replace('-', '_');
						m_ocpSessionID = OcpCommandHandlerController.Instance.Connect(sufix, (ushort)Port, Secure, false, null);
						bSufix = true;
					}

					if (Ixdalin.CAP.OCP.Data.SessionID.INVALID != m_ocpSessionID)
					{
						m_ocpFirmwareManagerProxy = new FpgaNIOSFirmwareManagerProxy(m_ocpSessionID);

						FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState niosState = m_ocpFirmwareManagerProxy.GetState();
						// A restarted device reports state 0 or Disabled. In that case the variant
						// that connected, if it was not the first, becomes HostOrIpAddress, and
						// 100% is reported before Finished. Any other state sends the upload back
						// to WaitForStateOperational after 10 s.
						if (0 == (int)niosState ||
							FpgaNIOSFirmwareManagerProxy.OcpNiosFirmwareManagerState.Disabled == niosState)
						{

							if (bSufix)
								HostOrIpAddress = sufix;

							NotifyUploadProgress(100);
							m_uploadState = NiosUploader.UploadState.Finished;
							OcfHostInterface.LogInfo("Device on {0}:{1} restarted correctly", HostOrIpAddress, Port);
						}
						else
						{
							Thread.Sleep(10000);
							m_uploadState = NiosUploader.UploadState.WaitForStateOperational;
						}
					}
					else
					{
						// A failed round clears the proxy and the session, so the next call
						// retries from scratch until RESET_TIME_OUT passes.
						if (null != m_firmwareManagerProxy)
						{
							m_firmwareManagerProxy.Dispose();
							m_firmwareManagerProxy = null;
						}
						OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
						m_ocpSessionID = Ixdalin.CAP.OCP.Data.SessionID.INVALID;
					}

				}
				else
				{
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
					OcfHostInterface.LogError("Error: OCP : Could not reconnect after upload {0} on {1}:{2}", ComponentType, HostOrIpAddress, Port);
				}
			}

			else if (FirmwareUploadManagerHelpers.REG_TYPE_OCA.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase) || FirmwareUploadManagerHelpers.REG_TYPE_OCA_SEC.Equals(this.m_registrationType, StringComparison.OrdinalIgnoreCase))
			{
				// Check to see if it has been more than RESET_TIME_OUT milliseconds since we started checkingup NIOS device state.
				// If so this process is considered to have time out and upgrade=failed. Else continue to check if device is in operational state
				if (m_startResetTime == DateTime.MinValue)
				{
					m_startResetTime = DateTime.Now;
				}
				DateTime nowMarker = DateTime.Now;
				if ((nowMarker - m_startResetTime).TotalMilliseconds <= RESET_TIME_OUT)
				{
					// Without a manager the connect uses no service browser and the host's default
					// PSK identity.
					OmneoServiceBrowser serviceBrowser = null;
					string pskIdentity = OmneoHostInterface.DefaultPskIdentity;
					if (m_firmwareUploadManager != null)
					{
						serviceBrowser = m_firmwareUploadManager.GetServiceBrowser(m_registrationType, m_domainName) as OmneoServiceBrowser;
						pskIdentity = m_firmwareUploadManager.PskIdentity;
					}
					else
					{
						OcfHostInterface.LogWarning("Firmware manager == NULL");
					}
					// The retries below vary only the connect target; the fifth argument keeps the
					// original HostOrIpAddress in every attempt.
					OcaConnectParameters ocaConnectParameters = new Ocp1ConnectParameters(new OcaString(HostOrIpAddress),
						(OcaUint16)(ushort)Port,
						SocketNetworkProtocolType.TcpProtocol,
						serviceBrowser,
						new OcaString(HostOrIpAddress),
						new OcaBoolean(Secure),
						new OcaString(pskIdentity));
					m_ocaSessionID = OcaCommandHandlerController.Instance.Connect(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, ocaConnectParameters);
					if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid == m_ocaSessionID)
					{
						sufix = HostOrIpAddress.Replace('_', '-');
						ocaConnectParameters = new Ocp1ConnectParameters(new OcaString(sufix),
							(OcaUint16)(ushort)Port,
							SocketNetworkProtocolType.TcpProtocol,
							serviceBrowser,
							new OcaString(HostOrIpAddress),
							new OcaBoolean(Secure),
							new OcaString(pskIdentity));
						m_ocaSessionID = OcaCommandHandlerController.Instance.Connect(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, ocaConnectParameters);
						bSufix = true;
					}
					if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid == m_ocaSessionID)
					{
						sufix = HostOrIpAddress.Replace('-', '_');
						ocaConnectParameters = new Ocp1ConnectParameters(new OcaString(sufix),
							(OcaUint16)(ushort)Port,
							SocketNetworkProtocolType.TcpProtocol,
							serviceBrowser,
							new OcaString(HostOrIpAddress),
							new OcaBoolean(Secure),
							new OcaString(pskIdentity));
						m_ocaSessionID = OcaCommandHandlerController.Instance.Connect(FirmwareUploadManagerHelpers.FWUT_OCA_NETWORK_ONO, ocaConnectParameters);
						bSufix = true;
					}
					if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != m_ocaSessionID)
					{
						m_firmwareManagerProxy = new FpgaOCANIOSFirmwareManagerProxy(m_ocaSessionID);

						OcpNiosFirmwareManagerState niosState = m_firmwareManagerProxy.GetState();
						if (0 == (int)niosState ||
							OcpNiosFirmwareManagerState.Disabled == niosState)
						{
							if (bSufix)
							{
								HostOrIpAddress = sufix;
							}

							NotifyUploadProgress(100);
							m_uploadState = NiosUploader.UploadState.Finished;
							OcfHostInterface.LogInfo("Device on {0}:{1} restarted correctly", HostOrIpAddress, Port);
						}
						else
						{
							Thread.Sleep(10000);
							m_uploadState = NiosUploader.UploadState.WaitForStateOperational;
						}
					}
					else
					{
						if (null != m_firmwareManagerProxy)
						{
							m_firmwareManagerProxy.Dispose();
							m_firmwareManagerProxy = null;
						}
						OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
						m_ocaSessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
						// In OCA the port is refreshed only after a failed round, so the next
						// attempt uses the manager's current value.
						if (m_firmwareUploadManager != null)
						{
							ushort port = m_firmwareUploadManager.GetDevicePort(m_hostOrIpAddress);
							Port = port;
						}
					}
				}
				else
				{
					m_bFailed = true;
					m_uploadState = NiosUploader.UploadState.Finished;
					OcfHostInterface.LogError("Error: OCA : Could not reconnect after upload {0} on {1}:{2}", ComponentType, HostOrIpAddress, Port);
				}
			}
			else
			{
				OcfHostInterface.LogError("Unknown registration type {0} on {1}:{2}", m_registrationType, HostOrIpAddress, Port);
				m_bFailed = true;
				m_uploadState = NiosUploader.UploadState.Finished;
			}
		}
		/// <summary>
		/// Releases everything whatever the outcome: the TFTP file first, then the shared server
		/// use, then the OCA and OCP proxies and sessions. Only then is the result reported, so
		/// UploadStatus handlers run after the uploader has let go of its resources. A successful
		/// upload also reports 100% progress.
		/// </summary>
		private void Finish()
		{
			if (null != m_imageFileName)
			{
				TftpServerHelper.RemoveData(m_imageFileName);

				OcfHostInterface.LogInfo("Removed file '{0}' from TFTP server", m_imageFileName);
			}
			if (m_bTftpServerInUse)
			{
				TftpServerHelper.SessionFinished -= this.OnSessionFinished;
				TftpServerHelper.SessionProgress -= this.OnSessionProgress;

				TftpServerHelper.StopUsingServer();
				m_bTftpServerInUse = false;
			}

			if (null != m_firmwareManagerProxy)
			{
				m_firmwareManagerProxy.Dispose();
				m_firmwareManagerProxy = null;
			}

			if (Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid != m_ocaSessionID)
			{
				OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
				m_ocaSessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
			}

			if (null != m_ocpFirmwareManagerProxy)
			{
				m_ocpFirmwareManagerProxy.Dispose();
				m_ocpFirmwareManagerProxy = null;
			}

			if (Ixdalin.CAP.OCP.Data.SessionID.INVALID != m_ocpSessionID)
			{
				OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
				m_ocpSessionID = Ixdalin.CAP.OCP.Data.SessionID.INVALID;
			}

            if (m_bFailed)
            {
                NotifyUploadStatus(FirmwareUploadStatus.FailedToUpload);
            }
            else
            {
                NotifyUploadStatus(FirmwareUploadStatus.Uploaded);
                NotifyUploadProgress(100);
            }
		}
		/// <summary>
		/// Both notifiers raise their event synchronously on the thread running the step. They pass
		/// the component, address and port as they are at that moment, so after a reconnect through
		/// a name variant the new address is reported.
		/// </summary>
		private void NotifyUploadStatus(FirmwareUploadStatus status)
		{
			if (UploadStatus != null)
			{
				UploadStatus(this, new UploadEventArgs(ComponentType, HostOrIpAddress, Port, status));
			}
		}
		private void NotifyUploadProgress(double progress)
		{
			if (UploadProgress != null)
			{
				UploadProgress(this, new ProgressEventArgs(ComponentType, HostOrIpAddress, Port, progress));
			}
		}

		/// <summary>
		/// Forwards TFTP progress only for this upload's file and only below 99, leaving 100 to the
		/// completion steps.
		/// </summary>
		private void OnSessionProgress(object sender, TftpProgressEventArgs e)
		{
			if (e.FileName.Equals(m_imageFileName))
			{
				if (e.Progress < 99)
				{
					NotifyUploadProgress(e.Progress);
				}

			}
		}

		/// <summary>
		/// Records the transfer outcome and signals m_dataTransferFinished, for this upload's file
		/// only. If Set returns false, this is logged rather than thrown.
		/// </summary>
		private void OnSessionFinished(object sender, TftpFinishedEventArgs e)
		{
			if (e.FileName.Equals(m_imageFileName))
			{
				m_dataTransferFinishedState = e.State;
				if (!m_dataTransferFinished.Set())
				{
					OcfHostInterface.LogInfo("The data transfer finished event could not be signalled");
				}
			}
		}

		/// <summary>
		/// The controller's event reaches every subscribed uploader, so each one compares the lost
		/// session with its own ID. On a match it disconnects and marks the ID invalid, which is
		/// the condition Reset polls for.
		/// </summary>
		private void OnOcaConnectionLost(object sender, Oca.Ocf.ConnectionLostEventArgs e)
		{
			if (m_ocaSessionID == e.SessionID)
			{
				OcfHostInterface.LogInfo("OCA connection lost for {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocaSessionID);
				OcaCommandHandlerController.Instance.Disconnect(m_ocaSessionID);
				m_ocaSessionID = Oca.Occ.DataTypes.Framework.OcaSessionID.Invalid;
			}
		}

		private void OnOcpConnectionLost(object sender, Ixdalin.CAP.OCP.ConnectionLostEventArgs e)
		{
			if (m_ocpSessionID == e.SessionID)
			{
				OcfHostInterface.LogInfo("OCP connection lost for {0}:{1} (session = {2})", HostOrIpAddress, Port, m_ocpSessionID);

				OcpCommandHandlerController.Instance.Disconnect(m_ocpSessionID);
				m_ocpSessionID = Ixdalin.CAP.OCP.Data.SessionID.INVALID;
			}
		}
	}
}
