using System.Security;
using System.Runtime.ExceptionServices;

namespace Oca.Occ.Proxies.Workers.Actuators
{
  using Oca.Occ.DataTypes.Framework;
  using Oca.Occ.DataTypes;

  /// <summary>
  /// The OcaFilterPolynomialProxy class implements the polynomial filter interface.
  /// </summary>
  public unsafe partial class OcaFilterPolynomialProxy : OcaActuatorProxy
  {
    #region Constructors
    /// <summary>
    /// The session and target object number are only handed to the base proxy; the methods here
    /// read them back from it.
    /// </summary>
    public OcaFilterPolynomialProxy(OcaSessionID sessionID, OcaONo targetONo) : base(sessionID, targetONo)
    {
    }
    #endregion


    #region Methods

    /// <summary>
    /// Signify that all coefficients have been set.
    /// </summary>
    /// <returns>The result of the operation.</returns>
    public OcaStatus EndSetCoefficients(OcaUint32 handle)
	{
            // Only the session and the handle reach the native call; no target object number is
            // passed.
            OcaStatus status = (OcaStatus) global::OcaNative.NativeMethods.Native_OcaFilterPolynomialProxy_EndSetCoefficients(SessionID, handle);
	    return status;
	}

    /// <summary>
    /// Set the operational sample rate of a polynomial filter
    /// <param name="rate">The desired sample rate.</param>
    /// </summary>
    /// <returns>The result of the operation.</returns>
    public OcaStatus SetSampleRate(Oca.Occ.DataTypes.Worker.OcaFrequency rate)
	{
            // The target object number is read once, so the native call gets a single consistent
            // value.
            OcaONo targetONo = TargetONo;
            // The native result is only cast and returned; nothing here examines it, so callers
            // must check the status.
            OcaStatus status = (OcaStatus) global::OcaNative.NativeMethods.Native_OcaFilterPolynomialProxy_SetSampleRate(SessionID, targetONo, rate);
	    return status;
	}

    /// <summary>
    /// Signify that the SampleRate has been completely set.
    /// </summary>
    /// <returns>The result of the operation.</returns>
    public OcaStatus EndSetSampleRate(OcaUint32 handle)
	{
            OcaStatus status = (OcaStatus) global::OcaNative.NativeMethods.Native_OcaFilterPolynomialProxy_EndSetSampleRate(SessionID, handle);
	    return status;
	}
    #endregion
  }

}
