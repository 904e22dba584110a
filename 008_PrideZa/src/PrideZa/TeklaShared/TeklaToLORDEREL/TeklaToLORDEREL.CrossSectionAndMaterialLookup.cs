/*
 * Turns a Tekla beam's profile and material into open-model cross-section and material objects.
 * GetCrossSection copies the profile's catalog parameters into a table keyed by property and
 * resolves the material. It then picks a builder by library profile type. If that type is unknown,
 * it picks by parametric type, and for user-defined profiles by prefix. Anything unmatched becomes
 * a parameter section holding only the profile string. GetMaterial2 checks a per-instance cache,
 * then the model's steel, concrete and reinforcement lists, and only then creates a material from
 * the catalog type. The instance counters nextParameterId and barSequenceId advance once for each
 * object they number.
 */
using System.Collections;
using System.Diagnostics;
using Tekla.Structures.Model;
using Tekla.Structures.Catalogs;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using CrossSection = SyneLin.OpenModel.CrossSection.CrossSection;
using Material = SyneLin.OpenModel.Material.Material;
using ProfileItemTypeEnum = Tekla.Structures.Catalogs.ProfileItem.ProfileItemTypeEnum;
using ProfileItemSubTypeEnum = Tekla.Structures.Catalogs.ProfileItem.ProfileItemSubTypeEnum;

#nullable enable

namespace PrideZa.TeklaShared.TeklaToLORDEREL
{
	public partial class TeklaToLORDEREL
	{
		#region ConvertTeklaModelToBridgeModel

		#region CrossSections

		/// <summary>
		/// Builds the cross-section for one beam from its profile string and material. All builders
		/// receive the same parameter table, material and ref height/heave. The result's Id comes
		/// from nextParameterId in the fallback paths, or from CrossSectionIdProvider when one is
		/// set.
		/// </summary>
		public CrossSection GetCrossSection(OpenModel openStructModel, Beam beam)
		{
			// Every branch of the switch below assigns crossSection, so this placeholder never
			// reaches the return.
			CrossSection crossSection = null!;

			string profileString = beam.Profile.ProfileString;
			LibraryProfileItem normalOrientation = new LibraryProfileItem();
			bool result = normalOrientation.Select(profileString);

			// Catalog parameters keyed by their Property name. A repeated property stops execution
			// in debug builds at the assert; otherwise the later value overwrites the earlier one.
			Hashtable parameterValueList = new Hashtable();
			foreach (ProfileItemParameter parameter in normalOrientation.aProfileItemParameters)
			{
				if (parameterValueList.ContainsKey(parameter.Property))
				{
					Debug.Assert(false);
					parameterValueList[parameter.Property] = parameter.Value;
				}
				else
				{
					parameterValueList.Add(parameter.Property, parameter.Value);
				}
			}

			// Resolved once and shared by every builder. Its Name also forms part of the
			// id-provider key at the end.
			var mat = GetMaterialOrDefault(openStructModel, beam.Material);
			// Both start at zero and are passed by ref so builders can write them. This method
			// does not read them after the switch.
			double height = 0;
			double heave = 0;

			// The first dispatch uses the library catalog type. PROFILE_UNKNOWN falls through to a
			// second lookup in the parametric catalog.
			switch (normalOrientation.ProfileItemType)
			{
				case ProfileItemTypeEnum.PROFILE_I:
					crossSection = BuildDoubleWebSection(normalOrientation, parameterValueList, mat, ref height, ref heave);
					break;

				case ProfileItemTypeEnum.PROFILE_U:
				case ProfileItemTypeEnum.PROFILE_C:
					crossSection = BuildSolidSection(normalOrientation, parameterValueList, mat, ref height, ref heave);
					break;

				case ProfileItemTypeEnum.PROFILE_P:
					crossSection = BuildTubeSection(normalOrientation, parameterValueList, mat, ref height, ref heave);
					break;

				case ProfileItemTypeEnum.PROFILE_L:
					crossSection = BuildAngleSection(normalOrientation, parameterValueList, mat, ref height, ref heave);
					break;

				case ProfileItemTypeEnum.PROFILE_CU:
					crossSection = BuildPlateSection(normalOrientation, parameterValueList, mat, ref height, ref heave);
					break;

				case ProfileItemTypeEnum.PROFILE_PD:
					crossSection = BuildBarSection(normalOrientation, parameterValueList, mat, ref height, ref heave);
					break;

				case ProfileItemTypeEnum.PROFILE_PL:
					crossSection = BuildRoundBarSection(normalOrientation, parameterValueList, mat, ref height, ref heave);
					break;

				case ProfileItemTypeEnum.PROFILE_D:
					crossSection = BuildRoundTubeSection(normalOrientation, parameterValueList, mat, ref height, ref heave);
					break;

				case ProfileItemTypeEnum.PROFILE_T:
					crossSection = BuildWeldedBoxSection(normalOrientation, parameterValueList, mat, ref height, ref heave);
					break;

				// The parametric lookup uses the same profile string. Builders on this path also
				// get the parametric item and its subtype, and some receive no parameter table.
				case ProfileItemTypeEnum.PROFILE_UNKNOWN:
					ParametricProfileItem pp = new ParametricProfileItem();
					if (pp.Select(profileString))
					{
						ProfileItemTypeEnum pi_type = pp.ProfileItemType;
						ProfileItemSubTypeEnum pi_subtype = pp.ProfileItemSubType;
						switch (pi_type)
						{
							case ProfileItemTypeEnum.PROFILE_PD:
								crossSection = BuildParametricSection(normalOrientation, parameterValueList, mat, pp, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_P:
								crossSection = BuildHollowSectionCrossSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_D:
								crossSection = BuildSolidSectionCrossSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_CU:
								crossSection = CreateCrossSection(normalOrientation, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_PL:
								crossSection = BuildPolygonCrossSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_L:
								crossSection = BuildIndexedSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_I:
								crossSection = BuildSectionBySubType(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_HK:
								crossSection = BuildSectionByProfileType(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_CW:
								crossSection = BuildSectionByParametricType(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_EB:
								crossSection = BuildSectionType17001(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_BF:
								crossSection = BuildSectionType18001(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_SPD:
								crossSection = BuildSectionType19001(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_EE:
								crossSection = BuildCircularCrossSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_EF:
								crossSection = BuildRectangularCrossSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_EV:
								crossSection = BuildAngledCrossSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_EZ:
								crossSection = CreateProfileSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_EW:
								crossSection = CreateProfileSectionWithDepth(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_ET:
								crossSection = CreateProfileSectionWithFillet(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_Z:
								crossSection = CreateRectangularSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							case ProfileItemTypeEnum.PROFILE_T:
								crossSection = CreateCrossSectionWithChecks(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
								break;

							// User-defined profiles are told apart only by their prefix, compared
							// against the TeklaPluginUdpBase codes.
							case ProfileItemTypeEnum.PROFILE_USER_DEFINED:
								switch (pp.ProfilePrefix)
								{
									case TeklaPluginUdpBase.IPROFILE_CODE:
										crossSection = CreateChannelSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
										break;

									case TeklaPluginUdpBase.CPROFILE_CODE:
										crossSection = CreateCrossSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
										break;

									case TeklaPluginUdpBase.COLDFORMED_PROFILE_CODE:
										crossSection = CreateCrossSectionWithChecks(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
										break;

									case TeklaPluginUdpBase.ANGLE_CODE:
										crossSection = BuildParameterListCrossSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
										break;

									case TeklaPluginUdpBase.PLATE_CODE:
										crossSection = BuildParametricSection(normalOrientation, parameterValueList, mat, pp, pi_subtype, ref height, ref heave);
										break;

									// Fallback when the prefix matches none of the codes. The
									// section's only parameter is the full profile string, typed
									// teklaUDP. It takes the next parameter id, so if
									// nextParameterId is 5 the section gets Id 5 and the counter
									// becomes 6.
									default:
										var parameters = new CrossSectionParameter();
										parameters.Id = nextParameterId++;
										parameters.Material = new ReferenceElement(mat);
										parameters.Name = profileString;

										//we don't know dimensions of cross-section by default add only info message
										List<Parameter> parsInfo = parameters.Parameters;
										ParameterString name = new ParameterString();
										name.Name = UserDefinedCrossSectionPlugin.ALL_DIMENSIONS;
										name.Value = profileString;
										parsInfo.Add(name);

										parameters.CrossSectionType = CrossSectionType.teklaUDP;
										crossSection = parameters;
										break;
								}
								break;

							// Same fallback shape for any parametric type not listed above, with
							// the parameter named from TeklaPluginUdpBase.
							default:
								var parametersDefault = new CrossSectionParameter();
								parametersDefault.Id = nextParameterId++;
								parametersDefault.Material = new ReferenceElement(mat);
								parametersDefault.Name = profileString;

								//we don't know dimensions of cross-section by default add only info message
								List<Parameter> parsInfoDefault = parametersDefault.Parameters;
								ParameterString nameDefault = new ParameterString();
								nameDefault.Name = TeklaPluginUdpBase.ALL_DIMENSIONS;
								nameDefault.Value = profileString;
								parsInfoDefault.Add(nameDefault);

								parametersDefault.CrossSectionType = CrossSectionType.teklaUDP;
								crossSection = parametersDefault;
								break;
						}
					}
					else
					{
						// Used when the profile string matches neither catalog. It yields the same
						// single-string teklaUDP section and consumes one parameter id.
						var parameters = new CrossSectionParameter();
						parameters.Id = nextParameterId++;
						parameters.Material = new ReferenceElement(mat);
						parameters.Name = profileString;

						//we don't know dimensions of cross-section by default add only info message
						List<Parameter> parsInfo = parameters.Parameters;
						ParameterString name = new ParameterString();
						name.Name = TeklaPluginUdpBase.ALL_DIMENSIONS;
						name.Value = profileString;
						parsInfo.Add(name);

						parameters.CrossSectionType = CrossSectionType.teklaUDP;
						crossSection = parameters;

						// Leaves the PROFILE_UNKNOWN case straight away. This has the same effect
						// as the break after the if/else.
						break;
					}
					break;

				// Any library type without its own case ends here, again as a single-string
				// teklaUDP section.
				default:
					var parameters2 = new CrossSectionParameter();
					parameters2.Id = nextParameterId++;
					parameters2.Material = new ReferenceElement(mat);
					parameters2.Name = profileString;

					//we don't know dimensions of cross-section by default add only info message
					List<Parameter> parsInfo2 = parameters2.Parameters;
					ParameterString name2 = new ParameterString();
					name2.Name = TeklaPluginUdpBase.ALL_DIMENSIONS;
					name2.Value = profileString;
					parsInfo2.Add(name2);

					parameters2.CrossSectionType = CrossSectionType.teklaUDP;
					crossSection = parameters2;
					break;
			}

			// With a provider, the Id assigned above is replaced. The key joins section name and
			// material name with no separator, so "HEA200" with "S355" gives "HEA200S355". The
			// same profile with the same material then yields the same key.
			if (this.CrossSectionIdProvider != null)
			{
				crossSection.Id = this.CrossSectionIdProvider.GetId(string.Concat(crossSection.Name, mat.Name));
			}

			return crossSection;
		}

		#endregion CrossSections

		#region Materials

		/// <summary>
		/// Returns the open-model material for a Tekla material, keyed by MaterialString. Lookups
		/// compare names with the ordinal, case-sensitive string ==. The first match wins in the
		/// order steel, concrete, reinforcement. Found and created materials are both cached, so
		/// later calls with the same string skip all searches.
		/// </summary>
		public Material GetMaterial2(OpenModel openStructModel, global::Tekla.Structures.Model.Material beamMaterial)
		{
			var tsMaterialName = beamMaterial.MaterialString;

			Material openStructMaterial;
			if (materialCache.TryGetValue(beamMaterial.MaterialString, out openStructMaterial) == false)
			{
				//check if there is any steel material
				Material? material = openStructModel.MatSteel.Find((steel) =>
				{
					if ((tsMaterialName == steel.Name)
					)
					{
						return true;
					}
					return false;
				});

				// if not find out if there is any concrete
				if (material == null)
				{
					material = openStructModel.MatConcrete.Find((concrete) =>
					{
						if ((tsMaterialName == concrete.Name)
						)
						{
							return true;
						}
						return false;
					});
				}

				// if not find out if there is any reinforcement
				if (material == null)
				{
					material = openStructModel.MatReinforcement.Find((reinforcement) =>
					{
						if ((tsMaterialName == reinforcement.Name)
						)
						{
							return true;
						}
						return false;
					});
				}

				// get catalog material
				openStructMaterial = material!;
				// No same-named material exists in any of the three lists. The catalog type
				// decides which kind is created.
				if (openStructMaterial == null)
				{
					openStructMaterial = ResolveCatalogMaterial(openStructModel, beamMaterial);
				}

				// TryGetValue just missed this key, so Add does not meet a duplicate here.
				materialCache.Add(beamMaterial.MaterialString, openStructMaterial);
			}
			return openStructMaterial;
		}

		/// <summary>
		/// Reads the material's catalog type. Concrete and rebar get their own creators, and every
		/// other type is created as steel.
		/// </summary>
		private Material ResolveCatalogMaterial(OpenModel openStructModel, global::Tekla.Structures.Model.Material tsMaterial)
		{
			var tsMaterialName = tsMaterial.MaterialString;
			MaterialItem catalogMaterial = new MaterialItem();
			bool result = catalogMaterial.Select(tsMaterialName);

			if (catalogMaterial.Type == MaterialItem.MaterialItemTypeEnum.MATERIAL_CONCRETE)
			{
				return CreateConcreteMaterial(openStructModel, tsMaterial);
			}

			if (catalogMaterial.Type == MaterialItem.MaterialItemTypeEnum.MATERIAL_REBAR)
			{
				return CreateReinforcementMaterial(openStructModel, tsMaterial);
			}

			return CreateSteelMaterial(openStructModel, tsMaterial);
		}

		/// <summary>
		/// Creates a reinforcement material class chosen by CountryCode. Any code not listed, like
		/// ECEN, gets the Ec2 class.
		/// </summary>
		private MatReinforcement CreateReinforcementMaterial(OpenModel openStructModel, global::Tekla.Structures.Model.Material tsMaterial)
		{
			MatReinforcement result;

			switch (CountryCode)
			{
				case CountryCode.ECEN:
					result = new MatReinforcementEc2();
					break;

				case CountryCode.American:
					result = new MatReinforcementACI();
					break;

				case CountryCode.Canada:
					result = new MatReinforcementCAN();
					break;

				case CountryCode.Australia:
					result = new MatReinforcementAUS();
					break;

				case CountryCode.RUS:
					result = new MatReinforcementRUS();
					break;

				case CountryCode.CHN:
					result = new MatReinforcementCHN();
					break;

				case CountryCode.India:
					result = new MatReinforcementIND();
					break;

				case CountryCode.HKG:
					result = new MatReinforcementHKG();
					break;

				default:
					result = new MatReinforcementEc2();
					break;
			}

			var reinforcementName = tsMaterial.MaterialString;
			// Reinforcement ids come from barSequenceId, a counter separate from nextParameterId.
			// Two rebar materials created in turn get consecutive ids.
			result.Id = barSequenceId++;
			result.Name = tsMaterial.MaterialString;
			// Only Id, Name and LoadFromLibrary are set here; no strength values are assigned in
			// this method.
			result.LoadFromLibrary = true;

			// Appending to MatReinforcement makes this material visible to the reinforcement-list
			// search in GetMaterial2.
			openStructModel.MatReinforcement.Add(result);

			return result;
		}

		#endregion Materials

		#endregion ConvertTeklaModelToBridgeModel
	}
}
