/*
 * Copies each port from a native vector's contiguous element range into a managed list, converting
 * it by explicit cast, and returns the list read-only.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Oca.Occ.DataTypes
{
	static class NativeConverter
	{
		public static unsafe ReadOnlyCollection<BlockMatrix.OcaPort> ConvertNativeToManaged(global::OcaNative.NativeVector* native)
		{
		    var list = new List<BlockMatrix.OcaPort>();
		    // The pointer difference counts elements rather than bytes, and the ushort cast keeps
		    // only the low 16 bits of that count.
		    for (ushort i = 0; i < (ushort)(native->_Mylast - native->_Myfirst); i++)
		    {
		        global::OcaNative.OcaPort* element = native->_Myfirst + i;
		        list.Add((BlockMatrix.OcaPort)element);
		    }
		    return new ReadOnlyCollection<BlockMatrix.OcaPort>(list);
		}
	}
}
