/*
 * Converts between channel models and the stored connection form by way of DeviceManager.
 * CreateConnection resolves each model's device reference id to a proxy and copies the host name,
 * object number and channel position. GetConnectionData goes the other way: it finds each proxy by
 * host name, then finds the channel by object number or by position.
 */
using Ixdalin.Omneo.MelriRia.Business.Data;
using Ixdalin.Omneo.MelriRia.Domain.Models;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
  /// <summary>
  /// Helper class for single connection
  /// </summary>
  public static class SingleConnectionHelper
  {
    public static SingleConnection CreateConnection(TransmitAudioChannelModel txModel, ReceiveAudioChannelModel rxModel)
    {
      SingleConnection result = null;
      // Returns null if either model is null or if either device proxy cannot be found.
      if (null != txModel && null != rxModel)
      {
        DeviceProxy txProxy = DeviceManager.Instance.FindDeviceProxyById(txModel.DeviceReferenceId);
        DeviceProxy rxProxy = DeviceManager.Instance.FindDeviceProxyById(rxModel.DeviceReferenceId);

        if (null != txProxy && null != rxProxy)
        {
          result = new SingleConnection();
          result.TxDeviceName = txProxy.HostName;
          result.TxONo = txModel.ONo;
          result.TxChannelIndex = txModel.ChannelPosition;

          result.RxDeviceName = rxProxy.HostName;
          result.RxONo = rxModel.ONo;
          result.RxChannelIndex = rxModel.ChannelPosition;
        }
      }

      return result;
    }


    public static bool GetConnectionData(SingleConnection connection, out TransmitAudioChannelModel txModel, out ReceiveAudioChannelModel rxModel)
    {
      txModel = null;
      rxModel = null;

      if (null != connection)
      {
        DeviceProxy txProxy = DeviceManager.Instance.FindDeviceProxyByHostName(connection.TxDeviceName);
        DeviceProxy rxProxy = DeviceManager.Instance.FindDeviceProxyByHostName(connection.RxDeviceName);

        if (null != txProxy && null != rxProxy)
        {
          // An Invalid object number means the channel was stored by position, so it is looked up
          // by index. Otherwise the object number is used as the media port number.
          if (Oca.Occ.DataTypes.Framework.OcaONo.Invalid == connection.TxONo)
          {
            txModel = txProxy.FindTransmitChannelByPosition(connection.TxChannelIndex);
          }
          else
          {
            txModel = txProxy.FindTransmitChannelByMediaPortNo(connection.TxONo);
          }


          if (Oca.Occ.DataTypes.Framework.OcaONo.Invalid == connection.RxONo)
          {
            rxModel = rxProxy.FindReceiveChannelByPosition(connection.RxChannelIndex);
          }
          else
          {
            rxModel = rxProxy.FindReceiveChannelByMediaPortNo(connection.RxONo);
          }
        }
      }

      // Returns true only when both channels resolved. On false, one out model may still be
      // non-null.
      return (null != txModel) && (null != rxModel);
    }
  }
}
