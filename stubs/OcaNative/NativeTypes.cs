// Stand-in for the native OCA/OCP stack: the native types the managed
// wrappers (Oca, Ixdalin.Omneo.HostInterface.Windows, Oca.Ocp1, Ixdalin.CAP.OCP, Ixdalin.Omneo) point at, declared once. Opaque structs are native memory
// owned by this stand-in; enums mirror the managed enums of the same name value for value.
using System;
using System.Runtime.InteropServices;

namespace OcaNative
{
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct IAsyncDelegate
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct IOcaBlockObject
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct IOcaReader
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct IOcaWriter
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct IOcp1Service
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct IOcp1ServiceBrowser
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct IOmneoPTPClockEventHandler
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeAssignmentList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeBlockMemberList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeBoolList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeClockRateList
    {
        public int data;
        public int nextElem;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeConnectionArray
    {
        public byte* m_Connections;
        public byte* m_ConnectionsEnd;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeConnectorPinIndexMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeDBrList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeDirectFlowMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeEncodingList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeEnrollmentList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeFloat32List
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeFloat64List
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeFlowMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeGrouperCitizenVector
    {
        public int Grou_Citiz_Ii32_array_beg;
        public int Grou_Citiz_Ii32_array_end;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeGrouperGroupVector
    {
        public int Grou_Colle_Ii32_array_beg;
        public int Grou_Colle_Ii32_array_end;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeLocalFlowMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeManagerDescriptorVector
    {
        public int endOfDescriptors;
        public int startOfDescriptors;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeMatrixMembers
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeMediaClockTypeList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeMediaCodingSchemeMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeNetworkSystemInterfaceList
    {
        public int pBase;
        public int pCurrentElement;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeONoList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeObjectIdentificationList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeObjectIdentificationList2
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativePinIndexONoMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativePortIDMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativePortList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativePortMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativePropertyList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeProtoSignalPathMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeReceiveErrorMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeSignalPathMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeStreamList
    {
        public int First;
        public int Last;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeString
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeStringList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeVector
    {
        public OcaPort* _Myfirst;
        public OcaPort* _Mylast;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeVersionList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeVolumeList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct NativeVolumeMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaAgentProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaApplicationNetwork
    {
        private long data;
    }
    public enum OcaApplicationNetworkCommand : byte
    {
        None = 0,
        Prepare = 1,
        Start = 2,
        Pause = 3,
        Stop = 4,
        Reset = 5,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaApplicationNetworkProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaApplicationNetworkProxySystemInterfaceList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaApplicationNetworkServiceID
    {
        private long data;
    }
    public enum OcaApplicationNetworkState : byte
    {
        Unknown = 0,
        NotReady = 1,
        Readying = 2,
        Ready = 3,
        Running = 4,
        Paused = 5,
        Stopping = 6,
        Stopped = 7,
        Fault = 8,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaAudioLevelSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaAudioProcessingManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBasicActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBasicSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBitstring
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBitstringActuator
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBitstringActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBitstringSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBlock
    {
        private long data;
        public struct IParamSetDelegate { private long data; }
        public struct ISignalPathDelegate { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBlockFactoryConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBlockFactoryProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBlockFactoryProxyProtoObjectIdentificationList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBlockFactoryProxyProtoPortList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBlockFactoryProxyProtoSignalPathMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBlockMember
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBlockProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBlockProxyObjectIdentificationList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBlockProxySignalPathMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBooleanActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaBooleanSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaClassIdentification
    {
        private long data;
    }
    public enum OcaClassicalFilterShape : byte
    {
        None = 0,
        Butterworth = 1,
        Bessel = 2,
        Chebyshev = 3,
        LinkwitzRiley = 4,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaCodingManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaCodingManagerProxySchemesList
    {
        private long data;
    }
    public enum OcaComponent : UInt16
    {
        BootLoader = 0,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaControlNetwork
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaControlNetworkProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaCurrentSensorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaCurrentSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDBr
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDelayExtendedProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDelayProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDelayValue
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDeviceManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDeviceManagerProxyManagerDescriptorList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDeviceTimeManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDynamicsConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDynamicsCurveConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDynamicsCurveProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDynamicsCurveProxyDBrList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDynamicsCurveProxyFloat32List
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDynamicsDetectorConstructionParameters
    {
        public float maxAttackTime;
        public float maxHoldTime;
        public float maxReleaseTime;
        public float minAttackTime;
        public float minHoldTime;
        public float minReleaseTime;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDynamicsDetectorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaDynamicsFunction : byte
    {
        None = 0,
        Compress = 1,
        Limit = 2,
        Expand = 3,
        Gate = 4,
        AGC = 5,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaDynamicsProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaEvent
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterArbitraryCurve
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterArbitraryCurveConstructionParameters
    {
        public float maxAmplitude;
        public float maxFrequency;
        public float maxPhase;
        public float maxSampleRate;
        public float minAmplitude;
        public float minFrequency;
        public float minPhase;
        public float minSampleRate;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterArbitraryCurveProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterClassical
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterClassicalConstructionParameters
    {
        public float maxFrequency;
        public ushort maxOrder;
        public float minFrequency;
        public ushort minOrder;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterClassicalProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterFIR
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterFIRConstructionParameters
    {
        public uint maxLength;
        public float maxSampleRate;
        public uint minLength;
        public float minSampleRate;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterFIRProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterFIRProxyFloat32List
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterParametric
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterParametricConstructionParameters
    {
        public float maxFrequency;
        public float maxPassbandGain;
        public float minFrequency;
        public float minPassbandGain;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterParametricProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaFilterPassband : byte
    {
        None = 0,
        HiPass = 1,
        LowPass = 2,
        BandPass = 3,
        BandReject = 4,
        AllPass = 5,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterPolynomial
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterPolynomialConstructionParameters
    {
        public byte maxOrder;
        public float maxSampleRate;
        public float minSampleRate;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterPolynomialProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFilterPolynomialProxyFloat32List
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFirmwareManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFirmwareManagerProxyVersionList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFloat32Actuator
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFloat32ActuatorConstructionParameters
    {
        public float maxSetting;
        public float minSetting;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFloat32ActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFloat32SensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFloat64Actuator
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFloat64ActuatorConstructionParameters
    {
        public double maxSetting;
        public double minSetting;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFloat64ActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFloat64SensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFrequencyActuator
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFrequencyActuatorConstructionParameters
    {
        public float maxFrequency;
        public float minFrequency;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFrequencyActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaFrequencySensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGain
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGainConstructionParameters
    {
        public float maxGain;
        public float minGain;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGainProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGlobalBlockTypeIdentifier
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGrouperCitizen
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGrouperGroup
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGrouperProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGrouperProxyGrouperCitizenList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGrouperProxyGrouperEnrollmentList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaGrouperProxyGrouperGroupList
    {
        private long data;
    }
    public enum OcaGrouperStatusChangeType : byte
    {
        None = 0,
        CitizenAdded = 1,
        CitizenDeleted = 2,
        CitizenConnectionLost = 3,
        CitizenConnectionReEstablished = 4,
        CitizenError = 5,
        Enrollment = 6,
        UnEnrollment = 7,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaIdentificationActuator
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaIdentificationActuatorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaIdentificationActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaIdentificationSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaImpedance
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaImpedanceSensorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaImpedanceSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt16Actuator
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt16ActuatorConstructionParameters
    {
        public short maxSetting;
        public short minSetting;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt16ActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt16SensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt32Actuator
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt32ActuatorConstructionParameters
    {
        public int maxSetting;
        public int minSetting;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt32ActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt32SensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt64Actuator
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt64ActuatorConstructionParameters
    {
        public long maxSetting;
        public long minSetting;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt64ActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt64SensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt8Actuator
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt8ActuatorConstructionParameters
    {
        public sbyte maxSetting;
        public sbyte minSetting;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt8ActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaInt8SensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaLevelDetectionLaw : byte
    {
        None = 0,
        RMS = 1,
        Peak = 2,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaLevelSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaLibAccess : byte
    {
        None = 0,
        ReadOnly = 1,
        ReadExpand = 2,
        Full = 3,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaLibParamSetAssignment
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaLibVolIdentifier
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaLibraryManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaLibraryManagerProxyONoList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaLibrary_ParamSet
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaLibrary_Patch
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaLibrary_Program
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaManagerDescriptor
    {
        public OcaClassID ClassID;
        public ushort ClassVersion;
        public OcaString Name;
        public uint ObjectNumber;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMatrixConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMatrixProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaClock
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaClock3Proxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaMediaClockAvailability : byte
    {
        Unavailable = 0,
        Available = 1,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaClockConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaClockManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaClockManagerProxyMediaClockTypeList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaClockManagerProxyONoList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaClockProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaClockRate
    {
        private long data;
    }
    public enum OcaMediaClockType : byte
    {
        #region None 
		
		None = 0,
        #endregion
		#region Internal 
		
		Internal = 1,
        #endregion
		#region Network 
		
		Network = 2,
        #endregion
		#region External
		
		External = 3,
        #endregion,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaCoding
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaConnection
    {
        private long data;
    }
    public enum OcaMediaConnectorCommand : byte
    {
        None = 0,
        Start = 1,
        Pause = 2,
    }
    public enum OcaMediaConnectorElement : ushort
    {
        PinMap = 0x0001,
        Connection = 0x0002,
        Coding = 0x0004,
        AlignmentLevel = 0x0008,
        AlignmentGain = 0x0010,
    }
    public enum OcaMediaConnectorState : byte
    {
        Stopped = 0,
        SettingUp = 1,
        Running = 2,
        Paused = 3,
        Fault = 4,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaConnectorStatus
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaSinkConnector
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaSourceConnector
    {
        private long data;
    }
    public enum OcaMediaStreamCastMode : byte
    {
        None = 0,
        Unicast = 1,
        Multicast = 2,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaStreamParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMediaTransportNetwork
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMethod
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMethodID
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaModelDescription
    {
        public OcaString Manufacturer;
        public OcaString Name;
        public OcaString Version;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMute
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMuteConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaMuteProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaMuteState : byte
    {
        None = 0,
        Muted = 1,
        Unmuted = 2,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetwork
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkConstructionParameters
    {
        public OcaNetworkControlProtocol ControlProtocol;
        public OcaNetworkNodeID IDAdvertised;
        public OcaNetworkLinkType LinkType;
        public OcaNetworkMediaProtocol MediaProtocol;
        public NativeNetworkSystemInterfaceList SystemInterfaces;
    }
    public enum OcaNetworkControlProtocol : byte
    {
        #region None 
		
		None = 0,
        #endregion
		#region Ocp01 
		
		Ocp01 = 1,
        #endregion
		#region Ocp02 
		
		Ocp02 = 2,
        #endregion
		#region Ocp03
		
		Ocp03 = 3,
        #endregion,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkDanteConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkDanteProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkDanteProxyNetworkDanteFlowMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkHostID
    {
        private long data;
    }
    public enum OcaNetworkLinkType : byte
    {
        None = 0,
        EthernetWired = 1,
        EthernetWireless = 2,
        Usb = 3,
        SerialP2p = 4,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkManagerProxyONoList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkMediaEndPoint
    {
        private long data;
    }
    public enum OcaNetworkMediaEndPointType : byte
    {
        #region None 
		
		None = 0,
        #endregion
		#region ConnectionOriented 
		
		ConnectionOriented = 1,
        #endregion
		#region Connectionless 
		
		Connectionless = 2,
        #endregion,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkMediaPortConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkMediaPortDanteProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkMediaPortDanteProxyEncodingList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkMediaPortDanteProxyStringList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkMediaPortID
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkMediaPortProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkMediaPortProxyNetworkMediaConnectionList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkMediaPortProxyPortIDMap
    {
        private long data;
    }
    public enum OcaNetworkMediaProtocol : byte
    {
        #region None 
		
		None = 0,
        #endregion
		#region AV3 
		
		Av3 = 1,
        #endregion
		#region AvbTp 
		
		AvbTp = 2,
        #endregion
		#region Dante 
		
		Dante = 3,
        #endregion
		#region Cobranet 
		
		Cobranet = 4,
        #endregion
		#region Aes67
		
		Aes67 = 5,
        #endregion
		#region Smpte 
		
		Smpte = 6,
        #endregion
		#region Livewire 
		
		Livewire = 7,
        #endregion
		#region OmneoBridge 
		
		OmneoBridge = 8,
        #endregion,
    }
    public enum OcaNetworkMediaSourceOrSink : byte
    {
        None = 0,
        Source = 1,
        Sink = 2,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkProxyNetworkSystemInterfaceIDList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkProxyONoList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkSignalChannelDante
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkSignalChannelDanteID
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkSignalChannelDanteProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkSignalChannelID
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkSignalChannelProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkSignalChannelProxyConnectorPinIndexMap
    {
        private long data;
    }
    public enum OcaNetworkSignalChannelStatus : byte
    {
        NotConnected = 0,
        Connected = 1,
        Muted = 2,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkStatistics
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNetworkSystemInterfaceDescriptor
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNumericObserverConstructionParameters
    {
        public OcaProperty ObservedProperty;
        public bool TwoWay;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNumericObserverListProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaNumericObserverProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaOPath
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaObjectIdentification
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaObjectSearchResult
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaOrganizationID
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPanBalance
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPanBalanceConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPanBalanceProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaParametricEQShape : byte
    {
        None = 0,
        Peq = 1,
        LowShelv = 2,
        HighShelv = 3,
        LowPass = 4,
        HighPass = 5,
        BandPass = 6,
        AllPass = 7,
        Notch = 8,
        ToneControlLowFixed = 9,
        ToneControlLowSliding = 10,
        ToneControlHighFixed = 11,
        ToneControlHighSliding = 12,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPhysicalPosition
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPhysicalPositionConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPhysicalPositionProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPilotToneDetectorSpec
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPolarity
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPolarityConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPolarityProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaPolarityState : byte
    {
        None = 0,
        NonInverted = 1,
        Inverted = 2,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPort
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPortList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPositionAndRotation
    {
        private long data;
    }
    public enum OcaPositionAndRotationFlags : ushort
    {
        None = 0,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPowerManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPowerManagerProxyONoList
    {
        private long data;
    }
    public enum OcaPowerState : byte
    {
        None = 0,
        Working = 1,
        Standby = 2,
        Off = 3,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPowerSupplyProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaPresentationUnit : byte
    {
        dBu = 0,
        dBV = 1,
        V = 2,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaProperty
    {
        private long data;
    }
    public enum OcaPropertyChangeType : byte
    {
        None = 0,
        CurrentChanged = 1,
        MinChanged = 2,
        MaxChanged = 3,
        ItemAdded = 4,
        ItemChanged = 5,
        ItemDeleted = 6,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaPropertyID
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaProtoObjectIdentification
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaProtoPort
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaProtoPortIDStruct
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaRamperProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaReusableBlock
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaRoot
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaRootConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaRootProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaRootProxyAsyncDelegate
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSignalGenerator
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSignalGeneratorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSignalGeneratorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSignalInput
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSignalInputConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSignalInputProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSignalOutput
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSignalOutputConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSignalOutputProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSignalPath
    {
        private long data;
    }
    public enum OcaStatus : byte
    {
        OK = 0,
        ProtocolVersionError = 1,
        DeviceError = 2,
        Locked = 3,
        BadFormat = 4,
        BadONo = 5,
        ParameterError = 6,
        ParameterOutOfRange = 7,
        NotImplemented = 8,
        InvalidRequest = 9,
        ProcessingFailed = 10,
        BadMethod = 11,
        PartiallySucceeded = 12,
        Timeout = 13,
        BufferOverflow = 14,
        PermissionDenied = 15,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStream
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStreamConnectorID
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStreamConnectorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStreamConnectorProxyOcaStreamList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStreamConnectorProxyPinIndexONoMap
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStreamNetworkDanteProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStreamNetworkProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStreamNetworkProxyNetworkSystemInterfaceIDList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStreamNetworkProxyONoList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaString
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStringActuatorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStringActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStringSensor
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaStringSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSubscriptionManager
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSummingPoint
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSummingPointConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSummingPointProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaSweepType : byte
    {
        None = 0,
        Linear = 1,
        Logarithmic = 2,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSwitchConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSwitchProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSwitchProxyBooleanList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaSwitchProxyStringList
    {
        private long data;
    }
    public enum OcaTaskState : byte
    {
        None = 0,
        NotPrepared = 1,
        Disabled = 2,
        Enabled = 3,
        Running = 4,
        Completed = 5,
        Failed = 6,
        Stopped = 7,
        Aborted = 8,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaTaskStatus
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaTemperatureActuatorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaTemperatureActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaTemperatureSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaTimeIntervalSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaTimeProtocol : byte
    {
        Undefined = 0,
        None = 1,
        Private = 2,
        Ntp = 3,
        Sntp = 4,
        Ieee1588_2002 = 5,
        Ieee1588_2008 = 6,
        IeeeAvb = 7,
        Aes11 = 8,
        Genlock = 9,
    }
    public enum OcaTimeReferenceType : byte
    {
        Undefined = 0,
        Internal = 1,
        Private = 2,
        Gps = 3,
        Galileo = 4,
        Glonass = 5,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaTimeSource
    {
        private long data;
    }
    public enum OcaTimeSourceAvailability : byte
    {
        Unavailable = 0,
        Available = 1,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaTimeSourceConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaTimeSourceProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaTimeSourceSyncStatus : byte
    {
        Undefined = 0,
        Unsynchronized = 1,
        Synchronizing = 2,
        Synchronized = 3,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint16ActuatorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint16ActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint16SensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint32ActuatorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint32ActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint32SensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint64ActuatorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint64ActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint64SensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint8ActuatorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint8ActuatorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaUint8SensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaVersion
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaVoltageSensorConstructionParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaVoltageSensorProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    public enum OcaWaveformType : byte
    {
        #region None 
		
		None = 0,
        #endregion
		#region DC 
		
		DC = 1,
        #endregion
		#region Sine 
		
		Sine = 2,
        #endregion
		#region Square 
		
		Square = 3,
        #endregion
		#region Impulse 
		
		Impulse = 4,
        #endregion
		#region PinkNoise 
		
		PinkNoise = 5,
        #endregion
		#region WhiteNoise
		
		WhiteNoise = 6,
        #endregion,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcaWorkerProxyPortList
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct Ocp1ConnectParameters
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct Ocp1HostInterface
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct Ocp1HostInterfaceFactory
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct Ocp1Network
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct Ocp1NetworkAddress
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct Ocp1ServiceBrowseReply
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct Ocp1ServiceRegisterReply
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpArniManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpDeviceManager
    {
        private long data;
        public enum OperationalState : byte
        {
            None = 0,
            Operational = 0,
            Initializing = 1,
            Updating = 2,
            ShuttingDown = 3,
        }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpDeviceManagerProxy
    {
        private long data;
        public struct EventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpEventData
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpMessageCommand
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpMessageCommandWithResponse
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpMessageCommandWithoutResponse
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpMessageGeneral
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpMessageKeepAlive
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpMessageNotification
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpMessageResponse
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpPeriodicSubscription
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpPropertyChangedBoolEventData
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpPropertyChangedEventData
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpPropertyChangedStringEventData
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpPropertyChangedUInt32EventData
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpPropertyChangedUInt8EventData
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpPropertyID
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpRoot
    {
        private long data;
    }
    public enum OcpStatus
    {
        OK = 0,
        BadParameter = 1,
        DeviceSpecific = 2,
        RequestInProgress = 3,
        OutOfMemory = 4,
        AlreadyExists = 5,
        BadState = 6,
        NoConnection = 7,
        WaitHandle = 8,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpSubscription
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OcpVersion
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OmneoAes67NodeHelper
    {
        private long data;
        public struct IAes67NodeChangedEventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OmneoBridgeHelper
    {
        private long data;
        public struct IOmneoBridgeNotificationEventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OmneoDanteNodeHelper
    {
        private long data;
        public struct IDanteNodeChangedEventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OmneoMediaStreamParametersSt2110
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OmneoNeighborDiscoveryHelper
    {
        private long data;
        public struct IOmneoNeighborDiscoveryNotificationEventHandler { private long data; }
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OmneoNetworkDanteFlow
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OmneoNetworkDanteLocalFlow
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct OmneoServiceCounter
    {
        private long data;
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct ProxyEventHandler
    {
        private long data;
    }
    public enum SocketNetworkProtocolType 
    {
        Tcp = 0,
        TcpProtocol = Tcp,
        PROTOCOL_TCP = Tcp,
        Udp = 1,
        TCPandUDP = 2,
    }
    [StructLayout(LayoutKind.Sequential)]
    public unsafe partial struct SoltenorGrouperEnrollment
    {
        private long data;
    }
    public enum SupportedIpControlNetwork 
    {
        Tcp = 0,
        IPv4 = 1,
        IPv6 = 2,
    }
    public enum ZeroConfStatusCode 
    {
        SUCCESS = 0,
        UNKNOWN = -65537,
        NO_SUCH_NAME = -65538,
        NO_MEMORY = -65539,
        BAD_PARAM = -65540,
        BAD_REFERENCE = -65541,
        BAD_STATE = -65542,
        NOT_INITIALIZED = -65551,
        ALREADY_REGISTERED = -65547,
        NAME_CONFLICT = -65548,
        SERVICE_NOT_RUNNING = -65563,
    }
    public unsafe delegate void OnServiceRegisterReplyDelegate(ZeroConfStatusCode statusCode, IOcp1Service* service);
    public unsafe delegate void OnServiceBrowseReplyDelegate(ZeroConfStatusCode statusCode, IOcp1Service* service, bool added, bool moreComing);
}
