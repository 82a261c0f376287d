// Stand-in for a system controller's Open Interface (see OiController.csproj): the events of the
// data file (events.txt) and their wire form, written as OpenInterfaceNetLibrary reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ixdalin.PRAESENSA.OpenInterface;

namespace OiController
{
    /// <summary>
    /// One line of the data file: an event (existing fault or one at a time), or the resolve of a fault.
    /// </summary>
    class EventLine
    {
        public bool Existing;
        public int Seconds;
        public bool Resolve;
        public uint ClassId;
        public TOIDiagEventGroup Group;
        public uint EventId;
        public byte[] Originator;
        public byte[] Fields;
        public string Text;
    }

    /// <summary>
    /// An event as the controller keeps it: its fields, state, times and originators.
    /// </summary>
    class ControllerEvent
    {
        public EventLine Line;
        public bool Acknowledged, Resolved, Reset;
        public uint AddTime, AcknowledgeTime, ResolveTime, ResetTime;
        public byte[] AddOriginator, AcknowledgeOriginator, ResolveOriginator, ResetOriginator;

        public ControllerEvent(EventLine line, uint addTime)
        {
            Line = line;
            AddTime = addTime;
            AddOriginator = line.Originator;
            AcknowledgeOriginator = ResolveOriginator = ResetOriginator = EventData.NoOriginator;
        }

        public TOIDiagEventState State
        {
            get
            {
                return Reset ? TOIDiagEventState.OIDES_RESET : Resolved ? TOIDiagEventState.OIDES_RESOLVED
                    : Acknowledged ? TOIDiagEventState.OIDES_ACKNOWLEDGED : TOIDiagEventState.OIDES_NEW;
            }
        }

        /// <summary>
        /// [class id][size][group][event id][state][4 times][4 originators][fields of the class]
        /// </summary>
        public byte[] ToBytes()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write(Line.ClassId);
            w.Write((uint)(8 + 28 + AddOriginator.Length + AcknowledgeOriginator.Length + ResolveOriginator.Length + ResetOriginator.Length + Line.Fields.Length));
            w.Write((int)Line.Group);
            w.Write(Line.EventId);
            w.Write((int)State);
            w.Write(AddTime);
            w.Write(AcknowledgeTime);
            w.Write(ResolveTime);
            w.Write(ResetTime);
            w.Write(AddOriginator);
            w.Write(AcknowledgeOriginator);
            w.Write(ResolveOriginator);
            w.Write(ResetOriginator);
            w.Write(Line.Fields);
            return stream.ToArray();
        }
    }

    /// <summary>
    /// Reads the data file. Lines: "login user password", "when | class | event id | originator | fields"
    /// and "when | resolve | event id"; when is "exist" or "+seconds".
    /// </summary>
    static class EventData
    {
        private static readonly Regex FIELD = new Regex("([a-z]):(?:\"([^\"]*)\"|(\\S*))");

        public static readonly byte[] NoOriginator = Originator("NoEventOriginator", "");

        public static List<EventLine> Read(string file, out string user, out string password)
        {
            List<EventLine> lines = new List<EventLine>();
            user = null;
            password = null;
            int number = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                number++;
                string text = raw.Trim();
                if (text.Length == 0 || text.StartsWith("#"))
                {
                    continue;
                }
                try
                {
                    if (text.StartsWith("login "))
                    {
                        string[] words = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        user = words[1];
                        password = words.Length > 2 ? words[2] : string.Empty;
                        continue;
                    }
                    string[] columns = text.Split('|');
                    EventLine line = new EventLine();
                    line.Text = text;
                    string when = columns[0].Trim();
                    line.Existing = when == "exist";
                    if (!line.Existing)
                    {
                        line.Seconds = int.Parse(when.TrimStart('+'));
                    }
                    string className = columns[1].Trim();
                    line.EventId = uint.Parse(columns[2].Trim());
                    if (className == "resolve")
                    {
                        line.Resolve = true;
                    }
                    else
                    {
                        Type type = LibraryType(className);
                        line.ClassId = ClassIdOf(type);
                        line.Group = typeof(Ixdalin.PRAESENSA.OpenInterface.FaultEvent).IsAssignableFrom(type) ? TOIDiagEventGroup.OIDEG_FAULTEVENTGROUP
                            : typeof(GeneralEvent).IsAssignableFrom(type) ? TOIDiagEventGroup.OIDEG_GENERALEVENTGROUP
                            : typeof(CallDiagEventV2).IsAssignableFrom(type) ? TOIDiagEventGroup.OIDEG_CALLEVENTGROUP
                            : TOIDiagEventGroup.OIDEG_UNKNOWNDIAGEVENTGROUP;
                        string originator = columns[3].Trim();
                        int space = originator.IndexOf(' ');
                        line.Originator = space < 0 ? Originator(originator, "") : Originator(originator.Substring(0, space), originator.Substring(space + 1));
                        line.Fields = Fields(columns.Length > 4 ? columns[4] : "");
                        if (line.Existing && line.Group != TOIDiagEventGroup.OIDEG_FAULTEVENTGROUP)
                        {
                            throw new InvalidDataException("only faults can exist before a subscription");
                        }
                        Check(new ControllerEvent(line, 0).ToBytes());
                    }
                    lines.Add(line);
                }
                catch (Exception e)
                {
                    throw new InvalidDataException(string.Format("{0}:{1}: {2} ({3})", file, number, e.Message, text));
                }
            }
            return lines;
        }

        public static uint ClassIdOf(Type type)
        {
            return ((ClassIdAttribute)Attribute.GetCustomAttribute(type, typeof(ClassIdAttribute), false)).ClassId;
        }

        /// <summary>
        /// An originator as it is nested in an event: [class id][size][fields].
        /// </summary>
        public static byte[] Originator(string className, string fields)
        {
            byte[] body = Fields(fields);
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            w.Write(ClassIdOf(LibraryType(className)));
            w.Write((uint)(8 + body.Length));
            w.Write(body);
            return stream.ToArray();
        }

        /// <summary>
        /// Typed values in wire order: s:text (s:"two words"), u:uint32, i:int32, b:0/1, y:byte, h:uint16.
        /// </summary>
        public static byte[] Fields(string text)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter w = new BinaryWriter(stream);
            foreach (Match match in FIELD.Matches(text))
            {
                string value = match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Value;
                switch (match.Groups[1].Value)
                {
                    case "s": OpenInterfaceMessage.WriteString(w, value); break;
                    case "u": w.Write(uint.Parse(value)); break;
                    case "i": w.Write(int.Parse(value)); break;
                    case "b": w.Write(value == "1" || value == "true"); break;
                    case "y": w.Write(byte.Parse(value)); break;
                    case "h": w.Write(ushort.Parse(value)); break;
                    default: throw new InvalidDataException("unknown field type " + match.Value);
                }
            }
            return stream.ToArray();
        }

        private static Type LibraryType(string className)
        {
            Type type = typeof(OpenInterfaceClassMarshaller).Assembly.GetType("Ixdalin.PRAESENSA.OpenInterface." + className);
            if (type == null)
            {
                throw new InvalidDataException("no class " + className + " in OpenInterfaceNetLibrary");
            }
            return type;
        }

        /// <summary>
        /// Reads the event back as the client does, so a line whose fields do not fit its class is refused at start.
        /// </summary>
        private static void Check(byte[] bytes)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(bytes));
            if (!(OpenInterfaceClassMarshaller.GetMessage(r.ReadUInt32(), r.ReadUInt32(), r) is DiagEvent) || r.BaseStream.Position != bytes.Length)
            {
                throw new InvalidDataException("the fields do not match the class");
            }
        }
    }
}
