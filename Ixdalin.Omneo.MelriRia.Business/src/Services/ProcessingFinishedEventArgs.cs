using System;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
  /// <summary>
  /// Custom event arguments for the processing finished event.
  /// </summary>
  public class ProcessingFinishedEventArgs : System.EventArgs
  {
    /// <summary>
    /// Set only in the constructor and exposed read-only, so handlers of one event all see the same
    /// values.
    /// </summary>
    private Guid m_receiveChannelReferenceId;
    private bool m_bSuccess;

    /// <summary>
    /// The reference id of the receive channel that has been processed.
    /// </summary>
    public Guid ReceiveChannelReferenceId
    {
      get
      {
        return m_receiveChannelReferenceId;
      }
    }

    /// <summary>
    /// Indicates whether or not processing was successful.
    /// </summary>
    public bool Success
    {
      get
      {
        return m_bSuccess;
      }
    }

    /// <summary>
    /// Main constructor for event args.
    /// </summary>
    /// <param name="receiveChanel">The reference id of the 
    /// receive channel that has been processed.</param>
    /// <param name="bSuccess">Indicates whether or not processing was 
    /// successful.</param>
    public ProcessingFinishedEventArgs(Guid receiveChanel, bool bSuccess)
    {
      m_receiveChannelReferenceId = receiveChanel;
      m_bSuccess = bSuccess;
    }
  }
}
