/*
 * Builds labels and keys used when collecting extreme internal forces per combination.
 * ExtremeType2DHelper turns a sequence of 2D extreme kinds into a comma-separated label.
 * CheckCombiInternalForces2D pairs a CheckCombi with its 2D force and turns the combination's
 * coefficients into a section attribute with a name, a signed factor formula and an id.
 * CheckCombiInternalForces2DComparer treats pairs with equal forces as duplicates, and
 * SpanEndInternalForces serves as both key and comparer for forces at one end of a column span.
 */
using CI;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Loading;
using System;
using System.Collections.Generic;
using Common = CI.Common;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	internal  static class ExtremeType2DHelper
	{
		/// <summary>
		/// Returns an empty string for a null or empty sequence; otherwise [minNx, none, maxMy]
		/// yields "minNx, none, maxMy", with a separator written only before the second and later
		/// names.
		/// </summary>
		internal static string GetExtremesDescription(IEnumerable<ExtremeType2D> extremeTypes)
		{
			string description = string.Empty;

			if (extremeTypes != null)
			{
				foreach (ExtremeType2D eType in extremeTypes)
				{
					string stringType = string.Empty;

					// A value with no matching case leaves stringType empty and is left out of the
					// description.
					switch (eType)
					{
						case ExtremeType2D.none:
							stringType = "none";
							break;
						case ExtremeType2D.minNx:
							stringType = "minNx";
							break;
						case ExtremeType2D.maxNx:
							stringType = "maxNx";
							break;
						case ExtremeType2D.minNy:
							stringType = "minNy";
							break;
						case ExtremeType2D.maxNy:
							stringType = "maxNy";
							break;
						case ExtremeType2D.minNxy:
							stringType = "minNxy";
							break;
						case ExtremeType2D.maxNxy:
							stringType = "maxNxy";
							break;
						case ExtremeType2D.minQx:
							stringType = "minQx";
							break;
						case ExtremeType2D.maxQx:
							stringType = "maxQx";
							break;
						case ExtremeType2D.minQy:
							stringType = "minQy";
							break;
						case ExtremeType2D.maxQy:
							stringType = "maxQy";
							break;
						case ExtremeType2D.minMx:
							stringType = "minMx";
							break;
						case ExtremeType2D.maxMx:
							stringType = "maxMx";
							break;
						case ExtremeType2D.minMy:
							stringType = "minMy";
							break;
						case ExtremeType2D.maxMy:
							stringType = "maxMy";
							break;
						case ExtremeType2D.minMxy:
							stringType = "minMxy";
							break;
						case ExtremeType2D.maxMxy:
							stringType = "maxMxy";
							break;
					}

					if (!string.IsNullOrEmpty(stringType))
					{
						if (!string.IsNullOrEmpty(description))
							description += ", ";
						description += stringType;
					}
				}

			}

			return description;
		}
	}


	internal class CheckCombiInternalForces2D
	{
		#region private member

		private CheckCombi combi;
		private Common.InternalForceMember2D internalForce;
		#endregion

		#region Properties

		internal CheckCombiInternalForces2D(CheckCombi combi, Common.InternalForceMember2D internalForce)
		{
			this.combi = combi;
			this.internalForce = internalForce;
		}

		internal CheckCombi Combi
		{
			get
			{
				return this.combi;
			}
		}

		internal Common.InternalForceMember2D IntForce
		{
			get
			{
				return this.internalForce;
			}
		}

		#endregion

		/// <summary>
		/// The name defaults to the inner combination's Name and the id to -1. Only a
		/// CombiDescription supplies a real id, a "name(id)" label when it has a CombinationInput,
		/// and the factor formula. The detailing and design-value texts are passed empty.
		/// </summary>
		internal GALVENO.Services.Concrete.ServicePoint.ISectionExtremeAttributeCombi CreateSectionExtremeAttribute()
		{
			string combiName = Combi.Combi.Name;
			string factors = string.Empty;
			string isStructuralDetailing = string.Empty;
			string designValue = string.Empty;
			int idCombi = -1;

			CombiDescription combiDescription = Combi.Combi as CombiDescription;
			if (combiDescription != null)
			{
				idCombi = combiDescription.Id;
				if (combiDescription.CombinationInput != null)
					combiName = string.Format("{0}({1})", combiDescription.CombinationInput.Name, combiDescription.Id);

                // Terms without a load case are skipped. Coefficients 1.35 on G and -1.5 on Q give
                // "1.35*G - 1.50*Q"; a negative first term is written as "- 0.50*G".
                foreach (CombiCoefficient cf in combiDescription.CombiRule)
				{
					if (cf.Lc != null)
					{
						// Math.Sign of zero is 0, so a zero coefficient counts as positive and is
						// joined with " + ".
						bool isSignPositive = Math.Sign(cf.LcCoeff) >= 0;

						string itemFactor = string.Format("{0}*{1}", Math.Abs(cf.LcCoeff).ToString("F2"), cf.Lc.Name);

						if (string.IsNullOrEmpty(factors))
						{
							if (!isSignPositive)
								factors = "- ";

							factors += itemFactor;
						}
						else
						{
							if (isSignPositive)
								factors += " + ";
							else
								factors += " - ";

							factors += itemFactor;
						}
					}
				}
			}

			return new Concrete.SingleCheckProject.SectionExtremeAttributeCombi(combiName, factors, isStructuralDetailing, designValue, idCombi);
		}
	}

	internal class CheckCombiInternalForces2DComparer : IEqualityComparer<CheckCombiInternalForces2D>
	{
		#region IEqualityComparer<CheckCombiInternalForces2D> Members

		public bool Equals(CheckCombiInternalForces2D x, CheckCombiInternalForces2D y)
		{
			if (object.ReferenceEquals(x, y))
				return true;

			if (x == null || y == null)
				return false;

			return x.IntForce.Equals(y.IntForce);
		}

		/// <summary>
		/// Every non-null pair hashes to 1, which leaves duplicate detection entirely to the force
		/// comparison in Equals.
		/// </summary>
		public int GetHashCode(CheckCombiInternalForces2D x)
		{
			if (x == null) return 0;
			return 1;
		}

		#endregion
	}

	/// <summary>
	/// Implements the comparer for its own type, so any instance can be passed where an
	/// IEqualityComparer is needed; the fields are set only in the constructor.
	/// </summary>
	internal class SpanEndInternalForces : IEqualityComparer<SpanEndInternalForces>
	{
		private IModelItem combi;
		private GALVENO.Concrete.SingleCheckProject.Builder.Column.ColumnSpanRelation span;
		private int yz;
		private int beginEnd;

		public SpanEndInternalForces(
			IModelItem combi, 
			GALVENO.Concrete.SingleCheckProject.Builder.Column.ColumnSpanRelation span,
			int yz,
			int beginEnd)
		{
			this.combi = combi;
			this.span = span;
			this.yz = yz;
			this.beginEnd = beginEnd;
		}

		public bool Equals(SpanEndInternalForces x, SpanEndInternalForces y)
		{
			// Combinations must be the same reference, span begin and end positions must match
			// within 1e-6, and the yz and beginEnd values must be identical.
			return x.combi == y.combi 
				&& x.span.PositionBegin.IsEqual(y.span.PositionBegin,0.000001) 
				&& x.span.PositionEnd.IsEqual(y.span.PositionEnd, 0.000001)
				&& x.yz == y.yz && x.beginEnd == y.beginEnd;
		}

		public int GetHashCode(SpanEndInternalForces x)
		{
			// Positions are scaled by 1000 and rounded before the XOR: combi Id 3, begin 0, end
			// 2.5, yz 1 and beginEnd 0 give 3 ^ 0 ^ 2500 ^ 1 ^ 0 = 2502.
			return (x.combi.Id ^ Convert.ToInt32(x.span.PositionBegin * 1000) ^ Convert.ToInt32(x.span.PositionEnd * 1000) ^ x.yz ^ x.beginEnd).GetHashCode();
		}
	}
}
