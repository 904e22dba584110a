/*
 * Exposes a temperature operation's settings to the connection script engine. Temperature and the
 * shared identity fields go through the base class's keyed accessors on every access. The affected
 * parts are resolved once as a list through EvaluateList and then kept in a field.
 */
using System.Collections.Generic;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Model;
using CI;
using CI.Geometry3D;

namespace SyneLin.Connections.Wrapper
{
	public class TemperatureParamWrp : ConnectionParamWrapper<TemperatureCmdData>, ITemperatureParam
	{
		public TemperatureParamWrp( IConnectionScriptEngine engine, TemperatureCmdData data ) 
			: base( engine, data )
		{
		}

		#region ITemperatureParam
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

		public double Temperature
		{
			get
			{
				return this.GetOperationPropertyValue<double>(GetName(() => this.Temperature));
			}
			set
			{
				this.SetOperationPropertyValue(GetName(() => this.Temperature), value);
			}
		}

		/// <summary>
		/// Cache for TemperatureParts. Nothing in this class clears it, so the first non-null list
		/// is returned on all later reads.
		/// </summary>
		private IEnumerable<IConnectionPart> thermalParts;
		/// <summary>
		/// Gets parts IDs of thermal imported parts.
		/// </summary>		
		public IEnumerable<IConnectionPart> TemperatureParts {
			get {
				// A null result is not kept, so the list is evaluated again on each read until a
				// non-null list comes back.
				if (this.thermalParts == null) {
					this.thermalParts = this.EvaluateList<IConnectionPart>(this.GetName(() => this.TemperatureParts));
				}
				return this.thermalParts;
			}
		}
		#endregion
	}
}
