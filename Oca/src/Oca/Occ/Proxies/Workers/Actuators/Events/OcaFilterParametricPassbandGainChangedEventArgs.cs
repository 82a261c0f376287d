/*
 * Carries a parametric filter's new passband gain as OcaDB. The session, context, emitter and
 * change type are held by the base PropertyChangedEventArgs.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  using Oca.Occ.DataTypes;

/// <summary>
/// The OcaFilterParametricPassbandGainChangedEventArgs class holds event information of type OcaDB.
/// </summary>
  public class OcaFilterParametricPassbandGainChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    #region Variables
    private Oca.Occ.DataTypes.Worker.OcaDB m_gain;
    #endregion
#region Properties

    public Oca.Occ.DataTypes.Worker.OcaDB Gain
		{
      get { return m_gain; }
		}
    #endregion

    #region Methods
    /// <summary>
    /// The constructor is internal, so only this assembly, for example OnPassbandGainChanged,
    /// creates these objects. The gain is stored as given and read through Gain.
    /// </summary>
    internal OcaFilterParametricPassbandGainChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context,Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.Worker.OcaDB gain, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
      {
        m_gain = gain;
    }
    #endregion
  }
}
