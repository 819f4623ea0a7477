// Replacement for the SmartFoxServer 2X C# client API: ISFSArray / SFSArray, the typed list container.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// This interface lacks much of the real ISFSArray, such as AddNull, Contains, GetElementAt and
    /// the typed array getters like GetIntArray, so calls to them do not compile against this stub.
    /// </summary>
    public interface ISFSArray : ICollection, IEnumerable
    {
        int Size();
        bool IsNull(int index);
        string ToJson();

        bool GetBool(int index);
        byte GetByte(int index);
        short GetShort(int index);
        int GetInt(int index);
        long GetLong(int index);
        float GetFloat(int index);
        double GetDouble(int index);
        string GetUtfString(int index);
        ISFSArray GetSFSArray(int index);
        ISFSObject GetSFSObject(int index);

        void AddBool(bool val);
        void AddByte(byte val);
        void AddShort(short val);
        void AddInt(int val);
        void AddLong(long val);
        void AddFloat(float val);
        void AddDouble(double val);
        void AddUtfString(string val);
        void AddSFSArray(ISFSArray val);
        void AddSFSObject(ISFSObject val);
    }

    public class SFSArray : ISFSArray
    {
        internal readonly List<SFSDataWrapper> Items = new List<SFSDataWrapper>();

        /// <summary>
        /// Only NewInstance builds an array here; the real SFSArray also builds them with
        /// NewFromJsonData and NewFromBinaryData.
        /// </summary>
        public static SFSArray NewInstance() { return new SFSArray(); }

        public int Size() { return Items.Count; }
        public int Count { get { return Items.Count; } }
        public bool IsNull(int index) { return Items[index].Type == SFSDataType.NULL; }

        private T Get<T>(int index, SFSDataType type, string getter)
        {
            return Items[index].As<T>(type, getter + "(" + index + ")");
        }

        public bool GetBool(int index) { return Get<bool>(index, SFSDataType.BOOL, "GetBool"); }
        public byte GetByte(int index) { return Get<byte>(index, SFSDataType.BYTE, "GetByte"); }
        public short GetShort(int index) { return Get<short>(index, SFSDataType.SHORT, "GetShort"); }
        public int GetInt(int index) { return Get<int>(index, SFSDataType.INT, "GetInt"); }
        public long GetLong(int index) { return Get<long>(index, SFSDataType.LONG, "GetLong"); }
        public float GetFloat(int index) { return Get<float>(index, SFSDataType.FLOAT, "GetFloat"); }
        public double GetDouble(int index) { return Get<double>(index, SFSDataType.DOUBLE, "GetDouble"); }
        public string GetUtfString(int index) { return Get<string>(index, SFSDataType.UTF_STRING, "GetUtfString"); }
        public ISFSArray GetSFSArray(int index) { return Get<ISFSArray>(index, SFSDataType.SFS_ARRAY, "GetSFSArray"); }
        public ISFSObject GetSFSObject(int index) { return Get<ISFSObject>(index, SFSDataType.SFS_OBJECT, "GetSFSObject"); }

        internal void Add(SFSDataType type, object val) { Items.Add(new SFSDataWrapper(type, val)); }

        public void AddBool(bool val) { Add(SFSDataType.BOOL, val); }
        public void AddByte(byte val) { Add(SFSDataType.BYTE, val); }
        public void AddShort(short val) { Add(SFSDataType.SHORT, val); }
        public void AddInt(int val) { Add(SFSDataType.INT, val); }
        public void AddLong(long val) { Add(SFSDataType.LONG, val); }
        public void AddFloat(float val) { Add(SFSDataType.FLOAT, val); }
        public void AddDouble(double val) { Add(SFSDataType.DOUBLE, val); }
        public void AddUtfString(string val) { Add(SFSDataType.UTF_STRING, val); }
        public void AddSFSArray(ISFSArray val) { Add(SFSDataType.SFS_ARRAY, val); }
        public void AddSFSObject(ISFSObject val) { Add(SFSDataType.SFS_OBJECT, val); }

        // ICollection / IEnumerable: the elements themselves, so `foreach (ISFSObject o in array)` works.
        public IEnumerator GetEnumerator()
        {
            foreach (SFSDataWrapper w in Items) yield return w.Data;
        }
        public void CopyTo(Array array, int index)
        {
            foreach (SFSDataWrapper w in Items) array.SetValue(w.Data, index++);
        }
        public bool IsSynchronized { get { return false; } }
        public object SyncRoot { get { return this; } }

        internal void WriteJson(Utf8JsonWriter w)
        {
            w.WriteStartArray();
            foreach (SFSDataWrapper item in Items) item.WriteJson(w);
            w.WriteEndArray();
        }

        public string ToJson() { return SFSDataWrapper.ToJson(WriteJson); }
        public override string ToString() { return ToJson(); }
    }
}
