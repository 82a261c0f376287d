/*
 * Carries a new coefficient list for a polynomial filter. The same type is raised for both
 * AChanged and BChanged, so the list alone does not tell which coefficient set changed.
 */
using System.Collections.ObjectModel;

namespace Oca.Occ.Proxies.Workers.Actuators.Events
{
  using Oca.Occ.DataTypes;

/// <summary>
/// The OcaFilterPolynomialCoefficientsChangedEventArgs class holds event information of type OcaFloat32List.
/// </summary>
  public class OcaFilterPolynomialCoefficientsChangedEventArgs : Oca.Occ.Proxies.Events.PropertyChangedEventArgs
  {
    #region Variables
    private ReadOnlyCollection<Oca.Occ.DataTypes.OcaFloat32> m_coefficients;
    #endregion
#region Properties

    public System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.OcaFloat32> Coefficients
		{
      get { return m_coefficients; }
		}
    #endregion

    #region Methods
    internal OcaFilterPolynomialCoefficientsChangedEventArgs(Oca.Occ.DataTypes.Framework.OcaSessionID sessionID, Oca.Occ.DataTypes.OcaBlob context,Oca.Occ.DataTypes.Framework.OcaONo emitterONo, System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.OcaFloat32> coefficients, Oca.Occ.DataTypes.EventSubscription.OcaPropertyChangeType changeType) : base(sessionID, context, emitterONo, changeType)
      {
        // Stores the reference it receives without copying it; a null argument would be stored as
        // is. Coefficients returns that same collection.
        m_coefficients = coefficients;
    }
    #endregion
  }
}
