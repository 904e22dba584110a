using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using SyneLin.Common;

namespace SyneLin.WsLib
{
    /// <summary>
    /// Definition of the parameters of a library item: a record for each parameter (header, description,
    /// unit, enum values) and the item's default values in <see cref="InitData"/>.
    /// </summary>
    [DataContract]
    public class LibItemDefine
    {
        public LibItemDefine()
        {
            Define = new List<DefineRec>();
            InitData = new LibItemData();
        }

        public LibItemDefine(Guid id, string title, string description) : this()
        {
            Id = id;
            Title = title;
            Description = description;
            InitData.Id = id;
            InitData.Name = title;
        }

        /// <summary>Definition made by <paramref name="owner"/>, a library item.</summary>
        public LibItemDefine(object owner, string title, string description) : this(Guid.Empty, title, description)
        {
            Owner = owner;
        }

        /// <summary>A new definition without parameters.</summary>
        public static LibItemDefine Empty => new LibItemDefine();

        public object Owner { get; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>Parameter records in the order they were added.</summary>
        [DataMember]
        public List<DefineRec> Define { get; set; }

        /// <summary>Default values of the parameters.</summary>
        [DataMember]
        public LibItemData InitData { get; set; }

        /// <summary>Parameters shared by every item of a library, added before its own.</summary>
        public void SetCommonParams(IEnumerable<DefineRec> common)
        {
            Define.InsertRange(0, common.Where(c => Define.All(d => d.Id != c.Id)));
        }

        private DefineRec Add(int id, TypeValue type, string header, string description, TypeUnit unit)
        {
            Define.RemoveAll(d => d.Id == id);
            var rec = new DefineRec { Id = id, TypeValue = type, Header = header, Description = description, Unit = (int)unit };
            Define.Add(rec);
            return rec;
        }

        /// <summary>A group heading the parameters that follow it.</summary>
        public void AddGroup(int id, string header, string description) => Add(id, TypeValue.Groupe, header, description, TypeUnit.None);

        public void AddGroupe(int id, string header, string description) => AddGroup(id, header, description);

        public void AddCategory(int id, string header, string description) => AddGroup(id, header, description);

        public void AddInfo(int id, string header, string description) => AddGroup(id, header, description);

        public void AddDouble(int id, string header, string description, double value, TypeUnit unit = TypeUnit.None)
        {
            Add(id, TypeValue.Double, header, description, unit);
            InitData.WriteDouble(id, value);
        }

        public void AddReal(int id, string header, string description, double value, TypeUnit unit = TypeUnit.None) => AddDouble(id, header, description, value, unit);

        public void AddDoubleParam(int id, string header, string description, double value, TypeUnit unit = TypeUnit.None) => AddDouble(id, header, description, value, unit);

        /// <summary>A dimension of a cross-section, in the length unit.</summary>
        public void AddDimensionMm(int id, string header, string description, double value) => AddDouble(id, header, description, value, TypeUnit.Length);

        public void AddInt(int id, string header, string description, int value)
        {
            Add(id, TypeValue.Int, header, description, TypeUnit.None);
            InitData.WriteInt(id, value);
        }

        public void AddBoolean(int id, string header, string description, bool value)
        {
            Add(id, TypeValue.Bool, header, description, TypeUnit.None);
            InitData.WriteBool(id, value);
        }

        public void AddBoolParam(int id, string header, string description, bool value) => AddBoolean(id, header, description, value);

        /// <summary>A text parameter, optionally shown through a value converter.</summary>
        public void AddString(int id, string header, string description, string value, TypeUnit unit = TypeUnit.None, string valueConverter = null, string converterParameter = null)
        {
            DefineRec rec = Add(id, TypeValue.String, header, description, unit);
            rec.ValueConverter = valueConverter;
            rec.ConverterParameter = converterParameter;
            InitData.WriteString(id, value);
        }

        /// <summary>An enum parameter offering the values of <paramref name="enumDef"/> (all values of its type when null).</summary>
        public void AddEnum<T>(int id, string header, string description, T value, List<EnumRec<string>> enumDef = null) where T : struct
        {
            DefineRec rec = Add(id, TypeValue.Enum, header, description, TypeUnit.None);
            rec.TypeOf = typeof(T);
            rec.EnumDef = enumDef ?? Enum.GetNames(typeof(T)).Select(n => new EnumRec<string>(n, n)).ToList();
            InitData.WriteEnum(id, value.ToString());
        }

        /// <summary>A group heading given as an object entry without a value.</summary>
        public void AddObject(int id, string header, string description) => AddGroup(id, header, description);

        /// <summary>A group heading given as an object entry of type <typeparamref name="T"/> without a value.</summary>
        public void AddObject<T>(int id, string header, string description) => AddGroup(id, header, description);

        /// <summary>
        /// A parameter holding a data object; <paramref name="setup"/> carries serialized settings for its editor.
        /// </summary>
        public void AddObject<T>(int id, string header, string description, T value, bool shouldClone = false, TypeUnit unit = TypeUnit.None, byte[] setup = null)
        {
            DefineRec rec = Add(id, TypeValue.Object, header, description, unit);
            rec.Type = typeof(T).Name;
            rec.TypeOf = typeof(T);
            rec.Setup = setup;
            // The value is stored serialized, so the defaults never share the caller's instance.
            InitData.WriteObject(id, value);
        }

        /// <summary>A parameter of an entry type such as a decimal number.</summary>
        public void AddEntry<T>(int id, string header, string description, double value, TypeUnit unit = TypeUnit.None) => AddDouble(id, header, description, value, unit);

        /// <summary>
        /// Gives <paramref name="data"/> the default value of parameter <paramref name="id"/> when it has none;
        /// true when the value was added.
        /// </summary>
        public bool UpdateParamValue(LibItemData data, int id)
        {
            if (data.ContainsId(id) || !InitData.Data.TryGetValue(id, out DataRec rec))
            {
                return false;
            }

            data.Data[id] = new DataRec(rec);
            return true;
        }
    }
}
