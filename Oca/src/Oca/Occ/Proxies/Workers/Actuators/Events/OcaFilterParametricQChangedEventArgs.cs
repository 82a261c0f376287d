/*
 * Carries a parametric filter's new Q value as a plain OcaFloat32, with the session, context,
 * emitter and change type kept by the base class.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  using Oca.Occ.DataTypes;

/// <summary>
/// The OcaFilterParametricQChangedEventArgs class holds event information of type OcaFloat32.
/// </summary>
  public class OcaFilterParametricQChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    #region Variables
    private OcaFloat32 m_q;
    #endregion
#region Properties

    public Oca.Occ.DataTypes.OcaFloat32 Q
		{
      get { return m_q; }
		}
    #endregion

    #region Methods
    /// <summary>
    /// Only assembly code, such as OnQChanged, can build one; the value is fixed at construction
    /// and read back through Q.
    /// </summary>
    internal OcaFilterParametricQChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context,Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.OcaFloat32 q, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
      {
        m_q = q;
    }
    #endregion
  }
}
