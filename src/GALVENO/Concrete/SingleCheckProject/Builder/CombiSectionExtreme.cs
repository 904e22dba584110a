/*
 * Keeps, for each of eight combination types, a flag saying an extreme was found, a display name,
 * an opaque tag and a combination model item, all next to one SectionExtremeBase. The flags are
 * the shared state that ties the members together: IsFilled ORs them, and GetDescription prints a
 * type's stored name only while its flag is set. Names, tags and combination items are stored
 * independently of the flags, so callers set the flag through the indexer and the name through
 * SetName, in either order, before reading the description. Every per-type switch throws
 * NotSupportedException for a value outside the eight handled types.
 */
using CI;
using CI.Analysis;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using SyneLin.ConcreteBuilder.Properties;
using PrideZa.Diagnostics;
using System;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>
	/// Internal custom structure for necessar secondaries
	/// </summary>
	internal class CombiSectionExtreme
	{
		#region Private members

		/// <summary>
		/// Each combination type owns a flag, a name and a tag; only the flag decides whether
		/// GetDescription uses the name.
		/// </summary>
		private bool fExFillULS;
		private string ulsName;
		/// <summary>
		/// Tags are held as plain objects and only passed back through GetTag; this class never
		/// inspects them.
		/// </summary>
		private object tagUls;

		private bool fExFillULSAcc;
		private string ulsAccName;
		private object tagUlsAcc;

		private bool fExFillULSFatigueResponse;
		private string ulsFatigueResponseName;
		private object tagUlsFatigueResponse;

		private bool fExFillULSFatigueCyclicResponse;
		private string ulsFatigueCyclicResponseName;
		private object tagUlsFatigueCyclicResponse;

		private bool fExFillSLSCharacteristics;
		private string slsCharacteristicsName;
		private object tagSlsCharacteristics;

		private bool fExFillSLSFrequent;
		private string slsFrequentName;
		private object tagSlsFrequent;

		private bool fExFillSLSQuasiPermanent;
		private string slsQuasiPermanentName;
		private object tagSlsQuasiPermanent;

		private bool fExFillFireResistance;
		private string fireResistanceName;
		private object tagFireResistance;

		/// <summary>
		/// Combination items are kept apart from the flags: a stored item does not set its flag,
		/// and clearing a flag leaves the item in place.
		/// </summary>
		private IModelItem combiDescriptionUls;
		private IModelItem combiDescriptionUlsAcc;
		private IModelItem combiDescriptionUlsFatigueResponse;
		private IModelItem combiDescriptionUlsFatigueCyclicResponse;
		private IModelItem combiDescriptionSlsCharacteristics;
		private IModelItem combiDescriptionSlsFrequent;
		private IModelItem combiDescriptionSlsQuasiPermanent;
		private IModelItem combiDescriptionFireResistance;
		#endregion

		#region Constructor
		/// <summary>
		/// Starting with every flag false means IsFilled is false and GetDescription prints
		/// Resources.Nil in its fixed slots until the indexer sets a flag.
		/// </summary>
		public CombiSectionExtreme(SectionExtremeBase sse)
		{
			this.SSE = sse;

			this.fExFillULS = false;
			this.fExFillULSAcc = false;
			this.fExFillULSFatigueResponse = false;
			this.fExFillULSFatigueCyclicResponse = false;
			this.fExFillSLSCharacteristics = false;
			this.fExFillSLSFrequent = false;
			this.fExFillSLSQuasiPermanent = false;
			this.fExFillFireResistance = false;
		}
		#endregion

		/// <summary>
		/// The class only stores this reference and never reads it itself.
		/// </summary>
		public SectionExtremeBase SSE { get; set; }

		/// <summary>
		/// True when at least one combination type has found an extreme.
		/// </summary>
		public bool IsFilled
		{
			get
			{
				// A single set flag is enough, e.g. only Fire set makes the whole object count as
				// filled.
				return fExFillULS
								|| fExFillULSAcc
								|| fExFillULSFatigueResponse
								|| fExFillULSFatigueCyclicResponse
								|| fExFillSLSCharacteristics
								|| fExFillSLSFrequent
								|| fExFillSLSQuasiPermanent
								|| fExFillFireResistance;
			}
		}

		/// <summary>
		/// Get or set the filled flag of one combination type.
		/// </summary>
		public bool this[CombinationType combiType]
		{
			get
			{
				// The eight cases must match those in the setter, SetName, SetTag, GetTag and the
				// two description methods; a type added to only some of them throws
				// NotSupportedException in the others.
				switch (combiType)
				{
					case CombinationType.ULS:
						return fExFillULS;
					case CombinationType.ULS_Acc:
						return fExFillULSAcc;
					case CombinationType.ULS_FatigueResponse:
						return fExFillULSFatigueResponse;
					case CombinationType.ULS_FatigueCyclic:
						return fExFillULSFatigueCyclicResponse;
					case CombinationType.SLS:
						return fExFillSLSCharacteristics;
					case CombinationType.SLS_Frequent:
						return fExFillSLSFrequent;
					case CombinationType.SLS_QuasiPermanent:
						return fExFillSLSQuasiPermanent;
					case CombinationType.Fire:
						return fExFillFireResistance;
					default:
						throw new NotSupportedException();
				}
			}

			set
			{
				// Clearing a flag hides its name in GetDescription but keeps the stored name, so
				// setting the flag again shows that name once more.
				switch (combiType)
				{
					case CombinationType.ULS:
						fExFillULS = value;
						break;
					case CombinationType.ULS_Acc:
						fExFillULSAcc = value;
						break;
					case CombinationType.ULS_FatigueResponse:
						fExFillULSFatigueResponse = value;
						break;
					case CombinationType.ULS_FatigueCyclic:
						fExFillULSFatigueCyclicResponse = value;
						break;
					case CombinationType.SLS:
						fExFillSLSCharacteristics = value;
						break;
					case CombinationType.SLS_Frequent:
						fExFillSLSFrequent = value;
						break;
					case CombinationType.SLS_QuasiPermanent:
						fExFillSLSQuasiPermanent = value;
						break;
					case CombinationType.Fire:
						fExFillFireResistance = value;
						break;
					default:
						throw new NotSupportedException();
				}
			}
		}

		/// <summary>
		/// The name appears in GetDescription only while the flag of that type is set.
		/// </summary>
		public void SetName(CombinationType combiType, string name)
		{
			// Storing a name does not set the matching flag; without the indexer call the name
			// never reaches GetDescription.
			switch (combiType)
			{
				case CombinationType.ULS:
					ulsName = name;
					break;
				case CombinationType.ULS_Acc:
					ulsAccName = name;
					break;
				case CombinationType.ULS_FatigueResponse:
					ulsFatigueResponseName = name;
					break;
				case CombinationType.ULS_FatigueCyclic:
					ulsFatigueCyclicResponseName = name;
					break;
				case CombinationType.SLS:
					slsCharacteristicsName = name;
					break;
				case CombinationType.SLS_Frequent:
					slsFrequentName = name;
					break;
				case CombinationType.SLS_QuasiPermanent:
					slsQuasiPermanentName = name;
					break;
				case CombinationType.Fire:
					fireResistanceName = name;
					break;
				default:
					throw new NotSupportedException();
			}
		}

		internal void SetTag(CombinationType combiType, object tag)
		{
			// A second call for the same type replaces the earlier tag, and null is stored as
			// given.
			switch (combiType)
			{
				case CombinationType.ULS:
					tagUls = tag;
					break;
				case CombinationType.ULS_Acc:
					tagUlsAcc = tag;
					break;
				case CombinationType.ULS_FatigueResponse:
					tagUlsFatigueResponse = tag;
					break;
				case CombinationType.ULS_FatigueCyclic:
					tagUlsFatigueCyclicResponse = tag;
					break;
				case CombinationType.SLS:
					tagSlsCharacteristics = tag;
					break;
				case CombinationType.SLS_Frequent:
					tagSlsFrequent = tag;
					break;
				case CombinationType.SLS_QuasiPermanent:
					tagSlsQuasiPermanent = tag;
					break;
				case CombinationType.Fire:
					tagFireResistance = tag;
					break;
				default:
					throw new NotSupportedException();
			}
		}
		/// <summary>
		/// A type whose tag was never set returns null, the field's default.
		/// </summary>
		internal object GetTag(CombinationType combiType)
		{
			switch (combiType)
			{
				case CombinationType.ULS:
					return tagUls;
				case CombinationType.ULS_Acc:
					return tagUlsAcc;
				case CombinationType.ULS_FatigueResponse:
					return tagUlsFatigueResponse;
				case CombinationType.ULS_FatigueCyclic:
					return tagUlsFatigueCyclicResponse;
				case CombinationType.SLS:
					return tagSlsCharacteristics;
				case CombinationType.SLS_Frequent:
					return tagSlsFrequent;
				case CombinationType.SLS_QuasiPermanent:
					return tagSlsQuasiPermanent;
				case CombinationType.Fire:
					return tagFireResistance;
				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Like tags, a later call for the same type replaces the earlier item.
		/// </summary>
		internal void SetCombiDescription(CombinationType combiType, IModelItem combiDescription)
		{
			switch (combiType)
			{
				case CombinationType.ULS:
					combiDescriptionUls = combiDescription;
					break;
				case CombinationType.ULS_Acc:
					combiDescriptionUlsAcc = combiDescription;
					break;
				case CombinationType.ULS_FatigueResponse:
					combiDescriptionUlsFatigueResponse = combiDescription;
					break;
				case CombinationType.ULS_FatigueCyclic:
					combiDescriptionUlsFatigueCyclicResponse = combiDescription;
					break;
				case CombinationType.SLS:
					combiDescriptionSlsCharacteristics = combiDescription;
					break;
				case CombinationType.SLS_Frequent:
					combiDescriptionSlsFrequent = combiDescription;
					break;
				case CombinationType.SLS_QuasiPermanent:
					combiDescriptionSlsQuasiPermanent = combiDescription;
					break;
				case CombinationType.Fire:
					combiDescriptionFireResistance = combiDescription;
					break;
				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Returns null for a type whose item was never stored.
		/// </summary>
		internal IModelItem GetCombiDescription(CombinationType combiType)
		{
			switch (combiType)
			{
				case CombinationType.ULS:
					return combiDescriptionUls;
				case CombinationType.ULS_Acc:
					return combiDescriptionUlsAcc;
				case CombinationType.ULS_FatigueResponse:
					return combiDescriptionUlsFatigueResponse;
				case CombinationType.ULS_FatigueCyclic:
					return combiDescriptionUlsFatigueCyclicResponse;
				case CombinationType.SLS:
					return combiDescriptionSlsCharacteristics;
				case CombinationType.SLS_Frequent:
					return combiDescriptionSlsFrequent;
				case CombinationType.SLS_QuasiPermanent:
					return combiDescriptionSlsQuasiPermanent;
				case CombinationType.Fire:
					return combiDescriptionFireResistance;
				default:
					throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Builds a " - " separated summary in fixed order ULS, accidental, fatigue, SLS
		/// characteristic, frequent, quasi-permanent, fire.
		/// </summary>
		public string GetDescription()
		{
			// Example with Resources.Nil written as N: ULS named A and Fire named F set, the rest
			// clear, gives "A - N - N - N - F"; setting ULS_Acc named B as well gives "A - B - N -
			// N - N - F".
			string description;
			if (fExFillULS == true)
			{
				description = this.ulsName;
			}
			else
			{
				// ULS and the three SLS slots always produce text, using Resources.Nil when empty,
				// so their positions stay fixed.
				description = Resources.Nil;
			}
			// The separator after the ULS slot is always added, because a later fixed slot always
			// follows it.
			description += " - ";

			// Accidental and fatigue slots appear only when filled, each with its own trailing
			// separator.
			if (fExFillULSAcc == true)
			{
				description += this.ulsAccName;
				description += " - ";
			}

			if (fExFillULSFatigueResponse == true)
			{
				description += this.ulsFatigueResponseName;
				description += " - ";
			}

			// Each optional slot adds its own trailing separator, so leaving any of them out never
			// leaves a doubled " - ".
			if (fExFillULSFatigueCyclicResponse == true)
			{
				description += this.ulsFatigueCyclicResponseName;
				description += " - ";
			}
			// The characteristic SLS slot follows straight after the separator already added,
			// either after ULS or after the last optional slot.
			if (fExFillSLSCharacteristics == true)
			{
				description += this.slsCharacteristicsName;
			}
			else
			{
				description += Resources.Nil;
			}

			// Separators between the fixed slots are added unconditionally, so the last four
			// positions always occupy the same places.
			description += " - ";
			if (fExFillSLSFrequent == true)
			{
				description += this.slsFrequentName;
			}
			else
			{
				description += Resources.Nil;
			}

			description += " - ";
			if (fExFillSLSQuasiPermanent == true)
			{
				description += this.slsQuasiPermanentName;
			}
			else
			{
				description += Resources.Nil;
			}

			description += " - ";
			// Fire is the last slot and has no trailing separator, so the text never ends with " -
			// ".
			if (fExFillFireResistance == true)
			{
				description += this.fireResistanceName;
			}
			else
			{
				description += Resources.Nil;
			}

			// A flag that is set with no stored name adds nothing, since concatenating a null
			// string adds no text, leaving two separators next to each other.
			return description;
		}
	}
}
