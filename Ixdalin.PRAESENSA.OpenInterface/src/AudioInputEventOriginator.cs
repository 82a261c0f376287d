namespace Ixdalin.PRAESENSA.OpenInterface
{
    #region AudioInputEventOriginator
    /// <summary>
    /// Class defines an AudioInput control event originator, which received an audio alert.
    /// This originator is provided in the OI_AudioControlInputStatus_ON notify event.
    /// </summary>
    [ClassId(0x477007)]
    public class AudioInputEventOriginator : ControlInputEventOriginator
    {   //0x477007
    }
    #endregion
}
