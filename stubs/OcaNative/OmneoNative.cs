// Stand-in for the native Omneo extension functions of Ixdalin.Omneo that hand their work to the
// host-interface stand-in: Dante flows are copied as HostInterfaceNative keeps them.
namespace OcaNative
{
    public static unsafe partial class NativeMethods
    {
        public static OmneoNetworkDanteFlow* CopyDanteFlow(OmneoNetworkDanteFlow* destination, OmneoNetworkDanteFlow* source)
        {
            return (OmneoNetworkDanteFlow*)HostInterfaceNative.DanteFlow_Copy(destination, source);
        }

        public static OmneoNetworkDanteLocalFlow* CopyDanteLocalFlow(OmneoNetworkDanteLocalFlow* destination, OmneoNetworkDanteLocalFlow* source)
        {
            return (OmneoNetworkDanteLocalFlow*)HostInterfaceNative.DanteFlow_Copy(destination, source);
        }
    }

    public static unsafe partial class OCPDeviceManagerProxy_Helper
    {
        /// <summary>The OCP device manager's object number.</summary>
        public static uint OBJECT_NUMBER => 1;
    }

    public static unsafe partial class OCPArniManagerProxy_Helper
    {
        /// <summary>The OCP ARNI manager's object number.</summary>
        public static uint OBJECT_NUMBER => 5;
    }
}
