namespace Ixdalin.Omneo.Arni.Interfaces.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ixdalin.Omneo.Arni.Interfaces.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Looks up a localized string similar to (.
        /// </summary>
        internal static string DeviceStateStart {
            get {
                return ResourceManager.GetString("DeviceStateStart", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to , .
        /// </summary>
        internal static string DeviceStateSeparator {
            get {
                return ResourceManager.GetString("DeviceStateSeparator", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ).
        /// </summary>
        internal static string DeviceStateEnd {
            get {
                return ResourceManager.GetString("DeviceStateEnd", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ARNI-E.
        /// </summary>
        internal static string DeviceEnterpriseSmall {
            get {
                return ResourceManager.GetString("DeviceEnterpriseSmall", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ARNI-E primary, shared.
        /// </summary>
        internal static string DeviceEnterprisePrimarySmall {
            get {
                return ResourceManager.GetString("DeviceEnterprisePrimarySmall", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ARNI-E secondary, shared.
        /// </summary>
        internal static string DeviceEnterpriseSecondarySmall {
            get {
                return ResourceManager.GetString("DeviceEnterpriseSecondarySmall", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ARNI-S.
        /// </summary>
        internal static string DeviceStandardSmall {
            get {
                return ResourceManager.GetString("DeviceStandardSmall", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ARNI-S primary, shared.
        /// </summary>
        internal static string DeviceStandardPrimarySmall {
            get {
                return ResourceManager.GetString("DeviceStandardPrimarySmall", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to ARNI-S secondary, shared.
        /// </summary>
        internal static string DeviceStandardSecondarySmall {
            get {
                return ResourceManager.GetString("DeviceStandardSecondarySmall", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to not connected.
        /// </summary>
        internal static string StateNotConnected {
            get {
                return ResourceManager.GetString("StateNotConnected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to connected.
        /// </summary>
        internal static string StateConnected {
            get {
                return ResourceManager.GetString("StateConnected", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to out of sync.
        /// </summary>
        internal static string StateOutOfSync {
            get {
                return ResourceManager.GetString("StateOutOfSync", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to locked.
        /// </summary>
        internal static string StateLocked {
            get {
                return ResourceManager.GetString("StateLocked", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to incompatible version.
        /// </summary>
        internal static string StateIncompatibleVersion {
            get {
                return ResourceManager.GetString("StateIncompatibleVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to error.
        /// </summary>
        internal static string StateError {
            get {
                return ResourceManager.GetString("StateError", resourceCulture);
            }
        }
    }
}
