namespace Oca.Occ.DataTypes.Framework
{
  public sealed partial class OcaVersion
  {
    /// <summary>
    /// Version major.minor.build of a component, in the same 20-byte native record the
    /// serialization constructor builds.
    /// </summary>
    public unsafe OcaVersion(global::Oca.Occ.DataTypes.OcaUint32 major, global::Oca.Occ.DataTypes.OcaUint32 minor, global::Oca.Occ.DataTypes.OcaUint32 build, global::Oca.Occ.DataTypes.Management.OcaComponent component)
    {
      this.m_native = null;
      global::OcaNative.OcaVersion* allocated = (global::OcaNative.OcaVersion*)global::OcaNative.NativeMethods.@new(20u);
      if (allocated != null)
      {
        this.m_native = global::OcaNative.NativeMethods.ConstructVersion(allocated, (uint)major, (uint)minor, (uint)build, (global::OcaNative.OcaComponent)component);
      }
    }

    /// <summary>
    /// Wraps a native version; the wrapper owns it from now on.
    /// </summary>
    private unsafe OcaVersion(global::OcaNative.OcaVersion* value)
    {
      this.m_native = value;
    }
  }
}
