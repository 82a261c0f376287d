/*
 * Copies a native vector of manager descriptors, given as start and end pointers, into a read-only
 * managed collection.
 */
using System;
using System.Collections.Generic;
using Oca.Occ.DataTypes.Management;
using System.Collections.ObjectModel;

namespace Oca.Occ.DataTypes
{
    static class ManagerDescriptorConverter
                   {
                       public unsafe static ReadOnlyCollection<OcaManagerDescriptor> ConvertNativeToManaged(global::OcaNative.NativeManagerDescriptorVector* native)
                       {
                           List<OcaManagerDescriptor> nvl = new List<OcaManagerDescriptor>();
                           // Count is the byte span divided by the native struct size; for
                           // example, a 48-byte span of 16-byte structs gives 3.
                           for (UInt16 i = 0; i < ((native->endOfDescriptors - native->startOfDescriptors) / (UInt32)sizeof(global::OcaNative.OcaManagerDescriptor)); i++)
                           {
                               // Reads element i at byte offset i times the struct size.
                               var descriptor = *(global::OcaNative.OcaManagerDescriptor*)((Byte*)(native->startOfDescriptors) + (i * sizeof(global::OcaNative.OcaManagerDescriptor)));
                               // Adding needs an implicit conversion from the native struct to the
                               // managed descriptor.
                               nvl.Add(descriptor);
                           }
                           return new ReadOnlyCollection<OcaManagerDescriptor>(nvl);    
                       }
    }
}
