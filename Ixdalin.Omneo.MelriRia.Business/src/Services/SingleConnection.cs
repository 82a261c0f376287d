/*
 * Represents one audio route from a transmitting device channel to a receiving device channel, and
 * defines equality and hashing so that connection lists can spot duplicates and intersections.
 * Each side is stored as a device host name plus a nested channel value that holds both an object
 * number and a channel index. When the object number is not Invalid, it takes priority over the
 * index. The OcaONo properties are marked XmlIgnore and mirrored as uint properties, so XML
 * serialization writes object numbers through TxONoS and RxONoS.
 */
using System;
using Oca.Occ.DataTypes.Framework;
using System.Xml.Serialization;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
  /// <summary>
  /// Stores a connection and makes it XmlSerializable (.NET 2.0)
  /// </summary>
  public class SingleConnection
  {
    /// <summary>
    /// Defines a audio channel connection. Either by a value (channel index of omnDA device)
    /// or a media port number (omnAS device) used for stereo audio channel processing.
    /// </summary>
    public class AudioChannelConnection
    {
      /// <summary>
      /// Indicates channel connection by media port number
      /// </summary>
      public bool IsOmneo
      {
        // Any object number other than Invalid makes this true, whatever the channel index is.
        // This flag chooses which field Equals, GetHashCode and ToString use.
        get { return (OcaONo.Invalid != m_objectNumber); }
      }

      /// <summary>
      /// MaxValue is the default when only an object number is supplied.
      /// </summary>
      private UInt16 m_channelIndex = UInt16.MaxValue;
      /// <summary>
      /// Contains omnDA channel index
      /// </summary>
      public UInt16 ChannelIndex
      {
        get { return m_channelIndex; }
        set { m_channelIndex = value; }
      }

      private OcaONo m_objectNumber = OcaONo.Invalid;
      /// <summary>
      /// Contains omnAS AudioSignal object number
      /// </summary>
      public OcaONo OmneoObject
      {
        get { return m_objectNumber; }
        set { m_objectNumber = value; }
      }


      public AudioChannelConnection()
      {

      }

      public AudioChannelConnection(UInt16 channelIndex)
      {
        m_channelIndex = channelIndex;
      }


      public AudioChannelConnection(OcaONo objectNumber)
      {
        m_objectNumber = objectNumber;
      }


      #region +++ overwrite object +++
      /// <summary>
      /// Equality compares only the field that this instance's IsOmneo selects. For example, two
      /// values with object number 7 and channel indices 1 and 2 are equal, because the index is
      /// ignored.
      /// </summary>
      public override bool Equals(object obj)
      {
        bool result = false;

        AudioChannelConnection ac = obj as AudioChannelConnection;
        if (null != ac)
        {
          if (IsOmneo)
          {
            result = (ac.m_objectNumber == m_objectNumber);
          }
          else
          {
            result = ac.m_channelIndex == m_channelIndex;
          }
        }

        return result;
      }

      public override int GetHashCode()
      {
        // Hashes the same field that Equals compares, so equal values give equal hashes.
        if (IsOmneo)
        {
          return m_objectNumber.GetHashCode();
        }
        return m_channelIndex;
      }

      public override string ToString()
      {
        // Shows the object number cast to UInt16 when one is set, otherwise the channel index.
        return String.Format("{0}", (OcaONo.Invalid != m_objectNumber) ? (UInt16)m_objectNumber : m_channelIndex);
      }
      #endregion +++ overwrite object +++
    }


    private string m_txDeviceName;
    private AudioChannelConnection m_txChannel = new AudioChannelConnection();
    private string m_rxDeviceName;
    private AudioChannelConnection m_rxChannel = new AudioChannelConnection();

    public string TxDeviceName
    {
      get { return m_txDeviceName; }
      set { m_txDeviceName = value; }
    }

    [XmlIgnore]
    public OcaONo TxONo
    {
      get { return m_txChannel.OmneoObject; }
      set { m_txChannel.OmneoObject = value; }
    }

    /// <summary>
    /// A uint mirror of TxONo so that XmlSerializer can store the object number. The setter casts
    /// it back to OcaONo.
    /// </summary>
    public uint TxONoS
    {
      get { return (uint)m_txChannel.OmneoObject; }
      set { m_txChannel.OmneoObject = (OcaONo)value; }
    }


    public UInt16 TxChannelIndex
    {
      get { return m_txChannel.ChannelIndex; }
      set { m_txChannel.ChannelIndex = value; }
    }


    public string RxDeviceName
    {
      get { return m_rxDeviceName; }
      set { m_rxDeviceName = value; }
    }

    [XmlIgnore]
    public OcaONo RxONo
    {
      get { return m_rxChannel.OmneoObject; }
      set { m_rxChannel.OmneoObject = value; }
    }

    public uint RxONoS
    {
      get { return (uint)m_rxChannel.OmneoObject; }
      set { m_rxChannel.OmneoObject = (OcaONo)value; }
    }


    public UInt16 RxChannelIndex
    {
      get { return m_rxChannel.ChannelIndex; }
      set { m_rxChannel.ChannelIndex = value; }
    }

    public SingleConnection()
    {
    }

    /// <summary>
    /// Each side receives both an object number and an index. If the object number is not Invalid,
    /// the index is stored but has no effect on equality.
    /// </summary>
    public SingleConnection(string rxDevice, OcaONo rxOno, UInt16 rxIdx, string txDevice, OcaONo txOno, UInt16 txIdx)
    {
      m_rxDeviceName = rxDevice;
      m_rxChannel.OmneoObject = rxOno;
      m_rxChannel.ChannelIndex = rxIdx;
      m_txDeviceName = txDevice;
      m_txChannel.OmneoObject = txOno;
      m_txChannel.ChannelIndex = txIdx;
    }


    #region +++ overwrite object +++
    /// <summary>
    /// Both channels and both host names must match. ActiveConnections relies on this through
    /// List.Contains and List.Remove. Device names must be set, because methods are called on them
    /// here and in GetHashCode.
    /// </summary>
    public override bool Equals(object obj)
    {
      bool result = false;

      SingleConnection sc = obj as SingleConnection;
      if (null != sc)
      {
        result = sc.m_txChannel.Equals(m_txChannel) &&
          sc.m_rxChannel.Equals(m_rxChannel) &&
          sc.m_rxDeviceName.Equals(m_rxDeviceName) &&
          sc.m_txDeviceName.Equals(m_txDeviceName);
      }
      return result;
    }

    public override int GetHashCode()
    {
      // XORs the four member hashes, so every part that Equals checks adds to the hash.
      return m_txDeviceName.GetHashCode() ^ m_rxDeviceName.GetHashCode() ^ m_txChannel.GetHashCode() ^ m_rxChannel.GetHashCode();
    }

    public override string ToString()
    {
      return String.Format("([{0}:{1}]-->[{2}:{3}])", m_txDeviceName, m_txChannel, m_rxDeviceName, m_rxChannel);
    }
    #endregion +++ overwrite object +++

  }
}
