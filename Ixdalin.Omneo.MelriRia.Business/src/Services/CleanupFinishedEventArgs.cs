using System;

namespace Ixdalin.Omneo.MelriRia.Business.Services
{
  /// <summary>
  /// Custom event arguments for the cleanup finished event.
  /// </summary>
  public class CleanupFinishedEventArgs : System.EventArgs
  {
    /// <summary>
    /// Both values are fixed at construction; the properties have no setters.
    /// </summary>
    private bool m_bSuccess;
    private int m_nrOfFaultFlowsCorrected;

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
    /// Returns the amount of flows corrected.
    /// </summary>
    public int FlowsCorrected
    {
      get
      {
        return m_nrOfFaultFlowsCorrected;
      }
    }

    /// <summary>
    /// Main constructor for event args.
    /// </summary>
    /// <param name="bSuccess">Indicates whether or not the cleanup was 
    /// successful.</param>
    /// <param name="nrFlowsCorrected">The amount of flows corrected.
    /// </param>
    public CleanupFinishedEventArgs(bool bSuccess, int nrFlowsCorrected)
    {
      m_bSuccess = bSuccess;
      m_nrOfFaultFlowsCorrected = nrFlowsCorrected;
    }
  }
}
