using System;

namespace PrideZa.Structure.Services.CalculationSettings
{
	/// <summary>
	/// Settings shared by the per country code settings; each country type says how it copies
	/// itself.
	/// </summary>
	public abstract class CodeSettingsBase : ICloneable
	{
		/// <summary>
		/// Gets or sets the friction coefficient of preloaded bolts
		/// </summary>
		public double FrictionCoefficientPbolt
		{
			get; set;
		}

		public object Clone() => CloneInternal();

		protected abstract object CloneInternal();
	}
}
