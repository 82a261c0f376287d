/*
 * Converts a native array of fixed-size connection records into a read-only managed collection by
 * stepping through its bytes one record at a time and converting each record's address.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Oca.Occ.DataTypes;
using Oca.Occ.DataTypes.Network.Media;

namespace Oca.Occ.DataTypes
{
	static class NetworkMediaConnectionConverter
	{
		private const int NativeConnectionSize = 144;

		unsafe public static ReadOnlyCollection<OcaNetworkMediaConnection> ConvertNativeToManaged(global::OcaNative.NativeConnectionArray* native)
		{
			ushort i;
			List<Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaConnection> list = new List<Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaConnection>();
			i = 0;
			// The record count is the byte span between the end and start pointers divided by the
			// record size, so 432 bytes gives 3 records.
			while (i < (ushort)((native->m_ConnectionsEnd - native->m_Connections) / NativeConnectionSize)) {
				byte* ptr = native->m_Connections + i * NativeConnectionSize;
				// Uses the type's explicit conversion from IntPtr on each record's address.
				list.Add((Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaConnection)new IntPtr(ptr));
				i = (ushort)(1 + i);
			}
			return new ReadOnlyCollection<Oca.Occ.DataTypes.Network.Media.OcaNetworkMediaConnection>(list);
		}

	}
}
