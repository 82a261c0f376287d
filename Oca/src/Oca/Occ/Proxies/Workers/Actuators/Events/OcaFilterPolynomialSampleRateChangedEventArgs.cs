/*
 * Carries a polynomial filter's new sample rate as OcaFrequency, plus the session, context,
 * emitter and change type kept by the base class.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  using Oca.Occ.DataTypes;

/// <summary>
/// The OcaFilterPolynomialSampleRateChangedEventArgs class holds event information of type OcaFrequency.
/// </summary>
  public class OcaFilterPolynomialSampleRateChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    #region Variables
    private Oca.Occ.DataTypes.Worker.OcaFrequency m_sampleRate;
    #endregion
#region Properties

    public Oca.Occ.DataTypes.Worker.OcaFrequency SampleRate
		{
      get { return m_sampleRate; }
		}
    #endregion

    #region Methods
    /// <summary>
    /// This internal constructor is used by OnSampleRateChanged. Only a getter is exposed, so the
    /// value cannot change after construction.
    /// </summary>
    internal OcaFilterPolynomialSampleRateChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context,Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaFrequency sampleRate, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
      {
        m_sampleRate = sampleRate;
    }
    #endregion
  }
}
