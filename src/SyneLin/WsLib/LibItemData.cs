using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using SyneLin.Common;

namespace SyneLin.WsLib
{
    /// <summary>
    /// Values of one library item: a record for each parameter id, holding the value's type and its
    /// serialized bytes.
    /// </summary>
    [Serializable]
    [DataContract]
    public class LibItemData
    {
        public LibItemData()
        {
            Data = new Dictionary<int, DataRec>();
        }

        /// <summary>Deep copy of <paramref name="src"/>.</summary>
        public LibItemData(LibItemData src) : this()
        {
            Id = src.Id;
            Name = src.Name;
            ShortName = src.ShortName;
            Description = src.Description;
            AddData = (byte[])src.AddData?.Clone();
            foreach (var rec in src.Data)
            {
                Data[rec.Key] = new DataRec(rec.Value);
            }
        }

        /// <summary>Id of the library item type these values are for.</summary>
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ShortName { get; set; }

        /// <summary>The same name as <see cref="Name"/>.</summary>
        public string InputName { get => Name; set => Name = value; }

        /// <summary>The same name as <see cref="Name"/>.</summary>
        public string CssName { get => Name; set => Name = value; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>Additional serialized data of the item.</summary>
        [DataMember]
        public byte[] AddData { get; set; }

        /// <summary>Value records by parameter id.</summary>
        [DataMember]
        public Dictionary<int, DataRec> Data { get; set; }

        public LibItemData Clone() => new LibItemData(this);

        public bool ContainsId(int id) => Data.ContainsKey(id);

        private void Put(int id, string type, byte[] bytes)
        {
            if (!Data.TryGetValue(id, out DataRec rec))
            {
                rec = new DataRec { Id = id };
                Data[id] = rec;
            }

            rec.Type = type;
            rec.Data = bytes;
            rec.Empty = bytes == null;
        }

        private byte[] Get(int id)
        {
            return Data.TryGetValue(id, out DataRec rec) ? rec.Data : null;
        }

        public void WriteDouble(int id, double value) => Put(id, nameof(TypeValue.Double), BitConverter.GetBytes(value));

        public double ReadDouble(int id)
        {
            byte[] bytes = Get(id);
            return bytes == null ? 0.0 : BitConverter.ToDouble(bytes, 0);
        }

        public void WriteReal(int id, double value) => WriteDouble(id, value);

        public void Write(int id, double value) => WriteDouble(id, value);

        public void Write(int id, string value) => WriteString(id, value);

        public void Set(int id, double value) => WriteDouble(id, value);

        public void UpdateDecimalNumber(int id, double value) => WriteDouble(id, value);

        public double D(int id) => ReadDouble(id);

        public double GetDouble(int id) => ReadDouble(id);

        public double GetDecimalNumber(int id) => ReadDouble(id);

        public double ReadReal(int id) => ReadDouble(id);

        public double ReadFloat(int id) => ReadDouble(id);

        /// <summary>A dimension, stored in the length unit of the model.</summary>
        public double ReadDimensionMm(int id) => ReadDouble(id);

        public void WriteInt(int id, int value) => Put(id, nameof(TypeValue.Int), BitConverter.GetBytes(value));

        public int ReadInt(int id)
        {
            byte[] bytes = Get(id);
            return bytes == null ? 0 : BitConverter.ToInt32(bytes, 0);
        }

        public void WriteBool(int id, bool value) => Put(id, nameof(TypeValue.Bool), BitConverter.GetBytes(value));

        public bool ReadBool(int id)
        {
            byte[] bytes = Get(id);
            return bytes != null && BitConverter.ToBoolean(bytes, 0);
        }

        public void WriteBoolean(int id, bool value) => WriteBool(id, value);

        public bool ReadBoolean(int id) => ReadBool(id);

        public void WriteString(int id, string value) => Put(id, nameof(TypeValue.String), value == null ? null : Encoding.UTF8.GetBytes(value));

        public string ReadString(int id)
        {
            byte[] bytes = Get(id);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        /// <summary>Writes an enum value by its name.</summary>
        public void WriteEnum(int id, string value) => Put(id, nameof(TypeValue.Enum), value == null ? null : Encoding.UTF8.GetBytes(value));

        public void WriteEnum<T>(int id, T value) where T : struct => WriteEnum(id, value.ToString());

        public void WriteEnum(int id, object value, Type type) => WriteEnum(id, Enum.ToObject(type, value).ToString());

        /// <summary>The name of the stored enum value.</summary>
        public string ReadEnum(int id)
        {
            byte[] bytes = Get(id);
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public object ReadEnum(int id, Type type)
        {
            string name = ReadEnum(id);
            return string.IsNullOrEmpty(name) ? Activator.CreateInstance(type) : Enum.Parse(type, name);
        }

        public T ReadEnum<T>(int id) where T : struct => (T)ReadEnum(id, typeof(T));

        /// <summary>Reads an enum stored as the given kind: by its number (Int) or by its name.</summary>
        public T ReadEnum<T>(int id, TypeValue typeValue) where T : struct =>
            typeValue == TypeValue.Int ? (T)Enum.ToObject(typeof(T), ReadInt(id)) : ReadEnum<T>(id);

        /// <summary>Writes a value of any data contract type.</summary>
        public void WriteObject<T>(int id, T value)
        {
            Put(id, typeof(T).Name, value == null ? null : DataSerializer<T>.WriteBIN(value));
        }

        public T ReadObject<T>(int id)
        {
            byte[] bytes = Get(id);
            return bytes == null ? default(T) : DataSerializer<T>.ReadBIN(bytes);
        }

        public override string ToString() => string.IsNullOrEmpty(ShortName) ? Name : ShortName;

    }
}
