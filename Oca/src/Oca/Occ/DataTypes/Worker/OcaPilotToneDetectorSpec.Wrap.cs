namespace Oca.Occ.DataTypes.Worker
{
    public sealed unsafe partial class OcaPilotToneDetectorSpec
    {
        /// <summary>
        /// Wraps a native value; the wrapper owns it from now on.
        /// </summary>
        private OcaPilotToneDetectorSpec(global::OcaNative.OcaPilotToneDetectorSpec* value)
        {
            this.m_native = value;
        }
    }
}
