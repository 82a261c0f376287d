namespace Oca.Occ.DataTypes.Framework
{
  public sealed partial class OcaVersion
  {
    /// <summary>
    /// Wraps a native version; the wrapper owns it from now on.
    /// </summary>
    private unsafe OcaVersion(global::OcaNative.OcaVersion* value)
    {
      this.m_native = value;
    }
  }
}
