#region

	using System;
	using System.Runtime.Serialization;

#endregion

namespace SyneLin.WsLib
{
	/// <summary>
	///   Library data wrapper
	/// </summary>
	public class DataWrapper<V> where V : class, new()
	{
		/// <summary>
		///   Constructor
		/// </summary>
		public DataWrapper(DataRec data)
		{
			// Data is assigned before ReadValue, which reads it.
			Data = data;
			ReadValue();
		}

		/// <summary>
		///   Get the data
		/// </summary>
		public DataRec Data { get; private set; }

		/// <summary>
		///   Get the value
		/// </summary>
		public V Value { get; set; }

		/// <summary>
		///   Update a record
		/// </summary>
		public void UpdateData()
		{
			// Value is not written back automatically; call this after changing Value, or the
			// record keeps the old bytes.
			Data.Data = SyneLin.Common.DataSerializer<V>.WriteBIN(Value);
		}

		/// <summary>
		///   Read the value
		/// </summary>
		private void ReadValue()
		{
			if (Data?.Data != null)
			{
				Value = SyneLin.Common.DataSerializer<V>.ReadBIN(Data.Data);
			}
			else
			{
				// A missing record or empty payload gives a default-constructed value.
				Value = new V();
			}
		}


		/// <summary>
		///   DataRec data type
		/// </summary>
		public TypeValue Type
		{
			// Enum.Parse throws on an unknown or null type name, unlike DataRec.TypeValue, which
			// falls back to Unknown.
			get { return (TypeValue)System.Enum.Parse(typeof(TypeValue), Data.Type); }
			set { Data.Type = value.ToString(); }
		}

		public override string ToString()
		{
			return Value.ToString();
		}
	}


	/// <summary>
	///   Data record
	/// </summary>
	[Serializable]
	[DataContract]
	public class DataRec
	{
		/// <summary>
		///   Constructor
		/// </summary>
		public DataRec()
		{
		}

		/// <summary>
		///   Constructor
		/// </summary>
		public DataRec(DataRec src)
		{
			Id = src.Id;
			Type = src.Type;
			// The byte array is cloned so the copy and the source never share payload storage.
			Data = (byte[])src.Data?.Clone();
			Empty = src.Empty;
		}

		/// <summary>
		///   Data unique Id
		/// </summary>
		[DataMember]
		public int Id { get; set; }

		/// <summary>
		///   Data type 
		/// </summary>
		[DataMember]
		public string Type { get; set; }

		/// <summary>
		///   Data members
		/// </summary>
		[DataMember]
		public byte[] Data { get; set; }

		[DataMember]
		public bool Empty { get; set; }

		/// <summary>
		///   DataRec data type
		/// </summary>
		public TypeValue TypeValue
		{
			get { return ParseType(Type); }
			set { Type = value.ToString(); }
		}

		public static TypeValue ParseType(string type)
		{
			// Any unparsable or null type name maps to Unknown instead of throwing.
			if (Enum.TryParse(type, out TypeValue tv))
				return tv;

			return TypeValue.Unknown;
		}

		/// <summary>
		/// Empty is not compared, and a null Data on either side throws.
		/// </summary>
		public bool Equals(DataRec src)
		{
			// Id
			if (Id != src.Id)
				return false;

			// Type
			if (Type != src.Type)
				return false;

			// Data
			if (Data.Length != src.Data.Length)
				return false;

			// Byte-by-byte comparison; the lengths were checked equal above.
			for (int i = 0; i < Data.Length; i++)
			{
				if (Data[i] != src.Data[i])
					return false;
			}

			// OK
			return true;
		}
	}

	/// <summary>
	///   Library item data wrapper in working set
	/// </summary>
	[Serializable]
	[DataContract]
	[SyneLin.Common.WsDataRecordAttribute]
	public class WsLibData
	{
		public WsLibData()
		{
			TypeId = Guid.Empty;
			LibData = null;
		}


		[DataMember]
		public Guid TypeId { get; set; }


		[DataMember]
		public LibItemData LibData { get; set; }

		/// <summary>
		///   Deep clone
		/// </summary>
		public WsLibData Clone()
		{
			WsLibData result = new WsLibData
			{
				TypeId = TypeId,
			};

			// LibData is cloned so the copy never shares it with the source.
			if (LibData != null)
			{
				result.LibData = LibData.Clone();
			}

			return result;
		}

		/// <summary>
		///   Deep copy
		/// </summary>
		public static void Copy(WsLibData from, WsLibData to)
		{
			to.TypeId = from.TypeId;
			// Overwrites the target's LibData, leaving it null when the source has none.
			to.LibData = from.LibData != null ? from.LibData.Clone() : null;
		}
	}

	/// <summary>
	///   Library data definition
	/// </summary>
	[DataContract]
	public class DefineRec
	{
		/// <summary>
		///   Constructor
		/// </summary>
		public DefineRec()
		{
		}

        /// <summary>
        ///   Data Id
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        ///   Data type 
        /// </summary>
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        ///   Data header
        /// </summary>
        [DataMember]
        public string Header { get; set; }

        /// <summary>
        ///   Data description
        /// </summary>
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        ///   Data unit 
        /// </summary>
        [DataMember]
        public int Unit { get; set; }

        /// <summary>
        ///   Enum values with localization
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<EnumRec<string>> EnumDef { get; set; }

        /// <summary>
        ///   Name of value converter
        /// </summary>
        [DataMember]
        public string ValueConverter { get; set; }
        
        /// <summary>
        ///   Optional converter parameter
        /// </summary>
        [DataMember]
        public string ConverterParameter { get; set; }

        /// <summary>
        /// Not a DataMember, so it is lost on serialization and must be set again after loading.
        /// </summary>
        public Type TypeOf { get; set; }

        /// <summary>
        ///   Setup GUI views
        /// </summary>
        [DataMember]
        public byte[] Setup { get; set; }

		/// <summary>
		///   Data type 
		/// </summary>
		public TypeValue TypeValue
		{
			get
			{
				// Defined
				if (System.Enum.IsDefined(typeof(TypeValue), Type))
				{
					// IsDefined throws if Type is null, and it matches exact names only, so any
					// other name gives Unknown.
					return (TypeValue)Enum.Parse(typeof(TypeValue), Type);
				}
				else // Not defined!!!
				{
					return TypeValue.Unknown;
				}
			}
			set { Type = value.ToString(); }
		}


	}
}
