/*
 * Presents a member's lateral and torsional restraint settings to the connection script engine as
 * typed properties. Only SupportedPlate is resolved through EvaluateValue and cached. Every other
 * value, from position, length, spacing and the per-direction types and stiffnesses to the shared
 * operation identity fields, is read and written on each access through the base class's keyed
 * accessors, with the key taken from GetName over a lambda naming the property.
 */
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Model;
using CI;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Wrapper
{
	/// <summary>
	/// One set of members serves both IMemberLatTorRestraintParam and
	/// ILateralTorsionalRestraintParam, so either view reads and writes the same underlying values.
	/// </summary>
	public class MemberLatTorRestraintWrp : ConnectionParamWrapper<MemberLatTorRestraintData>, IMemberLatTorRestraintParam, ILateralTorsionalRestraintParam
	{
		public MemberLatTorRestraintWrp( IConnectionScriptEngine engine, MemberLatTorRestraintData data ) 
			: base( engine, data )
		{
		}

		#region IMemberLatTorRestraintParam
		/// <summary>
		/// Cache for SupportedPlate; nothing in this class clears it, so once a plate is found it
		/// is returned on later reads without another evaluation.
		/// </summary>
		private SyneLin.Connections.Model.IPlate supportedPlate;
		public SyneLin.Connections.Model.IPlate SupportedPlate
		{
			get
			{
				// A null result is not kept, so an unresolved plate is evaluated again on every
				// read.
				if (supportedPlate == null)
					supportedPlate = this.EvaluateValue<SyneLin.Connections.Model.IPlate>(GetName(() => this.SupportedPlate));
				return supportedPlate;
			}
		}

		public bool FullPlateLength
		{
			get
			{
				return this.GetOperationPropertyValue<bool>(GetName(() => this.FullPlateLength));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.FullPlateLength), value);
			}
		}

		/// <summary>
		/// Stored and returned as given; this class applies no range check to position, length or
		/// spacing, and does not relate them to FullPlateLength.
		/// </summary>
		public double RestraintXposition
		{
			get
			{
				return this.GetOperationPropertyValue<double>(GetName(() => this.RestraintXposition));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.RestraintXposition), value);
			}
		}

		public double RestraintLength
		{
			get
			{
				return this.GetOperationPropertyValue<double>(GetName(() => this.RestraintLength));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.RestraintLength), value);
			}
		}

		public RestraintType RestraintType
		{
			get
			{
				return this.GetOperationPropertyValue<RestraintType>(GetName(() => this.RestraintType));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.RestraintType), value);
			}
		}

		public double DiscreteSpacing
		{
			get
			{
				return this.GetOperationPropertyValue<double>(GetName(() => this.DiscreteSpacing));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.DiscreteSpacing), value);
			}
		}

		public SupportTypeInDirrection TorsionalRestraintType
		{
			get
			{
				return this.GetOperationPropertyValue<SupportTypeInDirrection>(GetName(() => this.TorsionalRestraintType));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.TorsionalRestraintType), value);
			}
		}

		/// <summary>
		/// Each stiffness is a separate double from its restraint type, and this class adds no link
		/// between them, so setting one leaves the other as it was.
		/// </summary>
		public double TorsionalRestraintStiffness
		{
			get
			{
				return this.GetOperationPropertyValue<double>(GetName(() => this.TorsionalRestraintStiffness));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.TorsionalRestraintStiffness), value);
			}
		}

		public SupportTypeInDirrection LateralRestraintType
		{
			get
			{
				return this.GetOperationPropertyValue<SupportTypeInDirrection>(GetName(() => this.LateralRestraintType));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.LateralRestraintType), value);
			}
		}

		public double LateralRestraintStiffness
		{
			get
			{
				return this.GetOperationPropertyValue<double>(GetName(() => this.LateralRestraintStiffness));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.LateralRestraintStiffness), value);
			}
		}

		/// <summary>
		/// OperationId, Imported, Name and IsActive appear in the same form in every wrapper in
		/// this document.
		/// </summary>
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

		public int DesignMemberId
		{
			get
			{
				return this.GetOperationPropertyValue<int>(GetName(() => this.DesignMemberId));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.DesignMemberId), value);
			}
		}
		#endregion
	}
}
