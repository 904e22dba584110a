/*
 * Builds the section extremes of a 2D slab section from five lists of combination internal forces:
 * ULS fundamental, ULS accidental, SLS characteristic, SLS frequent and SLS quasi-permanent. Each
 * combination goes into the first extreme whose slot for its combination type is still free, and a
 * new extreme is created from the section when none is free. Extreme n therefore collects the n-th
 * combination of every type. Filling a slot records the combination name, writes the forces as a
 * force load, switches on that type's flag and adds a per-type attribute. After all lists,
 * extremes not marked filled are removed from the section and the rest get a description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.Analysis;
using CI.Common;
using CI.DataModel;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Geometry.ServicePoint;
using GALVENO.StructModel.Loading;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	class SectionExtremeBuilder2D
	{
		/// <summary>
		/// Source of new extremes through CreateSectionExtreme, and owner of the SectionExtremes
		/// collection that Build prunes.
		/// </summary>
		private ISectionBase section;
		/// <summary>
		/// Any of the five combination lists may be null; Build then skips that type entirely.
		/// </summary>
		private IList<CheckCombiInternalForces2D> combinationsULS;
		private IList<CheckCombiInternalForces2D> combinationsULSAcc;
		private IList<CheckCombiInternalForces2D> combinationsSLSCharacteristics;
		private IList<CheckCombiInternalForces2D> combinationsSLSFrequent;
		private IList<CheckCombiInternalForces2D> combinationsSLSQuasiPermanent;
		/// <summary>
		/// Wrappers for the extremes created during the current Build call, in creation order,
		/// which is also the order of the first-fit search.
		/// </summary>
		private IList<CombiSectionExtreme> listSSE;
		public SectionExtremeBuilder2D(ISectionBase section, IList<CheckCombiInternalForces2D> combinationsULS, IList<CheckCombiInternalForces2D> combinationsULSAcc, IList<CheckCombiInternalForces2D> combinationsSLSCharacteristics, IList<CheckCombiInternalForces2D> combinationsSLSFrequent, IList<CheckCombiInternalForces2D> combinationsSLSQuasiPermanent)
		{
			this.section = section;
			this.combinationsULS = combinationsULS;
			this.combinationsULSAcc = combinationsULSAcc;
			this.combinationsSLSCharacteristics = combinationsSLSCharacteristics;
			this.combinationsSLSFrequent = combinationsSLSFrequent;
			this.combinationsSLSQuasiPermanent = combinationsSLSQuasiPermanent;
		}

		internal void Build()
		{
			// Recreated on each call, so a second Build starts a fresh set of extremes and never
			// refills earlier ones.
			listSSE = new List<CombiSectionExtreme>();
			if (combinationsULS != null)
			{
				foreach (CheckCombiInternalForces2D combination in combinationsULS)
				{
					FillExtremeSection(combination, CombinationType.Fundamental);
				}
			}
			if (combinationsULSAcc != null)
			{
				foreach (CheckCombiInternalForces2D combination in combinationsULSAcc)
				{
					FillExtremeSection(combination, CombinationType.Accidental);
				}
			}
			if (combinationsSLSCharacteristics != null)
			{
				foreach (CheckCombiInternalForces2D combination in combinationsSLSCharacteristics)
				{
					FillExtremeSection(combination, CombinationType.Characteristic);
				}
			}
			if (combinationsSLSFrequent != null)
			{
				foreach (CheckCombiInternalForces2D combination in combinationsSLSFrequent)
				{
					FillExtremeSection(combination, CombinationType.Frequent);
				}
			}
			if (combinationsSLSQuasiPermanent != null)
			{
				foreach (CheckCombiInternalForces2D combination in combinationsSLSQuasiPermanent)
				{
					FillExtremeSection(combination, CombinationType.QuasiPermanent);
				}
			}
			// Example: 3 ULS combinations and 1 frequent one give three extremes; the first holds
			// ULS 1 plus the frequent one, the other two hold ULS only.
			foreach (CombiSectionExtreme sse in listSSE)
			{
				if (sse.IsFilled == false)
				{
					section.SectionExtremes.Remove(sse.SSE);
				}
				else
				{
					sse.SSE.Description = sse.GetDescription();
				}
			}
		}

		private void FillExtremeSection(CheckCombiInternalForces2D combination, CombinationType combiType)
		{
			// find compatible combination type
			CombiSectionExtreme sse = null;
			// First-fit search: takes the earliest extreme whose flag for this combination type is
			// still false.
			foreach (CombiSectionExtreme item in listSSE)
			{
				if (item[combiType] == false)
				{
					sse = item;
					break;
				}
			}

			// end creates new extreme section if necessary
			if (sse == null)
			{
				StandardSlabExtreme newSSE = section.CreateSectionExtreme() as StandardSlabExtreme;
				// All five usage flags start false, so an extreme only uses the combination types
				// that are later filled into it.
				SetFillingCombinationType(newSSE, CombinationType.Fundamental, false);
				SetFillingCombinationType(newSSE, CombinationType.Accidental, false);
				SetFillingCombinationType(newSSE, CombinationType.Characteristic, false);
				SetFillingCombinationType(newSSE, CombinationType.Frequent, false);
				SetFillingCombinationType(newSSE, CombinationType.QuasiPermanent, false);

				sse = new CombiSectionExtreme(newSSE);
				listSSE.Add(sse);
			}

			// Falls back to the plain combination name; when the combination is a CombiDescription
			// with an input, the name becomes e.g. input "ULS1" with Id 5 giving "ULS1(5)".
			string name = combination.Combi.Combi.Name;
			GALVENO.StructModel.Loading.CombiDescription combiDescr = combination.Combi.Combi as GALVENO.StructModel.Loading.CombiDescription;
			if (combiDescr != null)
			{
				if (combiDescr.CombinationInput != null)
				{
					name = String.Format("{0}({1})", combiDescr.CombinationInput.Name, combiDescr.Id);
				}
			}

			sse.SetName(combiType, name);
			// Marks the slot taken, so the next combination of this type moves on to a later
			// extreme.
			sse[combiType] = true;

			FillInternalForces(combination, (sse.SSE as StandardSlabExtreme).LoadingInSlab.Loads, combiType);

			SetFillingCombinationType(sse.SSE as StandardSlabExtreme, combiType, true);

			ISectionExtremeAttribute attr = null;
			// One attribute is kept per extreme and reused, collecting one combination entry per
			// filled type.
			if (sse.SSE.HasAttribute<ISectionExtremeAttribute>())
			{
				attr = sse.SSE.GetAttribute<ISectionExtremeAttribute>();
			}
			else
			{
				attr = new SectionExtremeAttribute();
				sse.SSE.AddAttribute(attr);
			}

			var attrCombi = combination.CreateSectionExtremeAttribute();
			attr.AddExtremeAttributeCombi(combiType, attrCombi);

			// Called last, after loads, flags and attribute have all been changed.
			sse.SSE.Modify();
		}

		/// <summary>
		/// Maps each combination type to its usage flag on the slab loading; any other type throws
		/// NotSupportedException.
		/// </summary>
		private static void SetFillingCombinationType(GALVENO.Concrete.SingleCheckProject.StandardSlabExtreme sse, CI.Analysis.CombinationType combiType, bool fill)
		{
			switch (combiType)
			{
				case CI.Analysis.CombinationType.Fundamental:
					sse.LoadingInSlab.UseFundamental = fill;
					break;
				case CI.Analysis.CombinationType.Accidental:
					sse.LoadingInSlab.UseAccidental = fill;
					break;
				case CI.Analysis.CombinationType.Characteristic:
					sse.LoadingInSlab.UseCharacteristic = fill;
					break;
				case CI.Analysis.CombinationType.Frequent:
					sse.LoadingInSlab.UseFrequent = fill;
					break;
				case CI.Analysis.CombinationType.QuasiPermanent:
					sse.LoadingInSlab.UseQuasiPermanent = fill;
					break;
				default:
					throw new NotSupportedException();
			}
		}
		private static void FillInternalForces(CheckCombiInternalForces2D combination, IList<InputLoadSlab> loads, CI.Analysis.CombinationType combiType)
		{
			InternalForceMember2D intForce = combination.IntForce;

			// for SLS combinations clear Qx and Qy
			if (combiType == CI.Analysis.CombinationType.Characteristic ||
				combiType == CI.Analysis.CombinationType.Frequent ||
				combiType == CI.Analysis.CombinationType.QuasiPermanent)
			{
				intForce.Qx = 0;
				intForce.Qy = 0;
			}

			// At most one force load per combination type is kept; an existing one is reused and
			// only its LoadImpulse is replaced.
			InputLoadSlab loadSlab = loads.FirstOrDefault(ill => ill.LoadType == CI.Analysis.LoadType.Force && ill.CombiType == combiType);
			if (loadSlab == null)
			{
				// A new load checks all directions.
				loadSlab = InputLoadSlab.CreateInputLoad(CI.Analysis.LoadType.Force, combiType, CI.Analysis.TypeCheckDirection.All, 2.4192E6f);
				loadSlab.LoadImpulse = intForce;
				loads.Add(loadSlab);
			}
			else
			{
				loadSlab.LoadImpulse = intForce;
			}
		}
	}

	internal enum ExtremeType2D
	{
		none,
		minNx,
		maxNx,
		minNy,
		maxNy,
		minNxy,
		maxNxy,
		minQx,
		maxQx,
		minQy,
		maxQy,
		minMx,
		maxMx,
		minMy,
		maxMy,
		minMxy,
		maxMxy
	}
}
