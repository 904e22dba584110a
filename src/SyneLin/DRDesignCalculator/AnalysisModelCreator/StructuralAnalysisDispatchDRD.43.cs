/*
 * Builds the bond and bush property elements that tie a 2D member's tendons to its concrete in the
 * analysis model, and picks the point lists for cracked sub-cases. Both element builders take the
 * tendon's material, swapped through materialReplacements for walls with a PT diagram set up, and
 * find the matching steel and concrete diagrams in the calc case. Each element is first looked up
 * in a cache (elementIndices for bonds, bushCache and bushIndexMap for bushes), so equal inputs
 * reuse one id. Only a new element takes an id from beamPropertyIds and is added to analysisModel.
 * The design and non-design paths set different bond and bush values.
 */
using AnalysisModel;
using MaterialDiagram = SyneLin.DRDesign.MaterialDiagram;
using AnalysisModelCreator;
using SyneLin.DRDesign;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// Returns the id of a bond element for the tendon, reusing a cached id when concrete
		/// diagram, steel diagram, scaled diameter, strain and tendon count all match an earlier
		/// call.
		/// </summary>
		private int AddBondElement(IDRCalcCase calcCase, MemberPart2D part2D, double calcCaseSolverStrainEps, ITendon2D tendon, double tendonPrestressForce_kN, double tendFi, bool design)
		{
			DRMaterial dRMaterial = tendon.GetDRMaterial().Value;
			if (part2D is Wall2D)
			{
				Wall2D wall2D = part2D as Wall2D;
				if (wall2D.IsPTDiagramSetup && materialReplacements.TryGetValue(tendon.GetDRMaterial().Value, out var value))
				{
					dRMaterial = value;
				}
			}
			// The steel diagram is matched by the possibly replaced material, and the concrete
			// diagram by the member's own material.
			IMaterialDiagramPrestressSteel tendonDiagram = calcCase.MaterialDiagrams.OfType<IMaterialDiagramPrestressSteel>().FirstOrDefault((IMaterialDiagramPrestressSteel m) => m.LinkedMaterial == dRMaterial);
			IMaterialDiagramConcrete mdConcrete = calcCase.MaterialDiagrams.OfType<IMaterialDiagramConcrete>().FirstOrDefault((IMaterialDiagramConcrete m) => m.LinkedMaterial == part2D.GetDRMaterial().Value);
			double hIE = 1.0;
			// Only a positive force scales the bond diameter.
			// Otherwise hIE stays 1.0 and z equals the tendon diameter.
			if (tendonPrestressForce_kN > 0.0)
			{
				double a = modelSetup.InitialBondDiameterFactor;
				double epsCrc = ToSimpleBilinearMd.GetEpsCrc(mdConcrete, tendon.GetDRMaterial().Value, calcCaseSolverStrainEps, tendonDiagram);
				double epsPc = ToSimpleBilinearMd.GetEpsPc(tendonDiagram, tendon.Diameter, epsCrc, mdConcrete as MaterialDiagram, calcCaseSolverStrainEps, tendFi);
				// From force 0 up to num, hIE falls linearly from InitialBondDiameterFactor to
				// IntegrationTendonPointsMax. From num up to epsPc it falls on to 1.0, and at or
				// above epsPc it stays 1.0. For example a=3, max=2, epsPc=10 and force 2.5 give
				// num=5 and hIE=3-0.5*1=2.5.
				double num = epsPc / 2.0;
				if (tendonPrestressForce_kN < num)
				{
					hIE = a - tendonPrestressForce_kN / num * (a - modelSetup.IntegrationTendonPointsMax);
				}
				else if (tendonPrestressForce_kN < epsPc)
				{
					hIE = modelSetup.IntegrationTendonPointsMax - (tendonPrestressForce_kN - num) / num * (modelSetup.IntegrationTendonPointsMax - 1.0);
				}
			}
			double z = tendon.Diameter * hIE;
			// The key holds the scaled diameter z, so tendons whose forces give the same hIE share
			// one bond element.
			BarCacheKey key = new BarCacheKey(mdConcrete, tendonDiagram, z, calcCaseSolverStrainEps, tendon.Count);
			if (elementIndices.TryGetValue(key, out var value2))
			{
				return value2;
			}
			ConcreteReinforcementBond bond = new ConcreteReinforcementBond();
			// The bond diameter covers all strands of the tendon.
			bond.Diameter = z * tendon.Count;
			double bondStress = ToSimpleBilinearMd.GetBondStress(mdConcrete, tendon.GetDRMaterial().Value, tendon.Diameter, calcCaseSolverStrainEps, tendonDiagram);
			if (design)
			{
				bond.BondStrength = bondStress * modelSetup.BondStrengthFactor;
				bond.BondModulus = ToSimpleBilinearMd.GetBondModulus(mdConcrete, modelSetup.BondModulusFactor, tendon.Diameter);
				bond.TensionStiffening = tendonDiagram.IsBonded && modelSetup.UseTensionStiffening;
				bond.SlipLimit = ToSimpleBilinearMd.GetSlipLimit(tendonDiagram, modelSetup.ElementLength, tendon.Diameter, bondStress, mdConcrete);
				// Slip limit expressed as a strain over the element length.
				double slip = bond.SlipLimit / modelSetup.ElementLength;
				double hardening = modelSetup.BondHardening;
				// A hardening of 1 is used as it stands and leaves the strength as it is. Any other
				// value is made relative to bond.Stiffness.
				if (Math.Abs(hardening - 1.0) < 1e-10)
				{
					bond.HardeningRatio = hardening;
				}
				else
				{
					bond.HardeningRatio = hardening / bond.Stiffness;
					// The strength is reduced by the hardening part reached at the slip strain and
					// divided by 1 - HardeningRatio.
					bond.BondStrength = (bond.BondStrength - bond.Stiffness * bond.HardeningRatio * slip) / (1.0 - bond.HardeningRatio);
				}
			}
			else
			{
				// The non-design path scales strength and modulus by 1000, keeps a hardening ratio
				// of 1 and no tension stiffening, and derives the slip limit from the scaled
				// strength rather than from bondStress.
				bond.BondStrength = bondStress * 1000.0 * modelSetup.BondStrengthFactor;
				bond.BondModulus = ToSimpleBilinearMd.GetBondModulus(mdConcrete, modelSetup.BondModulusFactor, tendon.Diameter) * 1000.0;
				bond.HardeningRatio = 1.0;
				bond.TensionStiffening = false;
				bond.SlipLimit = ToSimpleBilinearMd.GetSlipLimit(tendonDiagram, modelSetup.ElementLength, tendon.Diameter, bond.BondStrength, mdConcrete);
			}
			// A new element takes the next id, joins the model's bonds and is cached under its
			// key, so later matching calls return early.
			bond.Id = beamPropertyIds.GetNextId();
			analysisModel.Bonds.Add(bond);
			beamPropertyIds.TryAddElement(bond, bond.Id);
			elementIndices.Add(key, bond.Id);
			return bond.Id;
		}

		/// <summary>
		/// Returns the id of a bush element for the tendon; CreateBush is called with z = 0, which
		/// it raises to Tolerance.
		/// </summary>
		private int AddBushElement(IDRCalcCase calcCase, MemberPart2D part2D, double calcCaseSolverStrainEps, bool tendonAdjacent, ITendon2D tendon, double skosPrestressNom_kN, bool design)
		{
			DRMaterial dRMaterial = tendon.GetDRMaterial().Value;
			if (part2D is Wall2D && (part2D as Wall2D).IsPTDiagramSetup && materialReplacements.TryGetValue(tendon.GetDRMaterial().Value, out var value))
			{
				dRMaterial = value;
			}
			IMaterialDiagramPrestressSteel materialDiagramPrestressSteel = calcCase.MaterialDiagrams.OfType<IMaterialDiagramPrestressSteel>().FirstOrDefault((IMaterialDiagramPrestressSteel m) => m.LinkedMaterial == dRMaterial);
			IMaterialDiagramConcrete mdConcrete = calcCase.MaterialDiagrams.OfType<IMaterialDiagramConcrete>().FirstOrDefault((IMaterialDiagramConcrete m) => m.LinkedMaterial == part2D.GetDRMaterial().Value);
			int value2 = -1;
			IPBush20 newElem = CreateBush(materialDiagramPrestressSteel, mdConcrete, 0.0, tendon.Diameter, (double)tendon.Count, calcCaseSolverStrainEps, skosPrestressNom_kN, design, out AnalysisKey key);
			// For an instance already in the map its existing id is returned; only an unseen
			// instance gets a new id and is added to the model.
			if (!bushIndexMap.TryGetValue(newElem, out value2))
			{
				newElem.Id = beamPropertyIds.GetNextId();
				analysisModel.Bushes.Add(newElem);
				beamPropertyIds.TryAddElement(newElem as AnalysisElemBase, newElem.Id);
				bushIndexMap.Add(newElem, newElem.Id);
				value2 = newElem.Id;
			}
			return value2;
		}

		/// <summary>
		/// Builds, or returns from bushCache, the bush for the key of diagrams, diameter, strain,
		/// z, count and the steel's bonded flag. The key holds z as passed, before it is clamped to
		/// Tolerance.
		/// </summary>
		private IPBush20 CreateBush(IMaterialDiagramPrestressSteel prestressingSteelMD, IMaterialDiagramConcrete concreteMD, double z, double fi, double count, double eps, double preForce, bool forDesign, out AnalysisKey key)
		{
			key = new AnalysisKey(concreteMD, prestressingSteelMD, fi, eps, z, false, count, prestressingSteelMD.IsBonded);
			if (!bushCache.TryGetValue(key, out IPBush20 bush))
			{
				z = Math.Max(Tolerance, z);
				double bondStress = ToSimpleBilinearMd.GetBondStress(concreteMD, prestressingSteelMD.LinkedMaterial as DRMaterialPrestressSteel, fi, eps, prestressingSteelMD);
				double bondFactor = ToSimpleBilinearMd.GetBondFactor(prestressingSteelMD, fi, bondStress, concreteMD as MaterialDiagram, eps);
				bush = new PBush20();
				bush.SlipLimit = ToSimpleBilinearMd.GetSlipLimit(prestressingSteelMD, modelSetup.ElementLength, fi, bondStress, concreteMD);
				double slip = bush.SlipLimit / modelSetup.ElementLength;
				bush.MaxSlip = double.PositiveInfinity;
				if (forDesign)
				{
					// Stiffness and yield force scale with z and the strand count. The yield force
					// uses the steel's maximum stress over one strand's area pi*fi^2/4; for
					// example, fi=2 gives an area of pi.
					bush.Stiffness = z * fi * bondFactor * ToSimpleBilinearMd.GetBondModulus(concreteMD, modelSetup.BondModulusFactor, fi) * count;
					bush.YieldForce = z * prestressingSteelMD.MaxStress * fi * fi * Math.PI / 4.0 * count;
					bush.HardeningStiffness = modelSetup.BushHardeningFactor * bush.YieldForce / bush.SlipLimit;
					bush.InitialForce = 0.0;
					bush.InitialSlip = 0.0;
					bush.TensionStiffening = prestressingSteelMD.IsBonded && modelSetup.UseTensionStiffening;
					// The yield force is shifted by the hardening force at the slip strain and
					// rescaled by Stiffness/(Stiffness - HardeningStiffness), so it needs the
					// hardening stiffness set above.
					bush.YieldForce = (bush.YieldForce - bush.HardeningStiffness * slip) / (bush.Stiffness - bush.HardeningStiffness) * bush.Stiffness;
				}
				else
				{
					// Outside design the bush gets a near-zero stiffness and NaN for its force
					// values.
					bush.Stiffness = 1e-5;
					bush.YieldForce = double.NaN;
					bush.HardeningStiffness = double.NaN;
					bush.InitialForce = double.NaN;
					bush.InitialSlip = double.NaN;
					bush.TensionStiffening = false;
				}
				// Shared by both paths: not rigid, no prestrain or eccentricity, and NaN ultimate
				// values.
				bush.IsRigid = false;
				bush.Prestrain = 0.0;
				bush.UltimateForce = double.NaN;
				bush.UltimateLimit = double.NaN;
				bush.Eccentricity = 0.0;
				bushCache.Add(key, bush);
			}
			return bush;
		}

		/// <summary>
		/// Picks the setup's point list for a cracked sub-case; any other type gets a new empty
		/// list. The ref holder is only read.
		/// </summary>
		private static IList<double> GetSubCaseValues(SubCaseType subCaseType, ref ModelSetupHolder modelSetupHolder)
		{
			switch (subCaseType)
			{
				case SubCaseType.CrackedConcrete:
					return modelSetupHolder.setup.crackedPoints;
				case SubCaseType.CrackedReinforced:
					return modelSetupHolder.setup.reinfPoints;
				case SubCaseType.IdealCracked:
					return modelSetupHolder.setup.idealCrackPoints;
				default:
					return new List<double>();
			}
		}
	}
}
