/*
 * Copies a list of network system interface IDs into the interface list of the native construction
 * parameters. Each ID is first turned into its native pointer.
 */
using System;
using System.Collections.ObjectModel;

namespace Oca.Occ.ConstructionParameters
{
namespace Agents
{
    using Oca.Occ.DataTypes.Network;

    public abstract partial class OcaNetworkConstructionParameters
    {
        /// <summary>
        /// Writes the system interfaces into the native structure's interface list.
        /// </summary>
        private unsafe void SetSystemInterfaces(ReadOnlyCollection<OcaNetworkSystemInterfaceID> systemInterfaces)
        {
            // A null list counts as empty, so the native list is set with zero entries instead of
            // throwing.
            IntPtr[] interfaces = new IntPtr[null == systemInterfaces ? 0 : systemInterfaces.Count];
            for (int i = 0; i < interfaces.Length; i++)
            {
                interfaces[i] = (IntPtr)systemInterfaces[i].op_Implicit();
            }
            global::OcaNative.ManagedAdditionsNative.NativeNetworkSystemInterfaceList_Set(&NativeParameters->SystemInterfaces, interfaces);
            // Only raw pointers reached the native call, so the managed IDs are kept alive until
            // it returns.
            GC.KeepAlive(systemInterfaces);
        }
    }
}
}
