namespace Ixdalin.Omneo.FirmwareUploadTool.Properties {
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixdalin.Omneo.FirmwareUploadTool.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware Upload Tool.
        /// </summary>
        internal static string ToolName {
            get {
                return ResourceManager.GetString("ToolName", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The Firmware Upload Tool is already running..
        /// </summary>
        internal static string AlreadyRunning {
            get {
                return ResourceManager.GetString("AlreadyRunning", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The Firmware Upload Console is already running. Close it before starting the Firmware Upload Tool..
        /// </summary>
        internal static string AlreadyRunningConsole {
            get {
                return ResourceManager.GetString("AlreadyRunningConsole", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select the network adapter.
        /// </summary>
        internal static string AdapterInterfaceWindowTitle {
            get {
                return ResourceManager.GetString("AdapterInterfaceWindowTitle", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Initializing windows.
        /// </summary>
        internal static string SplashStatusInitializingWindows {
            get {
                return ResourceManager.GetString("SplashStatusInitializingWindows", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Selecting the network adapter.
        /// </summary>
        internal static string SplashStatusInitializingNIC {
            get {
                return ResourceManager.GetString("SplashStatusInitializingNIC", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Initializing communication.
        /// </summary>
        internal static string SplashStatusInitializingCommunication {
            get {
                return ResourceManager.GetString("SplashStatusInitializingCommunication", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Searching for devices.
        /// </summary>
        internal static string SplashStatusDiscovering {
            get {
                return ResourceManager.GetString("SplashStatusDiscovering", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware file:.
        /// </summary>
        internal static string FirmwareFileLabel {
            get {
                return ResourceManager.GetString("FirmwareFileLabel", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Browse....
        /// </summary>
        internal static string BrowseButton {
            get {
                return ResourceManager.GetString("BrowseButton", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Start upload.
        /// </summary>
        internal static string UploadButton {
            get {
                return ResourceManager.GetString("UploadButton", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Firmware files (*.fw)|*.fw|All files (*.*)|*.*.
        /// </summary>
        internal static string FirmwareFileFilter {
            get {
                return ResourceManager.GetString("FirmwareFileFilter", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Device.
        /// </summary>
        internal static string ColumnDevice {
            get {
                return ResourceManager.GetString("ColumnDevice", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Address.
        /// </summary>
        internal static string ColumnAddress {
            get {
                return ResourceManager.GetString("ColumnAddress", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Component.
        /// </summary>
        internal static string ColumnComponent {
            get {
                return ResourceManager.GetString("ColumnComponent", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Current version.
        /// </summary>
        internal static string ColumnCurrentVersion {
            get {
                return ResourceManager.GetString("ColumnCurrentVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to New version.
        /// </summary>
        internal static string ColumnNewVersion {
            get {
                return ResourceManager.GetString("ColumnNewVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        internal static string ColumnStatus {
            get {
                return ResourceManager.GetString("ColumnStatus", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Progress.
        /// </summary>
        internal static string ColumnProgress {
            get {
                return ResourceManager.GetString("ColumnProgress", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Advanced mode.
        /// </summary>
        internal static string AdvancedMode {
            get {
                return ResourceManager.GetString("AdvancedMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The firmware file {0} cannot be read: {1}.
        /// </summary>
        internal static string FirmwareFileInvalid {
            get {
                return ResourceManager.GetString("FirmwareFileInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Select one or more devices and a firmware file first..
        /// </summary>
        internal static string NoDevicesSelected {
            get {
                return ResourceManager.GetString("NoDevicesSelected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Uploading.
        /// </summary>
        internal static string StatusUploading {
            get {
                return ResourceManager.GetString("StatusUploading", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Finished.
        /// </summary>
        internal static string StatusFinished {
            get {
                return ResourceManager.GetString("StatusFinished", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed.
        /// </summary>
        internal static string StatusFailed {
            get {
                return ResourceManager.GetString("StatusFailed", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Waiting.
        /// </summary>
        internal static string StatusWaiting {
            get {
                return ResourceManager.GetString("StatusWaiting", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to No uploader for component {0} on {1}.
        /// </summary>
        internal static string NoUploader {
            get {
                return ResourceManager.GetString("NoUploader", resourceCulture);
            }
        }
    }
}
