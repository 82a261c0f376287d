namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// Native status codes as the managed OcaStatus; both enums hold the same values.
    /// </summary>
    internal static class NativeStatusConverter
    {
        public static Oca.Occ.DataTypes.Framework.OcaStatus ConvertNativeToManaged(this global::OcaNative.OcaStatus status)
        {
            return (Oca.Occ.DataTypes.Framework.OcaStatus)(byte)status;
        }
    }
}
