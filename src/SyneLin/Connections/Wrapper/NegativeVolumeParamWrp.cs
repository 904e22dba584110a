/*
 * Exposes a negative-volume operation's settings to the connection script engine as typed
 * properties. Every property, including the nested AddedMemberData and GeneralPlateData objects
 * and the NvolType selector, is read and written on each access through the base class's keyed
 * accessors, with keys from GetName over a lambda naming the property. No value is cached in this
 * class.
 */
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Model;
using CI;
using CI.Geometry3D;

namespace SyneLin.Connections.Wrapper
{
	/// <summary>
	/// Also implements IConnectionPartData, so the same members serve both interfaces.
	/// </summary>
	public class NegativeVolumeParamWrp : ConnectionParamWrapper<NegativeVolumeData>, INegativeVolumeParam, SyneLin.Connections.Data.IConnectionPartData
	{
		public NegativeVolumeParamWrp( IConnectionScriptEngine engine, NegativeVolumeData data ) 
			: base( engine, data )
		{
		}

		#region INegativeVolumeParam
		public int OperationId
		{
			get
			{
				return this.GetOperationPropertyValue<int>(GetName(() => this.OperationId));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.OperationId), value);
			}
		}

		public bool Imported
		{
			get
			{
				return this.GetOperationPropertyValue<bool>(GetName(() => this.Imported));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.Imported), value);
			}
		}

		public string Name
		{
			get
			{
				return this.GetOperationPropertyValue<string>(GetName(() => this.Name));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.Name), value);
			}
		}

		public bool IsActive
		{
			get
			{
				return this.GetOperationPropertyValue<bool>(GetName(() => this.IsActive));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.IsActive), value);
			}
		}

		/// <summary>
		/// Read and written as a whole object through the keyed accessors. Unlike the part lookups
		/// in the other wrappers, nothing here caches it, so each read goes back to the base class.
		/// </summary>
		public AddedMemberData AddedMemberData
		{
			get
			{
				return this.GetOperationPropertyValue<AddedMemberData>(GetName(() => this.AddedMemberData));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.AddedMemberData), value);
			}
		}

		public GeneralPlateData GeneralPlateData
		{
			get
			{
				return this.GetOperationPropertyValue<GeneralPlateData>(GetName(() => this.GeneralPlateData));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.GeneralPlateData), value);
			}
		}

		public NvolType NvolType
		{
			get
			{
				return this.GetOperationPropertyValue<NvolType>(GetName(() => this.NvolType));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.NvolType), value);
			}
		}
		#endregion
	}
}
