/*
 * Decides whether a discovered device can be handled. The first overload checks the model
 * identifier alone. The second also requires the number of reported interfaces to match what that
 * device family expects. The enums list each family's interface slots, and the last member of each
 * equals the slot count. The second overload writes rejected devices to the console.
 */
using System;
using System.Linq;

namespace Ixdalin.Praesensa.NetworkConfigurator.Library
{
    public static class DeviceSupport
    {
        /// <summary>
        /// Plain membership test over the same identifiers that the other overload groups by
        /// family; an unknown or null identifier reaches default and returns false.
        /// </summary>
        public static bool IsDeviceSupported(string modelGuid)
        {
            switch (modelGuid)
            {
                case PRASCL_MODELGUID:
                case PRASCS_MODELGUID:
                case PRACSLD_MODELGUID:
                case PRACSLW_MODELGUID:
                case PRACSBK_MODELGUID:
                case PRAAD604_MODELGUID:
                case PRAAD608_MODELGUID:
                case PRAMPS3_MODELGUID:
                case PRAANS_MODELGUID:
                case PRAIM16C8_MODELGUID:
                case PRAIM2A2_MODELGUID:
                case PRAWCP_MODELGUID:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsDeviceSupported(DeviceInfoReceivedEventArgs args)
        {
            bool isSupported = false;
            // Checking both properties first lets the Count and indexer accesses below run without
            // their own null checks.
            if (args.ConnectionInfo == null || args.NetworkInterfaces == null)
            {
                return false;
            }

            switch (args.ConnectionInfo.ModelGUID)
            {
                case PRASCL_MODELGUID:
                case PRASCS_MODELGUID:
                    // System controllers pass with 3 interfaces (MaxNumberOfNetworks) or with
                    // exactly 1 (the value of GlitchFree), so a count of 2 is rejected.
                    isSupported =  (args.NetworkInterfaces.Count == (int)NetworkIndexSystemController.MaxNumberOfNetworks ||
                                    args.NetworkInterfaces.Count == (int)NetworkIndexSystemController.GlitchFree);
                    break;
                case PRACSLD_MODELGUID:
                case PRACSLW_MODELGUID:
                case PRACSBK_MODELGUID:
                    // Call stations need exactly 2 interfaces, which is the member count before
                    // MaxNumberOfNetworks in NetworkIndexCallStation.
                    isSupported = args.NetworkInterfaces.Count == (int)NetworkIndexCallStation.MaxNumberOfNetworks;
                    break;
                case PRAAD604_MODELGUID:
                case PRAAD608_MODELGUID:
                case PRAMPS3_MODELGUID:
                case PRAANS_MODELGUID:
                case PRAIM16C8_MODELGUID:
                case PRAIM2A2_MODELGUID:
                case PRAWCP_MODELGUID:
                    // Other devices need exactly one interface, and its index must be 0; because
                    // && short-circuits, the [0] access only runs when Count is 1.
                    isSupported = (args.NetworkInterfaces.Count == (int)NetworkIndexDevice.MaxNumberOfNetworks &&
                                    args.NetworkInterfaces[0].InterfaceIndex == INTERFACE_INDEX_DEVICE);
                    break;
            }

            // Model identifiers that match no case keep the initial false, so they are logged here
            // as well.
            if(!isSupported)
            {
                Console.WriteLine("Device not supported, hostname:{0} modelGUID:{1} NrNetworkAdapters:{2}",
                    args.ConnectionInfo.Hostname, args.ConnectionInfo.ModelGUID, args.NetworkInterfaces.Count);
            }

            return isSupported;
        }

        public enum NetworkIndexCallStation
        {
            NetworkProcessor = 0,
            GuiProcessor,
            MaxNumberOfNetworks
        }

        public enum NetworkIndexDevice
        {
            NetworkProcessor = 0,
            MaxNumberOfNetworks
        }

        public enum NetworkIndexSystemController
        {
            NetworkProcessor = 0,
            GlitchFree,
            HostProcessor,
            MaxNumberOfNetworks
        }

        /// <summary>
        /// Evaluates to 0, the index that a single-interface device must report.
        /// </summary>
        const int INTERFACE_INDEX_DEVICE = (int)NetworkIndexDevice.NetworkProcessor;

        public const String PRASCL_MODELGUID = "001C4400001001";
        public const String PRASCS_MODELGUID = "001C440000100A";
        public const String PRAAD604_MODELGUID = "001C4400001008";
        public const String PRAAD608_MODELGUID = "001C4400001003";
        public const String PRACSLD_MODELGUID = "001C4400001002";
        public const String PRACSLW_MODELGUID = "001C4400001007";
        public const String PRACSBK_MODELGUID = "001C440000100D";
        public const String PRAMPS3_MODELGUID = "001C4400001004";
        public const String PRAANS_MODELGUID = "001C440000100C";
        public const String PRAIM16C8_MODELGUID = "001C440000100F";
        public const String PRAIM2A2_MODELGUID = "001C4400001010";
        public const String PRAWCP_MODELGUID = "001C4400001011";
    }
}
