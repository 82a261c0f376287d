/*
 * Carries the new setting of a 32-bit floating-point actuator as OcaFloat32, plus the base class's
 * session, context, emitter and change type.
 */
namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  using Oca.Occ.DataTypes;

/// <summary>
/// The OcaFloat32ChangedEventArgs class holds event information of type OcaFloat32.
/// </summary>
  public class OcaFloat32ChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    #region Variables
    private OcaFloat32 m_setting;
    #endregion
#region Properties

    public Oca.Occ.DataTypes.OcaFloat32 Setting
		{
      get { return m_setting; }
		}
    #endregion

    #region Methods
    /// <summary>
    /// Built only inside this assembly, by OnSettingChanged; Setting returns the value fixed here.
    /// </summary>
    internal OcaFloat32ChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context,Oca.Occ.DataTypes.Framework.OcaONo emitterONo, Oca.Occ.DataTypes.OcaFloat32 setting, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
      {
        m_setting = setting;
    }
    #endregion
  }
}
