using System;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
  /// <summary>
  /// Custom event arguments for the restore finished event.
  /// </summary>
  public class RestoreFinishedEventArgs : System.EventArgs
  {
    /// <summary>
    /// Fixed at construction and read-only afterwards, so every handler sees the same result.
    /// </summary>
    bool m_bSuccess;

    /// <summary>
    /// Indicates whether or not restore was successful.
    /// </summary>
    public bool Success
    {
      get { return m_bSuccess; }
    }

    /// <summary>
    /// Main constructor for event args.
    /// </summary>
    /// <param name="bSuccess">Indicates whether or not processing was 
    /// successful.</param>
    public RestoreFinishedEventArgs(bool bSuccess)
    {
      m_bSuccess = bSuccess;
    }

  }
}
