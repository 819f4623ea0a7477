// Replacement for the SmartFoxServer 2X C# client API: the wire format of this replacement (not SFS2X's own),
// shared by the client (SmartFox) and the game server stand-in.
//
// A frame is a 4-byte big-endian length followed by one encoded SFSObject. Each value is a type byte
// (SFSDataType numbers) and its payload; strings are length-prefixed UTF-8, arrays and objects a count and
// their elements (objects: key string, then value). Every message has the key "a":
//   client -> server: "login" {user, pass, zone, params?}, "logout" {}, "join" {name | id, pass?, leave?},
//                     "ext" {cmd, params, room? (the room id), udp}, "pm" {message, to}
//   server -> client: the SFSEvent type, with the event's Params as keys; "room", "user" and "sender" are
//                     objects {id, name} that the client turns into Room / User.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;
using Sfs2X.Entities.Data;

namespace Sfs2X.Protocol
{
    public static class Wire
    {
        public const string ACTION = "a";
        public const string LOGIN = "login", LOGOUT = "logout", JOIN = "join", EXT = "ext", PM = "pm";
        public const int MaxFrame = 16 * 1024 * 1024;

        public static byte[] Encode(ISFSObject obj)
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter(ms, Encoding.UTF8)) WriteValue(w, new SFSDataWrapper(SFSDataType.SFS_OBJECT, obj));
            return ms.ToArray();
        }

        public static SFSObject Decode(byte[] data)
        {
            using (var r = new BinaryReader(new MemoryStream(data), Encoding.UTF8))
            {
                SFSDataWrapper v = ReadValue(r);
                if (v.Type != SFSDataType.SFS_OBJECT) throw new InvalidDataException("frame does not hold an SFSObject");
                return (SFSObject)v.Data;
            }
        }

        // The caller serializes writers on one stream.
        public static void WriteFrame(Stream stream, ISFSObject obj)
        {
            byte[] body = Encode(obj);
            var frame = new byte[4 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, body.Length);
            body.CopyTo(frame, 4);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        // Returns null when the stream ends cleanly between frames.
        public static SFSObject ReadFrame(Stream stream)
        {
            var head = new byte[4];
            int got = stream.ReadAtLeast(head, 4, false);
            if (got == 0) return null;
            if (got < 4) throw new EndOfStreamException("connection closed inside a frame");
            int length = BinaryPrimitives.ReadInt32BigEndian(head);
            if (length < 0 || length > MaxFrame) throw new InvalidDataException("bad frame length " + length);
            var body = new byte[length];
            stream.ReadExactly(body, 0, length);
            return Decode(body);
        }

        private static void WriteValue(BinaryWriter w, SFSDataWrapper v)
        {
            w.Write((byte)v.Type);
            switch (v.Type)
            {
                case SFSDataType.NULL: break;
                case SFSDataType.BOOL: w.Write((bool)v.Data); break;
                case SFSDataType.BYTE: w.Write((byte)v.Data); break;
                case SFSDataType.SHORT: w.Write((short)v.Data); break;
                case SFSDataType.INT: w.Write((int)v.Data); break;
                case SFSDataType.LONG: w.Write((long)v.Data); break;
                case SFSDataType.FLOAT: w.Write((float)v.Data); break;
                case SFSDataType.DOUBLE: w.Write((double)v.Data); break;
                case SFSDataType.UTF_STRING: w.Write((string)v.Data); break;
                case SFSDataType.SFS_ARRAY:
                    var arr = (SFSArray)v.Data;
                    w.Write(arr.Items.Count);
                    foreach (SFSDataWrapper item in arr.Items) WriteValue(w, item);
                    break;
                case SFSDataType.SFS_OBJECT:
                    var obj = (SFSObject)v.Data;
                    w.Write(obj.Data.Count);
                    foreach (var e in obj.Data) { w.Write(e.Key); WriteValue(w, e.Value); }
                    break;
            }
        }

        private static SFSDataWrapper ReadValue(BinaryReader r)
        {
            var type = (SFSDataType)r.ReadByte();
            switch (type)
            {
                case SFSDataType.NULL: return new SFSDataWrapper(type, null);
                case SFSDataType.BOOL: return new SFSDataWrapper(type, r.ReadBoolean());
                case SFSDataType.BYTE: return new SFSDataWrapper(type, r.ReadByte());
                case SFSDataType.SHORT: return new SFSDataWrapper(type, r.ReadInt16());
                case SFSDataType.INT: return new SFSDataWrapper(type, r.ReadInt32());
                case SFSDataType.LONG: return new SFSDataWrapper(type, r.ReadInt64());
                case SFSDataType.FLOAT: return new SFSDataWrapper(type, r.ReadSingle());
                case SFSDataType.DOUBLE: return new SFSDataWrapper(type, r.ReadDouble());
                case SFSDataType.UTF_STRING: return new SFSDataWrapper(type, r.ReadString());
                case SFSDataType.SFS_ARRAY:
                    var arr = new SFSArray();
                    for (int n = r.ReadInt32(); n > 0; n--) arr.Items.Add(ReadValue(r));
                    return new SFSDataWrapper(type, arr);
                case SFSDataType.SFS_OBJECT:
                    var obj = new SFSObject();
                    for (int n = r.ReadInt32(); n > 0; n--) { string key = r.ReadString(); obj.Data[key] = ReadValue(r); }
                    return new SFSDataWrapper(type, obj);
                default: throw new InvalidDataException("unknown value type " + (int)type);
            }
        }
    }
}
