/*
 * Turns a native version list into a read-only managed collection, wrapping each 20-byte element
 * through OcaVersion's explicit pointer conversion.
 */
namespace Oca.Occ.DataTypes
{
  internal static class VersionListConverter
  {
    public static unsafe System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaVersion> ConvertNativeToManaged(global::OcaNative.NativeVersionList* native)
    {
      System.Collections.Generic.List<Oca.Occ.DataTypes.Framework.OcaVersion> versions = new System.Collections.Generic.List<Oca.Occ.DataTypes.Framework.OcaVersion>();
      ushort index = 0;
      // The count is the byte span between the end address at offset 8 and the start at offset 4,
      // divided by 20 and cut to ushort. A 60-byte span gives 3 elements, and an empty span gives
      // none.
      while (index < (ushort)((*(int*)((byte*)native + 8) - *(int*)((byte*)native + 4)) / 20))
      {
        global::OcaNative.OcaVersion* item = (global::OcaNative.OcaVersion*)(index * 20 + *(int*)((byte*)native + 4));
        versions.Add((Oca.Occ.DataTypes.Framework.OcaVersion)item);
        index = (ushort)(index + 1);
      }
      return new System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Framework.OcaVersion>(versions);
    }
  }
}
