using System;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Management;

namespace Oca.Occ.ControlClasses.Managers
{
    /// <summary>
    /// The OcaDeviceManager defines basic device properties, operational state and methods.
    /// <p>
    /// The OcaDeviceManager and OcaNetworkManager together provide a place to store all attributes
    /// that identify the device in human language. The OcaDeviceManager also has methods and states
    /// and properties that contribute to application-level device management.
    /// </p>
    /// </summary>
    public class OcaDeviceManager : OcaManager, IDisposable
    {
        /// <summary>
        /// The ONo of the device manager object.
        /// </summary>
        public static OcaONo ObjectNumber
        {
            get
            {
                // Taken from the native constant table, so the managed and native sides always use
                // the same object number for the device manager.
                return (global::Oca.Occ.DataTypes.Framework.OcaONo)global::OcaNative.OcaBase.OCA_OBJ_DEVICE_MANAGER;
            }
        }

        #region Methods

        /// <summary>
        /// The length of the reset request key, which must be 16.
        /// </summary>
        public static unsafe OcaUint16 ResetKeyLength
        {
            get
            {
                // Fixed at 16 and independent of any instance. Code that builds or checks a reset
                // key should size it from this value.
                return (OcaUint16)(ushort)16;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents the model GUID property of the device.
        /// This property is read only.
        /// </summary>
        public unsafe static OcaPropertyDescriptor ModelGUIDPropertyDescriptor
        {
            get
            {
                // Like the other descriptor getters here, this returns a constant defined on the
                // native side, so managed and native code identify the property the same way.
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_MODEL_GUID;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents the serial number property of the device.  This property is read only.
        /// </summary>
        public unsafe static OcaPropertyDescriptor SerialNumberPropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_SERIAL_NUMBER;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents the model description property of the device.  This property is read only.
        /// </summary>
        public unsafe static OcaPropertyDescriptor ModelDescriptionPropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_MODEL_DESCRIPTION;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents the name of the device.  This property can be read-only or read-write.
        /// </summary>
        public unsafe static OcaPropertyDescriptor DeviceNamePropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_DEVICE_NAME;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents the version of the OCA object model supported by the device
        /// that implements the specified Control Class.  This property is read only.
        /// </summary>
        public unsafe static OcaPropertyDescriptor OcaVersionPropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_OCA_VERSION;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents the role of the device, which is a description of what the device is
        /// supposed to be doing.  This property can be read-only or read-write.
        /// </summary>
        public unsafe static OcaPropertyDescriptor DeviceRolePropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_DEVICE_ROLE;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents the inventory code of the device, which is assigned by the owner of the device
        /// for inventory tracking purposes.  This property can be read-only or read-write.
        /// </summary>
        public unsafe static OcaPropertyDescriptor UserInventoryCodePropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_USER_INVENTORY_CODE;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents a Boolean value specifying whether the device is "enabled."
        /// This property can be read-only or read-write.
        /// </summary>
        public unsafe static OcaPropertyDescriptor EnabledPropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_ENABLED;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents the state of the device.  This property is read only.
        /// </summary>
        public unsafe static OcaPropertyDescriptor StatePropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_STATE;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents a Boolean value specifying whether the device is "busy" and should not be rest.
        /// This property can be read-only or read-write.
        /// Networked audio technologies can implement a method for reserving resources during streaming use cases; when resources are
        /// reserved, the Busy property should be set to TRUE.
        /// </summary>
        public unsafe static OcaPropertyDescriptor BusyPropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_BUSY;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents the cause of the most recent reset.  This property is read only and nullable.
        /// </summary>
        public unsafe static OcaPropertyDescriptor ResetCausePropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_RESET_CAUSE;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents a think-tank for device error conditions.  This property can be read-only or read-write.
        /// </summary>
        public unsafe static OcaPropertyDescriptor MessagePropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_MESSAGE;
            }
        }

        /// <summary>
        /// Return the OcaPropertyDescriptor that represents a list of the manager objects implemented in the device.  This property is read-only.
        /// </summary>
        public unsafe static OcaPropertyDescriptor ManagersPropertyDescriptor
        {
            get
            {
                return (global::Oca.Occ.DataTypes.Framework.OcaPropertyDescriptor)global::OcaNative.OcaBase.OCA_DM_PROP_MANAGERS;
            }
        }

        #endregion

        #region Static Methods

        /// <summary>
        /// Return an instance of this class as a singleton.
        /// </summary>
        public static OcaDeviceManager Instance
        {
            get
            {
                // Created lazily on first access. Dispose(true) resets the field to null, so a
                // later access creates a fresh wrapper instead of returning the disposed one.
                if (null == m_singleton)
                {
                    m_singleton = new OcaDeviceManager();
                }

                return m_singleton;
            } // get () 
        } // Instance
        #endregion

        #region Private Data

        /// <summary>
        /// Shared by Instance and reset to null by an explicit Dispose.
        /// </summary>
        private static OcaDeviceManager m_singleton = null;

        #endregion

        /// <summary>
        /// Enumeration represents the possible operational states of the device.
        /// </summary>
        public enum OperationalState : byte
        {
            /// <summary>
            /// No state, undefined.
            /// </summary>
            None = 0,

            /// <summary>
            /// Normal operational state.
            /// </summary>
            Operational = 0,

            /// <summary>
            /// Device is initializing.
            /// </summary>
            Initializing = 1,

            /// <summary>
            /// Device is updating.
            /// </summary>
            Updating = 2,

            /// <summary>
            /// Device is shutting down.
            /// </summary>
            ShuttingDown = 3,

            // The state names MelriRia uses.
            Normal = Operational,
            UnitShuttingDown = ShuttingDown
        } // enum OperationalState

        #region Protected Properties

        /// <summary>
        /// This method returns the specific, dynamically castable, underlying pointer 
        /// to the native unmanaged object.  This method is used by managed code, only.
        /// </summary>
        protected override unsafe global::OcaNative.OcaRoot* Native
        {
            get
            {
                // The pointer is fetched from the native library on every access and never cached.
                // The wrapper holds no native pointer of its own, and all instances address the
                // same native device manager.
                return (global::OcaNative.OcaRoot*)global::OcaNative.BridgedAPI.OcaDeviceManager_GetInstance();
            } // get ()
        } // Native 
        #endregion

        #region IDisposable Members

        private bool m_bDisposed = false; // Flag used to indicate whether or not the "Destructor" has been invoked.

        #endregion

        /// <summary>
        /// Indicates whether or not the native object is in an error state and requires
        /// special attention.  The methods and properties supported by an OcaManager object may be
        /// limited if it is in the ErrorState.  Refer to the OCA Specification for more
        /// details.
        /// </summary>
        public unsafe OcaBoolean ErrorState
        {
            get
            {
                // The native flag comes back as bool and is cast to OcaBoolean on return. The
                // setter passes the OcaBoolean straight through.
                bool _rtn = global::OcaNative.BridgedAPI.OcaDeviceManager_GetErrorState(Native);
                // KeepAlive holds this wrapper reachable until the native call has returned.
                // Without it the collector could finalize the wrapper during the call, and the
                // finalizer destroys the native device manager that the call is using.
                GC.KeepAlive(this);
                return (OcaBoolean)_rtn;
            }
            set
            {
                global::OcaNative.BridgedAPI.OcaDeviceManager_SetErrorState(Native, value);
                GC.KeepAlive(this);
            } // set ()
        }

        /// <summary>
        /// Indicates whether or not the device is operational.  The OcaDeviceManager is 
        /// always ready are available for method calls, even if ErrorState is TRUE.  However, the device may not
        /// behave as expected if ErrorState is TRUE.
        /// </summary>
        public unsafe OperationalState OperationalDeviceState
        {
            get
            {
                global::OcaNative.OcaDeviceManagerOperationalState _rtn = global::OcaNative.BridgedAPI.OcaDeviceManager_GetOperationalState(Native);
                GC.KeepAlive(this);
                // The native value is cast without a range check, so a state the enum does not
                // name comes through as a bare number rather than failing.
                return (OperationalState)_rtn;
            }
            set
            {
                // The enum is cast straight to the native type. The numeric values on both sides
                // must stay aligned for a state to mean the same thing across the boundary.
                global::OcaNative.BridgedAPI.OcaDeviceManager_SetOperationalState(Native, (global::OcaNative.OcaDeviceManagerOperationalState)value);
                GC.KeepAlive(this);
            } // set ()
        }

        /// <summary>
        /// A flag that indicates whether or not the device is busy.  When Busy is TRUE, the device should not be rest.
        /// OcaNetworkAudioManager provides a more specialized method for controlling the reservation of audio
        /// resource objects.
        /// </summary>
        public unsafe OcaBoolean Busy
        {
            get
            {
                bool _rtn = global::OcaNative.BridgedAPI.OcaDeviceManager_GetBusy(Native);
                GC.KeepAlive(this);
                return (OcaBoolean)_rtn;
            }
            set
            {
                global::OcaNative.BridgedAPI.OcaDeviceManager_SetBusy(Native, value);
                GC.KeepAlive(this);
            } // set ()
        } // Busy

        /// <summary>
        /// Gets the user-friendly name of the device.
        /// </summary>
        public unsafe OcaStatus GetDeviceName(out OcaString deviceName)
        {
            global::OcaNative.OcaString* name;
            OcaStatus _rtn = (OcaStatus)global::OcaNative.BridgedAPI.OcaDeviceManager_GetDevice_Name(Native, out name);
            GC.KeepAlive(this);
            deviceName = (OcaString)name;
            return _rtn;
        }

        /// <summary>
        /// Set the user-friendly name of the device.
        /// </summary>
        /// <param name="deviceName">The user-friendly name of the device.</param>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public unsafe OcaStatus SetDeviceName(OcaString deviceName)
        {
            // Checked before _Native is read, which would otherwise fail with a
            // NullReferenceException that names no parameter. Each string setter below does the
            // same.
            if (null == deviceName)
            {
                throw new ArgumentNullException("deviceName");
            }

            // The native status is returned as is and never turned into an exception, so callers
            // must inspect it to learn whether the name was accepted.
            OcaStatus _rtn = (OcaStatus)global::OcaNative.BridgedAPI.OcaDeviceManager_SetDevice_Name(Native, deviceName._Native);
            // Keeps the argument reachable until the native call has finished reading its native
            // data. Anything its finalization would release therefore stays valid for the whole
            // call. The other setters below follow the same rule.
            GC.KeepAlive(deviceName);
            GC.KeepAlive(this);
            return _rtn;
        } // SetDeviceName ()

        /// <summary>
        /// Set the role of the device, which is a description of what the device is supposed to be doing from
        /// the perspective of the network owner.
        /// </summary>
        /// <param name="role">The role of the device.</param>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public unsafe OcaStatus SetDeviceRole(OcaString role)
        {
            if (null == role)
            {
                throw new ArgumentNullException("role");
            }

            OcaStatus _rtn = (OcaStatus)global::OcaNative.BridgedAPI.OcaDeviceManager_SetDevice_Role(Native, role._Native);
            GC.KeepAlive(role);
            GC.KeepAlive(this);
            return _rtn;
        } // SetDeviceRole ()

        /// <summary>
        /// Set the user inventory code of the device, which is assigned by the owner of the device
        /// for inventory tracking purposes.
        /// </summary>
        /// <param name="userInventoryCode">The user inventory code of the device.</param>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public unsafe OcaStatus SetUserInventoryCode(OcaString userInventoryCode)
        {
            if (null == userInventoryCode)
            {
                throw new ArgumentNullException("userInventoryCode");
            }

            OcaStatus _rtn = (OcaStatus)global::OcaNative.BridgedAPI.OcaDeviceManager_SetUser_Inventory_Code(Native, userInventoryCode._Native);
            GC.KeepAlive(userInventoryCode);
            GC.KeepAlive(this);
            return _rtn;
        } // SetUserInventoryCode ()

        /// <summary>
        /// Set the Boolean that indicates whether or not the device is "enabled," meaning that the device is ready
        /// to perform its functions as part of the overall network.
        /// </summary>
        /// <param name="enabled">The enabled property of the device.</param>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public unsafe OcaStatus SetEnabled(OcaBoolean enabled)
        {
            OcaStatus _rtn = (OcaStatus)global::OcaNative.BridgedAPI.OcaDeviceManager_SetEnabled(Native, enabled);
            GC.KeepAlive(this);
            return _rtn;
        } // SetEnabled ()

        /// <summary>
        /// Clear the reset cause of the device.  This method can clear the reset cause to avoid duplicate reports.
        /// If a reset results in a change to the operational state of the device, the reset cause is nullified.
        /// </summary>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public unsafe OcaStatus ClearResetCause()
        {
            OcaStatus _rtn = (OcaStatus)global::OcaNative.BridgedAPI.OcaDeviceManager_Clear_Reset_Cause(Native);
            GC.KeepAlive(this);
            return _rtn;
        } // ClearResetCause ()

        /// <summary>
        /// Set the device error conditions.
        /// </summary>
        /// <param name="message">The device error conditions.</param>
        /// <returns>An OcaStatus value that indicates the status of the method call.</returns>
        public unsafe OcaStatus SetMessage(OcaString message)
        {
            if (null == message)
            {
                throw new ArgumentNullException("message");
            }

            OcaStatus _rtn = (OcaStatus)global::OcaNative.BridgedAPI.OcaDeviceManager_SetMessage(Native, message._Native);
            GC.KeepAlive(message);
            GC.KeepAlive(this);
            return _rtn;
        }  // SetMessage ()

        /// <summary>
        /// Reset the device.
        /// </summary>
        public unsafe void ResetDevice()
        {
            // Unlike the setters, this returns nothing, so the caller receives no status for the
            // reset request.
            global::OcaNative.BridgedAPI.OcaDeviceManager_Reset(Native);
            GC.KeepAlive(this);
        } // ResetDevice ()

        #region Constructors

        /// <summary>
        /// A protected constructor that is used by derivative classes to ensure that
        /// the native object is constructed according to ABI.
        /// </summary>
        protected OcaDeviceManager()
        {
        } // (constructor) 
        #endregion // Constructors

        #region IDisposable Pattern

        /// <summary>
        /// Called by the garbage collector when the object is being discarded.
        /// </summary>
        ~OcaDeviceManager()
        {
            // Finalization passes false, which takes the branch in Dispose(bool) that destroys the
            // native object directly, without consulting m_bDisposed or clearing the singleton
            // field.
            Dispose(false);
        } // (destructor) 
        #endregion

        #region C# Dispose Methods

        /// <summary>
        /// This method defines how the object is to be disposed of.  Both an explicit
        /// dispose and finalization release the native singleton object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Guards the explicit path so that a second call to Dispose does not destroy the
                // native object a second time.
                if (!m_bDisposed)
                {
                    // Cleared before the native object is destroyed, so Instance stops handing out
                    // this wrapper once its native side is gone and builds a new one on the next
                    // access.
                    m_singleton = null;

                    global::OcaNative.BridgedAPI.Destroy_OcaDeviceManager();
                } // If the native resources for this object are not already disposed... 

                // Indicate that the external resources deallocation has been
                // done so that it does not get repeated if Dispose gets invoked
                // more than once.
                m_bDisposed = true;
            } // If this code-clean-up was not invoked from the garbage collector...
            else
            {
                // This method is called from the destructor.  In this case the native
                // object is released as well.
                global::OcaNative.BridgedAPI.Destroy_OcaDeviceManager();
            }
        } // Dispose ()

        /// <summary>
        /// This method must be called by the user to properly dispose of the C# 
        /// wrapper object and the native object with which it is associated.
        /// Please note that, after calling this method, the object should
        /// be properly disposed of, and not used, unless you have taken
        /// special action to preserve it.
        /// </summary>
        public void Dispose()
        {
            // Make sure that the destructor does not rip apart
            // any resources that have already been ripped apart
            // by calls to this code-clean-up method.
            Dispose(true);

            // Prevent the destructor from being called when this 
            // object is garbage collected since its resources are
            // already cleaned up.  (There's just no reason for the
            // garbage collector to mark this object for finalization).
            GC.SuppressFinalize(this);
        } // Dispose ()
        #endregion // C# Dispose Methods
    } // class OcaDeviceManager 
} // namespace
