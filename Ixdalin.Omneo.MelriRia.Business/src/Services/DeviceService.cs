/*
 * Turns device discovery and removal notices into changes in DeviceManager's registry. Additions
 * run on a private ManagedThreadPool: an unknown or uninitialized device gets a proxy that is
 * initialized and announced, while a known one only has its data updated. Removals go through
 * EventDispatcher and drop one sub-device type from the proxy, removing the proxy only once it
 * reports being completely removed.
 */
using System;
using Ixdalin.Omneo.Helpers;
using Ixdalin.Omneo.MelriRia.Business.Data;
using Ixdalin.Omneo.MelriRia.Business.Interfaces;
using Ixdalin.Omneo.MelriRia.Domain.Enums;
using Ixdalin.Omneo.MelriRia.Domain.EventArgs;
using Oca.HostInterface.Interfaces;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
  public class DeviceService : IDeviceService, IDisposable
  {
      private static DeviceService s_instance = new DeviceService();
      private ManagedThreadPool m_threadPool;

      private DeviceService()
      {
          m_threadPool = new ManagedThreadPool(40);
      }

      #region IDeviceService

      public static DeviceService Instance
      {
          get { return s_instance; }
      }      

      /// <summary>
      /// Queued onto the thread pool, so this returns before the device is initialized or updated.
      /// </summary>
      public void AddDevice(DeviceInfoEventArgs deviceInfo)
      {
          m_threadPool.Execute(AddDeviceToDeviceManagement, new object[1] { deviceInfo });
      }

      public void RemoveDevice(DeviceInfoEventArgs deviceInfo)
      {
          if (deviceInfo == null)
          {
              throw new ArgumentNullException("deviceInfo");
          }

          // The OmneoDeviceInfoEventArgs check is made here, and the Guid travels as a string that
          // RemoveDeviceInternal parses back.
          bool IsOmneoDevice = deviceInfo is OmneoDeviceInfoEventArgs;
          EventDispatcher.Instance.DispatchEvent(RemoveDeviceInternal, new object[2] { deviceInfo.DeviceReferenceId.ToString(), IsOmneoDevice });
      }

      #endregion IDeviceService

      #region PRIVATES

      private void AddDeviceToDeviceManagement(object[] args)
      {
          DeviceInfoEventArgs deviceInfo = args[0] as DeviceInfoEventArgs;
          var device = DeviceManager.Instance.FindDeviceProxyById(deviceInfo.DeviceReferenceId);

          //Have not device, or did not initialized
          if (device == null)
          {
              DeviceProxy deviceProxy = DeviceManager.Instance.RetrieveDeviceProxy(deviceInfo.DeviceReferenceId);
              //Initialize fail
              if (!deviceProxy.Initialize(deviceInfo))
              {
                  // On failure the proxy stays in the registry uninitialized, so a later AddDevice
                  // for the same id retries Initialize on that same instance.
                  OcfHostInterface.LogError("Failed to create device proxy for device: {0}", new object[1] { deviceInfo.Service.FullName });
              }
              else
              {
                  DeviceManager.Instance.AddInitializedDeviceProxy(deviceProxy);
              }
          }
          else
          {
              device.UpdateDeviceData(deviceInfo);
          }
      }

      private void RemoveDeviceInternal(object[] args)
      {
          string deviceRefIdText = args[0] as string;
          Guid deviceRefId = Guid.Parse(deviceRefIdText);
          
          bool IsOmneoDeviceType = false;

          try
          {
              // If the second argument is not a bool, the cast fails, the error is logged, and the
              // device is treated as the MelriRialer type.
              IsOmneoDeviceType = (bool)args[1];
          }
          catch (InvalidCastException e)
          {
              OcfHostInterface.LogError("Invalid device type " + e.Message, new object[0]);
          }

          DeviceTypes deviceType = IsOmneoDeviceType ? DeviceTypes.OmneoAudioDevice : DeviceTypes.MelriRialer;
          var device = DeviceManager.Instance.FindDeviceProxyById(deviceRefId);
          if (device != null)
          {
              device.RemoveSubDeviceType(deviceType);
              // The proxy leaves the registry only when HasDeviceCompletelyRemoved reports true
              // after this sub-device type is dropped; otherwise it stays registered.
              if (device.HasDeviceCompletelyRemoved())
              {
                  DeviceManager.Instance.RemoveDevice(deviceRefId);
              }
          }
      }

      /// <summary>
      /// Terminates the pool before disposing it and nulls the field, so a second Dispose does
      /// nothing.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {
          if (disposing)
          {
              if (m_threadPool != null)
              {
                  m_threadPool.Terminate();
                  m_threadPool.Dispose();
                  m_threadPool = null;
              }
          }
      }

      public void Dispose()
      {
          Dispose(true);
          GC.SuppressFinalize(this);
      }

      #endregion PRIVATES
   }
}
