/*
 * Builds a read-only managed list of OcaLibParamSetAssignment values from a native list. The
 * list's start and end element pointers sit at byte offsets 4 and 8. The element count is the byte
 * span between them divided by the 20-byte element size. Each element is read at start + i * 20
 * and converted by an explicit cast.
 */
namespace Oca.Occ.DataTypes
{
    /// <summary>
    /// This class contains methods used for unmarshalling/marshaling between unmanaged memory and the managed object system.
    /// </summary>
    internal static class NativeParamSetAssignmentConverter
    {
        public static unsafe System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Library.OcaLibParamSetAssignment> ConvertNativeToManaged(global::OcaNative.NativeAssignmentList* native)
        {
            ushort i = 0;
            System.Collections.Generic.List<Oca.Occ.DataTypes.Library.OcaLibParamSetAssignment> list = new System.Collections.Generic.List<Oca.Occ.DataTypes.Library.OcaLibParamSetAssignment>();
            // Example: a start of 0x1000 and an end of 0x1064 span 100 bytes, which gives 5
            // elements. A span under 20 bytes gives zero, so the loop is skipped and an empty
            // collection is returned. The count is truncated to ushort and recomputed on every
            // pass.
            if ((0 < ((ushort)(((*((int*)(((byte*)(native)) 
                                + (4 + 4))) 
                            - *((int*)(((byte*)(native)) 
                                + 4))) 
                        / 20)))))
            {
                do
                {
                    global::OcaNative.OcaLibParamSetAssignment* elementPtr = ((global::OcaNative.OcaLibParamSetAssignment*)((i * 20) + *((int*)(((byte*)(native)) 
                                        + 4))));
                    Oca.Occ.DataTypes.Library.OcaLibParamSetAssignment item = ((Oca.Occ.DataTypes.Library.OcaLibParamSetAssignment)(*(elementPtr)));
                    list.Add(item);
                    i = ((ushort)((i + 1)));
                }
                while ((i < ((ushort)(((*((int*)(((byte*)(native)) 
                                        + (4 + 4))) 
                                    - *((int*)(((byte*)(native)) 
                                        + 4))) 
                                / 20)))));
            }
            return new System.Collections.ObjectModel.ReadOnlyCollection<Oca.Occ.DataTypes.Library.OcaLibParamSetAssignment>(list);
        }
    }
}
