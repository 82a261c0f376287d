/*
 * Copies each 8-byte record of a native enrollment list into a read-only managed collection by
 * walking from the list's begin pointer to its end pointer.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
namespace Oca.Occ.DataTypes {
	internal static class EnrollmentMarshaller {
		public unsafe static ReadOnlyCollection<Agent.OcaGrouperEnrollment> ConvertNativeToManaged(global::OcaNative.NativeEnrollmentList* native) {
			ushort index;
			List<Agent.OcaGrouperEnrollment> list = new List<Agent.OcaGrouperEnrollment>();
			index = 0;
			// The record count is the 32-bit end pointer at offset 8 minus the begin pointer at
			// offset 4, divided by 8 and truncated to ushort; begin 0x1000 and end 0x1028 give 5
			// records, and an empty list returns an empty collection.
			if (index < (ushort)((*(int*)((byte*)native + 8) - *(int*)((byte*)native + 4)) >> 3)) {
				do {
					// Record address is begin plus index times 8.
					global::OcaNative.SoltenorGrouperEnrollment* ptr = (global::OcaNative.SoltenorGrouperEnrollment*)((index << 3) + *(int*)((byte*)native + 4));
					list.Add((Agent.SoltenorGrouperEnrollment)ptr);
				} while (++index < (ushort)((*(int*)((byte*)native + 8) - *(int*)((byte*)native + 4)) >> 3));
			}
			return new ReadOnlyCollection<Agent.OcaGrouperEnrollment>(list);
		}
	}
}
