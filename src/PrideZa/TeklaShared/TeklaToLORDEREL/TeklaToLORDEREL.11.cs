/*
 * Converts Tekla material and profile data into OpenModel materials and cross-sections, picking
 * design-code-specific classes from the shared CountryCode. The material methods draw ids from the
 * shared materialCounter and register their results in the given OpenModel. The cross-section
 * method draws ids from componentCounter, returns the section without adding it to a model, and
 * reports the section height and a thickness value to the caller through ref parameters. All Tekla
 * lengths are multiplied by 0.001, so a 200 mm value becomes 0.2 m.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Material;
using System;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;
using Material = Tekla.Structures.Model.Material;

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
    public partial class TeklaToLORDEREL
    {
		/// <summary>
		/// CreateCrossSection compares the profile subtype with this value to choose the
		/// four-parameter tube branch over the six-parameter cold-formed branch.
		/// </summary>
		private const ProfileItem.ProfileItemSubTypeEnum ParametricProfileSubType = (ProfileItem.ProfileItemSubTypeEnum)16001;
		/// <summary>
		/// Assigned as the SubType of every cold-formed section built in the second branch of
		/// CreateCrossSection.
		/// </summary>
		private const CrossSectionType ColdFormedCrossSectionType = (CrossSectionType)103;

		private MatConcrete CreateConcreteMaterial(SyneLin.OpenModel.OpenModel openModel, Material material)
		{
			MatConcrete matConcrete;
			var name = material.MaterialString;
			// Any code not listed, including CountryCode.ECEN, falls back to the Eurocode concrete
			// class.
			switch (this.CountryCode)
			{
				case CountryCode.ECEN:
					matConcrete = new MatConcreteEc2();
					break;
				case CountryCode.India:
					matConcrete = new MatConcreteIND();
					break;
				case CountryCode.SIA:
					matConcrete = new MatConcreteSIA();
					break;
				case CountryCode.American:
					matConcrete = new MatConcreteACI();
					break;
				case CountryCode.Canada:
					matConcrete = new MatConcreteCSA();
					break;
				case CountryCode.Australia:
					matConcrete = new MatConcreteAUS();
					break;
				case CountryCode.RUS:
					matConcrete = new MatConcreteRUS();
					break;
				case CountryCode.CHN:
					matConcrete = new MatConcreteCHN();
					break;
				case CountryCode.HKG:
					matConcrete = new MatConcreteHKG();
					break;
				default:
					matConcrete = new MatConcreteEc2();
					break;
			}

			// Material numbering
			matConcrete.Id = this.materialCounter++;
			// The material string fills both placeholders, so "C30" becomes "C30_C30".
			matConcrete.Name = string.Format("{0}_{1}", name, material.MaterialString);
			matConcrete.IsFromLib = true;
			openModel.MatConcrete.Add(matConcrete);

			return matConcrete;
		}

        private MatSteel CreateSteelMaterial(SyneLin.OpenModel.OpenModel openModel, Material material)
		{
			MatSteel result = null;

			// Default strengths in Pa and density in kg/m3, used for every code because no
			// strength values are read from the Tekla catalog.
			double Fy = 235e6;
			double Fu = 360e6;
			double Fy40 = 215e6;
			double Fu40 = 340e6;
			double density = 7850;
			// Get material
			string teklaName = material.MaterialString;

			MaterialItem teklaMaterial = new MaterialItem();
			teklaMaterial.Select(teklaName);

			switch (this.CountryCode)
			{
				case CountryCode.ECEN:
					// Only the Eurocode branch sets Fy40, Fu40 and a diagram type; the RUS branch
					// alone sets Gamma.
					result = new MatSteelEc2()
					{
						Fy = Fy,
						Fu = Fu,
						Fy40 = Fy40,
						Fu40 = Fu40,
						Density = density,
						DiagramType = default(SteelDiagramType),
						Description = null
					};
					break;
				case CountryCode.American:
					result = new MatSteelAISC()
					{
						Fy = Fy,
						Fu = Fu,
					};
					break;
				case CountryCode.Canada:
					result = new MatSteelCISC()
					{
						Fy = Fy,
						Fu = Fu
					};

					break;
				case CountryCode.Australia:
					result = new MatSteelAUS()
					{
						Fy = Fy,
						Fu = Fu
					};

					break;
				case CountryCode.RUS:
					result = new MatSteelRUS()
					{
						Fy = Fy,
						Fu = Fu,
						Gamma = 1.03
					};
					break;
				case CountryCode.CHN:
					result = new MatSteelCHN()
					{
						Fy = Fy,
						Fu = Fu
					};
					break;
				case CountryCode.HKG:
					result = new MatSteelHKG()
					{
						Fy = Fy,
						Fu = Fu
					};
					break;
				case CountryCode.India:
					result = new MatSteelIND()
					{
						Fy = Fy,
						Fu = Fu
					};
					break;
				default:
					result = new MatSteelEc2()
					{
						Fy = Fy,
						Fu = Fu
					};
					break;
			}

			if (result != null)
			{
				// A stiffness or Poisson ratio below 1e-9, for example a missing catalog value
				// read as zero, is replaced by 2.1e11 Pa or 0.3.
				result.E = teklaMaterial.ModulusOfElasticity;
				if (result.E < 1e-9)
				{
					result.E = 2.1e11;
				}
				result.Poisson = teklaMaterial.PoissonsRatio;
				if (result.Poisson < 1e-9)
				{
					result.Poisson = (0.3);
				}
				if (result.E < 1e-9)
				{
					result.E = 2.1e11;
				}
				// Shear modulus from isotropic elasticity, e.g. 2.1e11 / (2 × 1.3) ≈ 8.08e10 Pa.
				result.G = (result.E / (2 * (1 + result.Poisson)));
				result.Id = this.materialCounter++;
				result.Name = (material.MaterialString);
				if (this.LibMaterials != null)
				{
					// When a library is present, its id replaces the counter id, although the
					// counter has still advanced.
					result.Id = this.LibMaterials.GetMatItem(result.Name);
				}
				result.Density = (density);
				result.IsFromLib = true;
				// The material is added only if no equal entry exists, but it is returned either
				// way.
				if (!openModel.MatSteel.Exists(mat => mat.Equals(result)))
					openModel.MatSteel.Add(result);
			}

			return result;
		}

		private CrossSection CreateCrossSection(LibraryProfileItem profileItem, SyneLin.OpenModel.Material.Material mat, 
      ParametricProfileItem param, 
      ProfileItem.ProfileItemSubTypeEnum profileType,
			ref double thickRegion,
			ref double h)
		{
			// The tube branch reads four parameters in order: height, width, a thickness and the
			// thickness returned as thickRegion.
			if (profileType == ParametricProfileSubType)
			{
				var crossSection = new CrossSectionParameter()
				{
					Id = this.componentCounter++,
					Material = new ReferenceElement(mat),
					Name = profileItem.ProfileName
				};

				// Fewer than four parameters throws an index error; a non-ProfileItemParameter
				// entry gives null and fails on .Value.
				var param1 = param.aProfileItemParameters[0] as ProfileItemParameter;
				var param2 = param.aProfileItemParameters[1] as ProfileItemParameter;
				var param3 = param.aProfileItemParameters[2] as ProfileItemParameter;
				var param4 = param.aProfileItemParameters[3] as ProfileItemParameter;

				h = param1.Value * 0.001;

				var b = param2.Value * 0.001;
				var t = param3.Value * 0.001;

				thickRegion = param4.Value * 0.001;

				crossSection.SetShapeTube(thickRegion, h, b, 0.001, t, false);

				return crossSection;
			}
			else
			{
				// This branch needs six parameters: height, top width, bottom width, top flange,
				// bottom flange, then a thickness.
				var param1 = param.aProfileItemParameters[0] as ProfileItemParameter;
				var param2 = param.aProfileItemParameters[1] as ProfileItemParameter;
				var param3 = param.aProfileItemParameters[2] as ProfileItemParameter;
				var param4 = param.aProfileItemParameters[3] as ProfileItemParameter;
				var param5 = param.aProfileItemParameters[4] as ProfileItemParameter;
				var param6 = param.aProfileItemParameters[5] as ProfileItemParameter;

				h = param1.Value * 0.001;
				double bTop = param2.Value * 0.001;
				double bBot = param3.Value * 0.001;
				double fTop = param4.Value * 0.001;
				double fBot = param5.Value * 0.001;
				double fThickRegion = param6.Value * 0.001;

				// The caller receives the larger of the two thicknesses, e.g. 0.002 from fTop
				// 0.002 and fThickRegion 0.0015.
				thickRegion = Math.Max(fThickRegion, fTop);

				var shape = Region2D.CiPolygon(h, fTop, fThickRegion, bTop, bBot, fBot);

				var crossSection = new CrossSectionGeneralColdFormed()
				{
					Id = this.componentCounter++,
					Material = new ReferenceElement(mat),
					Name = profileItem.ProfileName,
					SubType = ColdFormedCrossSectionType
				};

				// The outline polygon is built from all six converted values before being applied
				// to the section.
				crossSection.SetShape(shape, bTop, 0.001);
				return crossSection;
			}
		}
	}
}
