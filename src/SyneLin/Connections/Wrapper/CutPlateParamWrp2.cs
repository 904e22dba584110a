/*
 * Exposes a cut-plate operation's settings to the connection script engine as typed properties.
 * Scalar settings hold no field here: each get and set goes through the base class's
 * operation-property accessors, keyed by GetName over a lambda naming the property itself. The two
 * involved parts are resolved through EvaluateValue on first read and then kept, and the weld
 * settings are wrapped once, at construction.
 */
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Model;
using CI;
using CI.Geometry3D;

namespace SyneLin.Connections.Wrapper
{
	public class CutPlateParamWrp2 : ConnectionParamWrapper<CutPlateData2>, ICutPlateParam2
	{
		/// <summary>
		/// The weld wrapper is built only when the data carries weld data, and it uses the same
		/// engine; otherwise weldData stays null and Weld returns null, since nothing else in this
		/// class assigns it.
		/// </summary>
		public CutPlateParamWrp2( IConnectionScriptEngine engine, CutPlateData2 data ) 
			: base( engine, data )
		{
			if (data.WeldData != null)
				weldData = new WeldDataWrp(engine, data.WeldData);
		}

		#region ICutPlateParam
		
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
		/// Cache for ModifiedObject; nothing in this class resets it, so later reads return the
		/// first part found without asking the engine again.
		/// </summary>
		private IConnectionPart modifiedObject;
		public IConnectionPart ModifiedObject
		{
			get
			{
				// A null result is not kept, so a part that evaluates to null is looked up again
				// on every read.
				if (modifiedObject == null)
					modifiedObject = this.EvaluateValue<IConnectionPart>(GetName(() => this.ModifiedObject));
				return modifiedObject;
			}
		}

		/// <summary>
		/// Cached exactly like modifiedObject, including the repeated lookup after a null result.
		/// </summary>
		private IConnectionPart cuttingObject;
		public IConnectionPart CuttingObject
		{
			get
			{
				if (cuttingObject == null)
					cuttingObject = this.EvaluateValue<IConnectionPart>(GetName(() => this.CuttingObject));
				return cuttingObject;
			}
		}

		public CutMethod CutMethod
		{
			get
			{
				return this.GetOperationPropertyValue<CutMethod>(GetName(() => this.CutMethod));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.CutMethod), value);
			}
		}

		public PlateSideCode RemainingPart
		{
			get
			{
				return this.GetOperationPropertyValue<PlateSideCode>(GetName(() => this.RemainingPart));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.RemainingPart), value);
			}
		}

		public double Offset
		{
			get
			{
				return this.GetOperationPropertyValue<double>(GetName(() => this.Offset));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.Offset), value);
			}
		}

		private IWeldDataParam weldData;
		/// <summary>
		/// Read-only; callers change weld settings through the returned wrapper rather than by
		/// replacing it.
		/// </summary>
		public IWeldDataParam Weld
		{
			get
			{
				return weldData;
			}
		}
		#endregion
	}
}
