using System;
using Oca.Occ.DataTypes.Framework;
using Oca.Occ.DataTypes.Network;
using Oca.Occ.Proxies.Managers;
using Ixdalin.Omneo.MelriRia.Domain.Models;

namespace Ixdalin.Omneo.MelriRia.Business.Data.EventHandler
{
    /// <summary>
    /// Class combining all event handlers reacting on events coming from Omneo devices.
    /// </summary>
  internal class OmneoAudioDeviceEventHandler : IDisposable
  {
     /// <summary>
     /// Lock object.
     /// </summary>
     private readonly object m_locker = new object();

     /// <summary>
     /// Flag indicating whether object is initialized.
     /// </summary>
     private bool m_initialized = false;

     #region Event handler

     /// <summary>
     /// Event handler for network media ports.
     /// </summary>
     private OcaNetworkMediaPortEventHandler m_mediaPortEventHandler = null;

     /// <summary>
     /// Event handler for Dante network.
     /// </summary>
     private OmneoNetworkDanteEventHandler m_networkDanteEventHandler = null;

     #endregion

     /// <summary>
     /// Constructor.
     /// </summary>
     /// <param name="owner">Owner device.</param>
     internal OmneoAudioDeviceEventHandler(DeviceProxy owner)
     {
        // Instantiation of event handlers.
        // Separate initialization is done in the parent device block.
        m_mediaPortEventHandler = new OcaNetworkMediaPortEventHandler(owner);
        // Both handlers are only constructed here. Nothing is subscribed or registered until
        // Initialize.
        m_networkDanteEventHandler = new OmneoNetworkDanteEventHandler(owner);

        m_initialized = false;
     }

     #region Initialization

     /// <summary>
     /// Initializes all audio event handlers.
     /// </summary>
     /// <param name="name">Name of event handler for debug purposes.</param>
     /// <returns>True on success.</returns>
     internal bool Initialize(string name)
     {
        bool retVal = true;

        // The same lock guards the initialized flag and every subscription call, so adds and
        // removes never overlap Initialize or Terminate.
        lock (m_locker)
        {
           if (!m_initialized)
           {
              retVal = m_mediaPortEventHandler.Initialize(name);
              if (retVal)
              {
                 retVal = m_networkDanteEventHandler.Initialize(name);
                 if (!retVal)
                 {
                    // The Dante handler failed, so the media port handler is terminated again.
                    // This keeps it out of the root block while the whole object reports failure.
                    m_mediaPortEventHandler.Terminate();
                 }
              }

              // The flag is set only when both handlers initialized. Once it is set, further calls
              // return true without doing any work.
              m_initialized = retVal;
           }
        }

        return retVal;
     }

     /// <summary>
     /// Terminates all audio event handlers.
     /// </summary>
     internal void Terminate()
     {
        lock (m_locker)
        {
           if (m_initialized)
           {
              m_mediaPortEventHandler.Terminate();
              m_networkDanteEventHandler.Terminate();
           }

           // The flag is reset even when the object was never initialized, so Terminate can be
           // called repeatedly.
           m_initialized = false;
        }
     }

     #endregion

     /// <summary>
     /// Adds a sink channel subscription.
     /// </summary>
     /// <param name="sessionId">Session identifier.</param>
     /// <param name="sinkChannel">Receive channel.</param>
     /// <returns>True on success.</returns>
     internal bool AddReceiveChannelSubscription(OcaSessionID sessionId, ReceiveAudioChannelModel sinkChannel)
     {
        bool retVal;

        lock (m_locker)
        {
           // This relies on the media port handler having been initialized, because the
           // subscription targets its object number.
           retVal = m_mediaPortEventHandler.AddReceiveChannelSubscription(sessionId, sinkChannel);
        }

        return retVal;
     }

     /// <summary>
     /// Removes a sink channel subscription.
     /// </summary>
     /// <param name="receiveChannel">Receive channel.</param>
     internal void RemoveReceiveChannelSubscription(ReceiveAudioChannelModel receiveChannel)
     {
        lock (m_locker)
        {
           m_mediaPortEventHandler.RemoveReceiveChannelSubscription(receiveChannel);
        }
     }

     /// <summary>
     /// Adds a subscription on the Omneo network Dante objects.
     /// </summary>
     /// <returns>True on success.</returns>
     internal bool AddOmneoNetworkDanteSubscription()
     {
        bool retVal;

        lock (m_locker)
        {
           retVal = m_networkDanteEventHandler.AddOmneoNetworkDanteSubscription();
        }

        return retVal;
     }

     /// <summary>
     /// Removes a subscription on the Omneo network Dante objects.
     /// </summary>
     internal void RemoveOmneoNetworkDanteSubscription()
     {
        lock (m_locker)
        {
           m_networkDanteEventHandler.RemoveOmneoNetworkDanteSubscription();
        }
     }

     /// <summary>
     /// Dispose object.
     /// </summary>
     public void Dispose()
     {
        Dispose(true);
        GC.SuppressFinalize(this);
     }

     /// <summary>
     /// Dispose object.
     /// </summary>
     /// <param name="disposing">True if the object should be disposed.</param>
     protected virtual void Dispose(bool disposing)
     {
        if (disposing)
        {
           if (m_mediaPortEventHandler != null)
           {
              m_mediaPortEventHandler.Dispose();
              m_mediaPortEventHandler = null;
           }

           if (m_networkDanteEventHandler != null)
           {
              m_networkDanteEventHandler.Dispose();
              m_networkDanteEventHandler = null;
           }
        }
     }
  }
}
