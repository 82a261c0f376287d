/*
 * Builds a method ID from its definition level and method index in an 8-byte native block, and
 * frees that block again. If the allocation returns null, m_native stays null and DisposeNative
 * does nothing. After freeing, DisposeNative nulls the pointer, so a second call also does
 * nothing.
 */
namespace Oca.Occ.DataTypes.Framework
{
	public sealed partial class OcaMethodID
	{
		/// <summary>
		/// Method DefLevel.MethodIndex, in the same 8-byte native block the serialization
		/// constructor builds.
		/// </summary>
		public unsafe OcaMethodID(OcaUint16 defLevel, OcaUint16 methodIndex)
		{
			global::OcaNative.OcaMethodID* allocated = (global::OcaNative.OcaMethodID*)global::OcaNative.Module1.@new(8u);
			m_native = (global::OcaNative.OcaMethodID*)0;
			if (allocated != (global::OcaNative.OcaMethodID*)0)
			{
				m_native = global::OcaNative.Module1.OcaMethodID_Construct(allocated, (ushort)defLevel, (ushort)methodIndex);
			}
		}

		private unsafe void DisposeNative()
		{
			if (m_native != (global::OcaNative.OcaMethodID*)0)
			{
				global::OcaNative.Module1.delete(m_native);
				m_native = (global::OcaNative.OcaMethodID*)0;
			}
		}
	}
}
