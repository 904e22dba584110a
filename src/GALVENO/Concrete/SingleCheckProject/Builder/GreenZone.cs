/*
 * Holds a range from From to To together with the CheckLimitation kind that applies to it; the
 * fields are written only by the constructors, so a value does not change after it is created.
 */
using CI;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using SyneLin.ConcreteBuilder.Properties;
using SyneLin.StructModel.Libraries.Analysis.LimitationCheck;
using PrideZa.Diagnostics;
using System.Linq;
using Analysis = CI.Analysis;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	internal struct GreenZone
	{
		#region Private members
		private double from;
		private double to;
		private Analysis.CheckLimitation limitedType;


		#endregion


		#region Constructor

		public GreenZone(double from, double to, Analysis.CheckLimitation limitedType)
		{
			this.from = from;
			this.to = to;
			this.limitedType = limitedType;
		}

		/// <summary>
		/// Copies the three fields of another zone, which gives the same result as plain struct
		/// assignment.
		/// </summary>
		public GreenZone(GreenZone zone)
		{
			this.from = zone.from;
			this.to = zone.to;
			this.limitedType = zone.limitedType;
		}
		#endregion

		#region Poperties

		internal double From
		{
			get
			{
				return this.from;
			}
		}

		internal double To
		{
			get
			{
				return this.to;
			}
		}

		internal Analysis.CheckLimitation LimitedType
		{
			get
			{
				return this.limitedType;
			}
		}
		#endregion
	}
}
