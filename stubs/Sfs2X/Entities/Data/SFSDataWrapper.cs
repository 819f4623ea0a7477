// Replacement for the SmartFoxServer 2X C# client API: SFSDataType / SFSDataWrapper, one typed value of an SFSObject or SFSArray.
using System;
using System.Text.Json;

namespace Sfs2X.Entities.Data
{
    // Same numbers as the real client's SFSDataType, for the types this replacement carries.
    internal enum SFSDataType : byte
    {
        /// <summary>
        /// The typed arrays (9 to 16) and the real enum's class and text types are not defined, so
        /// only these eleven types can be stored, written or read.
        /// </summary>
        NULL = 0, BOOL = 1, BYTE = 2, SHORT = 3, INT = 4, LONG = 5, FLOAT = 6, DOUBLE = 7, UTF_STRING = 8,
        SFS_ARRAY = 17, SFS_OBJECT = 18
    }

    internal sealed class SFSDataWrapper
    {
        public readonly SFSDataType Type;
        public readonly object Data;

        public SFSDataWrapper(SFSDataType type, object data)
        {
            Type = data == null ? SFSDataType.NULL : type;
            Data = data;
        }

        // The real client unboxes the stored value, so a getter of another type fails.
        public T As<T>(SFSDataType type, string where)
        {
            if (Type == type) return (T)Data;
            if (Type == SFSDataType.NULL && default(T) == null) return default(T);
            throw new InvalidCastException(where + ": the value is " + Type + ", not " + type);
        }

        public void WriteJson(Utf8JsonWriter w)
        {
            switch (Type)
            {
                case SFSDataType.NULL: w.WriteNullValue(); break;
                case SFSDataType.BOOL: w.WriteBooleanValue((bool)Data); break;
                case SFSDataType.BYTE: w.WriteNumberValue((byte)Data); break;
                case SFSDataType.SHORT: w.WriteNumberValue((short)Data); break;
                case SFSDataType.INT: w.WriteNumberValue((int)Data); break;
                case SFSDataType.LONG: w.WriteNumberValue((long)Data); break;
                case SFSDataType.FLOAT: w.WriteNumberValue((float)Data); break;
                case SFSDataType.DOUBLE: w.WriteNumberValue((double)Data); break;
                case SFSDataType.UTF_STRING: w.WriteStringValue((string)Data); break;
                case SFSDataType.SFS_ARRAY: ((SFSArray)Data).WriteJson(w); break;
                case SFSDataType.SFS_OBJECT: ((SFSObject)Data).WriteJson(w); break;
            }
        }

        internal static string ToJson(Action<Utf8JsonWriter> write)
        {
            var ms = new System.IO.MemoryStream();
            var options = new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
            using (var w = new Utf8JsonWriter(ms, options)) write(w);
            return System.Text.Encoding.UTF8.GetString(ms.ToArray());
        }
    }
}
