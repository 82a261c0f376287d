/*
 * Fault event classes, each derived from FaultEvent and tagged with a ClassId. All of them except
 * DET_TestFault and DET_TestUpdatableFault carry the same number as the TOIDiagEventType member
 * whose name matches theirs. Every Unmarshal calls base.Unmarshal first and then reads the class's
 * own fields, if any, from the same BinaryReader, so those fields follow the base fields in the
 * stream. Each Size getter returns base.Size plus the bytes of those fields: nothing for the plain
 * classes, 4 for a UInt32 (a Severity or a TestId), and 4 plus StringLength for a string. Size and
 * Unmarshal must be changed together whenever a field is added.
 */
using System.IO;
using System;

namespace Ixdalin.PRAESENSA.OpenInterface
{
    /// <summary>
    /// 4617263 is also the value of OIDET_PowerMainsSupplyFault, so this class and that enum member
    /// name the same event; changing either number alone breaks the match.
    /// </summary>
    [ClassId(4617263U)]
    public class DET_PowerMainsSupplyFault : FaultEvent
    {
        /// <summary>
        /// With no fields of its own, the event is exactly as long as its FaultEvent part; the same
        /// holds for every class below whose Size just returns base.Size.
        /// </summary>
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        /// <summary>
        /// Only the base fields are read, and the reader is left right after them.
        /// </summary>
        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617232U)]
    public class DET_PowerSupplyAFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617233U)]
    public class DET_PowerSupplyBFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617287U)]
    public class DET_PowerSupplyFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617289U)]
    public class DET_RedundantDataPathFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617284U)]
    public class DET_RemoteBackupPowerFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617286U)]
    public class DET_RemoteFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617285U)]
    public class DET_RemoteGroundFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617283U)]
    public class DET_RemoteMainPowerFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617280U)]
    public class DET_RemoteOutputConfigurationFault : FaultEvent
    {
        /// <summary>
        /// Null until Unmarshal has run, and it is the value that Size hands to StringLength.
        /// </summary>
        private string m_RemoteZoneGroupName;

        public string RemoteZoneGroupName
        {
            get { return m_RemoteZoneGroupName; }
        }

        public override int Size
        {
            get
            {
                // The 4 is counted on top of whatever StringLength returns for the name; with a
                // base.Size of 20 and a StringLength of 6, for instance, the result is 30. The sum
                // has to cover exactly what Unmarshal reads below.
                return base.Size + 4 + OpenInterfaceMessage.StringLength(m_RemoteZoneGroupName);
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // Read after the base fields, in the same order that Size counts them.
            m_RemoteZoneGroupName = OpenInterfaceMessage.ReadString(r);
        }
    }

    [ClassId(4617278U)]
    public class DET_RemoteOutputFault : FaultEvent
    {
        private Severity m_Severity;

        public Severity Severity
        {
            get { return m_Severity; }
        }

        public override int Size
        {
            get
            {
                // The extra 4 bytes are the UInt32 that Unmarshal turns into a Severity.
                return base.Size + 4;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // The cast does not check the value: 0 gives Low, 1 gives High, and any other number
            // is kept as an unnamed Severity without raising an error.
            m_Severity = (Severity)r.ReadUInt32();
        }
    }

    [ClassId(4617279U)]
    public class DET_RemoteOutputLoopFault : FaultEvent
    {
        private string m_RemoteZoneGroupName;

        public string RemoteZoneGroupName
        {
            get { return m_RemoteZoneGroupName; }
        }

        public override int Size
        {
            get
            {
                return base.Size + 4 + OpenInterfaceMessage.StringLength(m_RemoteZoneGroupName);
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            m_RemoteZoneGroupName = OpenInterfaceMessage.ReadString(r);
        }
    }

    [ClassId(4617282U)]
    public class DET_RemoteSystemFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617288U)]
    public class DET_StackedSwitchMismatchFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    [ClassId(4617273U)]
    public class DET_SynchronizationFault : FaultEvent
    {
        public override int Size
        {
            get
            {
                return base.Size;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
        }
    }

    /// <summary>
    /// Unlike the other classes here, 4620272 has no member in TOIDiagEventType.
    /// </summary>
    [ClassId(4620272U)]
    public class DET_TestFault : FaultEvent
    {
        private UInt32 m_TestId;

        public UInt32 TestId
        {
            get { return m_TestId; }
        }

        public override int Size
        {
            get
            {
                return base.Size + 4;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // A raw UInt32 kept as it is; the 4 in Size stands for these bytes.
            m_TestId = r.ReadUInt32();
        }
    }

    /// <summary>
    /// Same layout as DET_TestFault, a base part plus one UInt32, but with a different ClassId,
    /// 4620274, which also has no TOIDiagEventType member.
    /// </summary>
    [ClassId(4620274U)]
    public class DET_TestUpdatableFault : FaultEvent
    {
        private UInt32 m_TestId;

        public UInt32 TestId
        {
            get { return m_TestId; }
        }

        public override int Size
        {
            get
            {
                return base.Size + 4;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            m_TestId = r.ReadUInt32();
        }
    }

    [ClassId(4617229U)]
    public class DET_UnitResetFault : FaultEvent
    {
        private string m_ChipType;

        public string ChipType
        {
            get { return m_ChipType; }
        }

        public override int Size
        {
            get
            {
                // Same shape as the zone group name in DET_RemoteOutputLoopFault: 4 plus
                // StringLength of the chip type, which stays null until Unmarshal has read it.
                return base.Size + 4 + OpenInterfaceMessage.StringLength(m_ChipType);
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            m_ChipType = OpenInterfaceMessage.ReadString(r);
        }
    }

    [ClassId(4617277U)]
    public class DET_VoIPFault : FaultEvent
    {
        private Severity m_Severity;

        public Severity Severity
        {
            get { return m_Severity; }
        }

        public override int Size
        {
            get
            {
                return base.Size + 4;
            }
        }

        public override void Unmarshal(BinaryReader r)
        {
            base.Unmarshal(r);
            // Same unchecked cast as in DET_RemoteOutputFault, so a wire value of 1 reads as High.
            m_Severity = (Severity)r.ReadUInt32();
        }
    }
}
