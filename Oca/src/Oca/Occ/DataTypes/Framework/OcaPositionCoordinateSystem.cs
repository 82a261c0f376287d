namespace Oca.Occ.DataTypes.Framework
{
    /// <summary>
    ///  An OcaPositionCoordinateSystem value specifies the coordinate space for an OcaPositionDescriptor value.
    ///  <para>OCP.1, Clause 3.2.21, Table 28</para>
    /// </summary>
    public enum OcaPositionCoordinateSystem : byte
    {
        /// <summary>
        ///  none indicates no PositionDescriptor is provided.
        ///  <para>OCP.1, Clause 3.2.21, Table 28</para>
        /// </summary>
        None = 0,

        /// <summary>
        ///  Robotic indicates the coordinate system specified in SSC 1857.
        ///  <para>OCP.1, Clause 3.2.21, Table 28</para>
        /// </summary>
        Robotic = 1,

        /// <summary>
        ///  ItuAudioObjectBasedPolar indicates the object-based polar coordinate system specified in ITU-R BS.2127.
        ///  <para>OCP.1, Clause 3.2.21, Table 28</para>
        /// </summary>
        ItuAudioObjectBasedPolar = 2,

        /// <summary>
        ///  ItuAudioObjectBasedCartesian indicates the object-based cartesian coordinate system specified in ITU-R BS.2127.
        ///  <para>OCP.1, Clause 3.2.21, Table 28</para>
        /// </summary>
        ItuAudioObjectBasedCartesian = 3,

        /// <summary>
        ///  ItuAudioSceneBasedPolar indicates the scene-based polar coordinate system specified in ITU-R BS.2127
        ///  <para>OCP.1, Clause 3.2.21, Table 28</para>
        /// </summary>
        ItuAudioSceneBasedPolar = 4,

        /// <summary>
        ///  ItuAudioSceneBasedCartesian indicates the scene-based cartesian coordinate system specified in ITU-R BS.2127.
        ///  <para>OCP.1, Clause 3.2.21, Table 28</para>
        /// </summary>
        ItuAudioSceneBasedCartesian = 5,

        /// <summary>
        ///  NAV indicates the north-aligned visual coordinate system specified in ITU-R BS.2051.
        ///  <para>OCP.1, Clause 3.2.21, Table 28</para>
        /// </summary>
        NAV = 6,

        /// <summary>
        ///  ProprietaryBase is the base value from which proprietary coordinate systems can be defined.
        ///  <para>OCP.1, Clause 3.2.21, Table 28</para>
        /// </summary>
        ProprietaryBase = 128,
    }
}
