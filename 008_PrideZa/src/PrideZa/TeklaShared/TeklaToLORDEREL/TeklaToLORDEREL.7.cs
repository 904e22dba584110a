/*
 * Converts Tekla materials and profiles into SyneLin OpenModel objects for the design code held in
 * CountryCode. The concrete and steel methods each pick a code-specific material class in a
 * switch, fill it in and add it to the OpenModel lists passed in. Both material methods draw ids
 * from the shared barSequenceId counter, while cross sections draw theirs from nextParameterId.
 * CreateCrossSection reads Tekla parametric profile parameters by position and scales them by
 * 0.001. It then builds either a parameter rectangle or a cold-formed section and hands area and
 * polarInertiaMoment back through ref arguments.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Material;
using Singletons;
using System;
using Tekla.Structures.Catalogs;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		/// <summary>
		/// Concrete is always added without checking for an existing match, so converting the same
		/// Tekla material twice gives two entries in oOpenModel.MatConcrete.
		/// </summary>
		private MatConcrete CreateConcreteMaterial(OpenModel oOpenModel, global::Tekla.Structures.Model.Material material)
		{
			// get concrete model and curve

			MatConcrete theMaterial;

			// ECEN and any code not listed here both produce MatConcreteEc2.
			switch (CountryCode)
			{
				case CountryCode.ECEN:
					theMaterial = new MatConcreteEc2();
					break;
				case CountryCode.India:
					theMaterial = new MatConcreteIND();
					break;
				case CountryCode.SIA:
					theMaterial = new MatConcreteSIA();
					break;
				case CountryCode.American:
					theMaterial = new MatConcreteACI();
					break;
				case CountryCode.Canada:
					theMaterial = new MatConcreteCAN();
					break;
				case CountryCode.Australia:
					theMaterial = new MatConcreteAUS();
					break;
				case CountryCode.RUS:
					theMaterial = new MatConcreteRUS();
					break;
				case CountryCode.CHN:
					theMaterial = new MatConcreteCHN();
					break;
				case CountryCode.HKG:
					theMaterial = new MatConcreteHKG();
					break;
				default:
					theMaterial = new MatConcreteEc2();
					break;
			}
			// The counter is shared with steel creation, so if it is 5 here, concrete gets 5 and
			// the next material starts from 6.
			theMaterial.Id = this.barSequenceId++;
			// The name is resource string 6210, then the Tekla MaterialString, then resource
			// string 6239.
			theMaterial.Name = ResourceStrings.GetString(6210) + material.MaterialString + ResourceStrings.GetString(6239);
			theMaterial.Plastic = true;
			oOpenModel.MatConcrete.Add(theMaterial);

			return theMaterial;
		}

		private MatSteel CreateSteelMaterial(OpenModel oOpenModel, global::Tekla.Structures.Model.Material material)
		{
			MatSteel matSteelRetVal = null;

			// Strengths are in Pa: 360 * 1.0E6 is 360 MPa. Every code starts from these values.
			double tension = 360 * 1.0E6;
			// In every case fy takes tensionVeryThin (235 MPa) and fu takes tension (360 MPa).
			double tensionVeryThin = 235 * 1.0E6;
			double compression = 340 * 1.0E6;
			double compressionVeryThin = 215 * 1.0E6;
			double density = 7850;

			string aMaterial = material.MaterialString;

			// Gets material info from Tekla material catalog
			global::Tekla.Structures.Catalogs.MaterialItem materialItem = new global::Tekla.Structures.Catalogs.MaterialItem();
			// Select loads the catalog entry for MaterialString, and its ModulusOfElasticity and
			// PoissonsRatio are read after the switch.
			materialItem.Select(aMaterial);
			global::Tekla.Structures.Catalogs.MaterialItem.MaterialItemTypeEnum materialTypeEnum = materialItem.MaterialType;

			switch (CountryCode)
			{
				case CountryCode.ECEN:				 // EUROCODE
					{
						MatSteelEc2 steel = new MatSteelEc2();
						steel.fy = tensionVeryThin;
						steel.fu = tension;
						// Only the Eurocode case sets fy40 and fu40 (215 and 340 MPa) and a
						// bilinear diagram with no explicit elastic diagram.
						steel.fy40 = compressionVeryThin;
						steel.fu40 = compression;
						steel.Density = density;
						steel.DiagramType = SyneLin.OpenModel.Material.SteelDiagramType.Bilinear;
						steel.ExplicitElasticDiagram = null;
						matSteelRetVal = steel;
					}
					break;
				case CountryCode.Australia:				 // AUSTRALIA
					{
						MatSteelAUS steel = new MatSteelAUS();
						steel.fy = tensionVeryThin;
						steel.fu = tension;
						matSteelRetVal = steel;
					}
					break;
				case CountryCode.RUS:			// RUSSIA
					{
						MatSteelRUS steel = new MatSteelRUS();
						steel.fy = tensionVeryThin;
						steel.fu = tension;
						// The Russian case is the only one that sets gamma_m, here to 1.03.
						steel.gamma_m = 1.03;
						matSteelRetVal = steel;
					}
					break;
				case CountryCode.CHN:			   // CHINA
					{
						MatSteelCHN steel = new MatSteelCHN();
						steel.fy = tensionVeryThin;
						steel.fu = tension;
						matSteelRetVal = steel;
					}
					break;

				case CountryCode.India:			   //INDIA
					{
						MatSteelIND steel = new MatSteelIND();
						steel.fy = tensionVeryThin;
						steel.fu = tension;
						matSteelRetVal = steel;
					}
					break;
				case CountryCode.American:			   //AISC
					{
						MatSteelAISC steel = new MatSteelAISC();
						steel.fy = tensionVeryThin;
						steel.fu = tension;
						matSteelRetVal = steel;
					}
					break;
				case CountryCode.Canada:			   // CISC
					{
						MatSteelCISC steel = new MatSteelCISC();
						steel.fy = tensionVeryThin;
						steel.fu = tension;
						matSteelRetVal = steel;
					}
					break;
				case CountryCode.HKG:			   // HKG
					{
						MatSteelHKG steel = new MatSteelHKG();
						steel.fy = tensionVeryThin;
						steel.fu = tension;
						matSteelRetVal = steel;
					}
					break;
				default:
					{
						MatSteelEc2 steel = new MatSteelEc2();
						steel.fy = tensionVeryThin;
						steel.fu = tension;
						matSteelRetVal = steel;
					}
					break;
			}

			if (matSteelRetVal != null)
			{
				// A modulus below 1e-9 from the catalog counts as missing and falls back to
				// 210000.0E6 Pa, that is 2.1e11 Pa.
				matSteelRetVal.YoungsModulus = materialItem.ModulusOfElasticity;

				if (Math.Abs(matSteelRetVal.YoungsModulus) < 1e-9)  // if the modulus is zero
					matSteelRetVal.YoungsModulus = 210000.0E6;

				matSteelRetVal.PoissonsRatio = materialItem.PoissonsRatio;
				// A Poisson's ratio below 1e-9 falls back to 0.3.
				if (Math.Abs(matSteelRetVal.PoissonsRatio) < 1e-9)
				{
					matSteelRetVal.PoissonsRatio = 0.3;
				}

				if (Math.Abs(matSteelRetVal.YoungsModulus) < 1e-9)  // if the modulus is zero
					matSteelRetVal.YoungsModulus = 210000.0E6;

				// Shear modulus from E and nu: with E = 2.1e11 and nu = 0.3 this gives 2.1e11 /
				// 2.6, about 8.08e10 Pa.
				matSteelRetVal.G = matSteelRetVal.YoungsModulus / (2 * (1 + matSteelRetVal.PoissonsRatio));
				// The counter advances even when the id is then replaced by GetMaterialId, so
				// later ids skip this value.
				matSteelRetVal.Id = this.barSequenceId++;
				matSteelRetVal.Name = material.MaterialString;
				if (this.GetOpenModel() != null)
				{
					matSteelRetVal.Id = this.GetOpenModel().GetMaterialId(matSteelRetVal.Name);
				}

				// Set after the switch for every code.
				matSteelRetVal.Density = density;
				matSteelRetVal.Plastic = true;

				// A match needs the same name and fy. ftk is compared through a MatSteelEc2 cast
				// and GammaM2 through a MatSteelAISC cast, and when neither steel is of that type
				// both sides are null and count as equal.
				bool refEqSteel(MatSteel s)
				{
					var eqName = matSteelRetVal.Name == s.Name;
					var eqFy = matSteelRetVal.fy == s.fy;
					var eqFImin = ((matSteelRetVal as MatSteelEc2)?.ftk == (s as MatSteelEc2)?.ftk);
					var eqfuk1_2_and_gammaM2 = ((matSteelRetVal as MatSteelAISC)?.GammaM2 == (s as MatSteelAISC)?.GammaM2);

					return eqName && eqFy && eqFImin && eqfuk1_2_and_gammaM2;
				}

				// The newly built instance is returned even when an equal steel already exists and
				// this one is not added.
				if (!oOpenModel.MatSteel.Exists(new Predicate<MatSteel>(refEqSteel)))
				{
					oOpenModel.MatSteel.Add(matSteelRetVal);
				}
			}
			return matSteelRetVal;
		}

		/// <summary>
		/// Area and polarInertiaMoment are returned through ref. A profile with fewer parameters
		/// than are read here fails at indexing, and a parameter that is not a ProfileItemParameter
		/// becomes null and fails at .Value.
		/// </summary>
		private CrossSection CreateCrossSection(LibraryProfileItem libraryProfileItem, Material material, ParametricProfileItem parametricProfileItem, ProfileItem.ProfileItemSubTypeEnum profileItemSubType, ref double area, ref double polarInertiaMoment)
		{
			// Only PROFILE_BAR takes this branch, which reads four parameters. Every other subtype
			// is built as a cold-formed section from six parameters.
			if (profileItemSubType == ProfileItem.ProfileItemSubTypeEnum.PROFILE_BAR)
			{
				CrossSectionParameter toRet = new CrossSectionParameter
				{
					Id = nextParameterId++,
					Material = new ReferenceElement(material),
					Name = libraryProfileItem.ProfileName,
				};

				var contourWidth = parametricProfileItem.GetParameters()[0] as ProfileItemParameter;
				var contourHeight = parametricProfileItem.GetParameters()[1] as ProfileItemParameter;
				var contourThickness = parametricProfileItem.GetParameters()[2] as ProfileItemParameter;
				var contourRoundRadius = parametricProfileItem.GetParameters()[3] as ProfileItemParameter;

				// The first parameter, scaled by 0.001 (100 becomes 0.1), goes to
				// polarInertiaMoment and the fourth to area. Both reach the caller and are also
				// the first two arguments of CreateRectangle.
				polarInertiaMoment = contourWidth.Value * 0.001;

				double height = contourHeight.Value * 0.001;
				double thickness = contourThickness.Value * 0.001;
				area = contourRoundRadius.Value * 0.001;

				// Arguments in order: area, polarInertiaMoment, height, the fixed 0.001, thickness
				// and false.
				toRet.CreateRectangle(
					area,
					polarInertiaMoment,
					height, // in meters
					0.001,
					thickness,
					false);

				return toRet;
			}
			else
			{
				var contourShapeParameter = parametricProfileItem.GetParameters()[0] as ProfileItemParameter;
				var contourWidthParameter = parametricProfileItem.GetParameters()[1] as ProfileItemParameter;
				var contourDepthParameter = parametricProfileItem.GetParameters()[2] as ProfileItemParameter;
				var contourFlangeThicknessParameter = parametricProfileItem.GetParameters()[3] as ProfileItemParameter;
				var contourWebThicknessParameter = parametricProfileItem.GetParameters()[4] as ProfileItemParameter;
				var contourRoundRadiusParameter = parametricProfileItem.GetParameters()[5] as ProfileItemParameter;

				// The first parameter, scaled, goes to the caller as polarInertiaMoment and is
				// also the first argument of Region2D.CreateArea.
				polarInertiaMoment = contourShapeParameter.Value * 0.001;
				double contourWidth = contourWidthParameter.Value * 0.001;
				double contourDepth = contourDepthParameter.Value * 0.001;
				double contourFlangeThickness = contourFlangeThicknessParameter.Value * 0.001;
				double contourWebThickness = contourWebThicknessParameter.Value * 0.001;
				double contourRoundRadius = contourRoundRadiusParameter.Value * 0.001;

				// Area depends only on the round radius and the flange thickness.
				area = CrossSectionFactories.CalculateArea(contourRoundRadius, contourFlangeThickness);

				Region2D outer = Region2D.CreateArea(polarInertiaMoment, contourFlangeThickness, contourRoundRadius,
					contourWidth, contourDepth, contourWebThickness
				);

				// The type is fixed to LeftHandSCfThreeEdgedLips for every non-bar subtype.
				CrossSectionGeneralColdFormed crossSectionGeneralColdFormed = new CrossSectionGeneralColdFormed()
				{
					Id = nextParameterId++,
					Material = new ReferenceElement(material),
					Name = libraryProfileItem.ProfileName,
					Type = CrossSectionType.LeftHandSCfThreeEdgedLips,

				};
				// The region built above is attached as an extra polygon together with the width
				// and the fixed 0.001.
				crossSectionGeneralColdFormed.AddExtraPolygon(outer, contourWidth, 0.001);
				return crossSectionGeneralColdFormed;
			}
		}
	}
}
