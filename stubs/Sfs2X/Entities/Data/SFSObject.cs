// Replacement for the SmartFoxServer 2X C# client API: ISFSObject / SFSObject, the typed key-value container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// This interface lacks much of the real ISFSObject, such as PutNull, RemoveElement, GetText,
    /// the typed array getters like GetIntArray, and the class and binary methods, so calls to them
    /// do not compile against this stub.
    /// </summary>
    public interface ISFSObject
    {
        bool ContainsKey(string key);
        bool IsNull(string key);
        string[] GetKeys();
        int Size();
        string ToJson();

        bool GetBool(string key);
        byte GetByte(string key);
        short GetShort(string key);
        int GetInt(string key);
        long GetLong(string key);
        float GetFloat(string key);
        double GetDouble(string key);
        string GetUtfString(string key);
        ISFSArray GetSFSArray(string key);
        ISFSObject GetSFSObject(string key);

        void PutBool(string key, bool val);
        void PutByte(string key, byte val);
        void PutShort(string key, short val);
        void PutInt(string key, int val);
        void PutLong(string key, long val);
        void PutFloat(string key, float val);
        void PutDouble(string key, double val);
        void PutUtfString(string key, string val);
        void PutSFSArray(string key, ISFSArray val);
        void PutSFSObject(string key, ISFSObject val);
    }

    public class SFSObject : ISFSObject
    {
        // Keys keep their insertion order (GetKeys, ToJson, the wire).
        internal readonly OrderedDictionary<string, SFSDataWrapper> Data = new OrderedDictionary<string, SFSDataWrapper>();

        /// <summary>
        /// Only NewInstance builds an object here; the real SFSObject also builds them with
        /// NewFromJsonData and NewFromBinaryData.
        /// </summary>
        public static SFSObject NewInstance() { return new SFSObject(); }

        public bool ContainsKey(string key) { return Data.ContainsKey(key); }
        public bool IsNull(string key) { return !Data.TryGetValue(key, out SFSDataWrapper w) || w.Type == SFSDataType.NULL; }
        public string[] GetKeys() { return Data.Keys.ToArray(); }
        public int Size() { return Data.Count; }

        private T Get<T>(string key, SFSDataType type, string getter)
        {
            string where = getter + "(\"" + key + "\")";
            if (!Data.TryGetValue(key, out SFSDataWrapper w))
            {
                // The real client unboxes null here: a missing number or bool fails, a missing string/object is null.
                if (default(T) == null) return default(T);
                throw new NullReferenceException(where + ": no such key in " + ToJson());
            }
            return w.As<T>(type, where);
        }

        public bool GetBool(string key) { return Get<bool>(key, SFSDataType.BOOL, "GetBool"); }
        public byte GetByte(string key) { return Get<byte>(key, SFSDataType.BYTE, "GetByte"); }
        public short GetShort(string key) { return Get<short>(key, SFSDataType.SHORT, "GetShort"); }
        public int GetInt(string key) { return Get<int>(key, SFSDataType.INT, "GetInt"); }
        public long GetLong(string key) { return Get<long>(key, SFSDataType.LONG, "GetLong"); }
        public float GetFloat(string key) { return Get<float>(key, SFSDataType.FLOAT, "GetFloat"); }
        public double GetDouble(string key) { return Get<double>(key, SFSDataType.DOUBLE, "GetDouble"); }
        public string GetUtfString(string key) { return Get<string>(key, SFSDataType.UTF_STRING, "GetUtfString"); }
        public ISFSArray GetSFSArray(string key) { return Get<ISFSArray>(key, SFSDataType.SFS_ARRAY, "GetSFSArray"); }
        public ISFSObject GetSFSObject(string key) { return Get<ISFSObject>(key, SFSDataType.SFS_OBJECT, "GetSFSObject"); }

        internal void Put(string key, SFSDataType type, object val) { Data[key] = new SFSDataWrapper(type, val); }

        public void PutBool(string key, bool val) { Put(key, SFSDataType.BOOL, val); }
        public void PutByte(string key, byte val) { Put(key, SFSDataType.BYTE, val); }
        public void PutShort(string key, short val) { Put(key, SFSDataType.SHORT, val); }
        public void PutInt(string key, int val) { Put(key, SFSDataType.INT, val); }
        public void PutLong(string key, long val) { Put(key, SFSDataType.LONG, val); }
        public void PutFloat(string key, float val) { Put(key, SFSDataType.FLOAT, val); }
        public void PutDouble(string key, double val) { Put(key, SFSDataType.DOUBLE, val); }
        public void PutUtfString(string key, string val) { Put(key, SFSDataType.UTF_STRING, val); }
        public void PutSFSArray(string key, ISFSArray val) { Put(key, SFSDataType.SFS_ARRAY, val); }
        public void PutSFSObject(string key, ISFSObject val) { Put(key, SFSDataType.SFS_OBJECT, val); }

        internal void WriteJson(Utf8JsonWriter w)
        {
            w.WriteStartObject();
            foreach (KeyValuePair<string, SFSDataWrapper> e in Data)
            {
                w.WritePropertyName(e.Key);
                e.Value.WriteJson(w);
            }
            w.WriteEndObject();
        }

        public string ToJson() { return SFSDataWrapper.ToJson(WriteJson); }
        public override string ToString() { return ToJson(); }
    }
}
