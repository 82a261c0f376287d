/*
 * Copies a native clock-rate list into a read-only managed collection, stepping through its buffer
 * in 20-byte records and converting each one with the explicit OcaMediaClockRate cast.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Oca.Occ.DataTypes.Sampling;

namespace Oca.Occ.DataTypes
{
	internal static class MediaClockRateConverter
	{
		public static unsafe ReadOnlyCollection<OcaMediaClockRate> ConvertNativeToManaged(global::OcaNative.NativeClockRateList* native)
		{
			List<OcaMediaClockRate> list = new List<OcaMediaClockRate>();
			ushort index = default(ushort);
			index = (ushort)0;
			// Count is the span from data to nextElem divided by 20, truncated to ushort; an empty
			// span gives an empty collection.
			while (index < (ushort)((native->nextElem - native->data) / 20))
			{
				global::OcaNative.OcaMediaClockRate* item = (global::OcaNative.OcaMediaClockRate*)(void*)(index * 20 + native->data);
				list.Add((OcaMediaClockRate)item);
				index = (ushort)(index + 1);
			}
			return new ReadOnlyCollection<OcaMediaClockRate>(list);
		}
	}
}
