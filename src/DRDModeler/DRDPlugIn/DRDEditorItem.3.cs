/*
 * Builds the 2D result scenes for the bond-model check and for the concrete stress-limitation
 * check of this editor item, and adds overlays to concrete check scenes. The bond path turns the
 * setup into reinforcement and tendon scene dictionaries and draws values chosen by
 * BondModelResultType. The stress path first finds a calculated result, then either draws section
 * results directly or asks the result repository for scenes, using
 * CreateScenesStressLimitationConcrete as the builder. Both builders register what they draw with
 * ResultSceneRepository and report through their return value whether anything could be drawn.
 * Both builders scale the drawing vertically by ExceededScaleZ through a shared kind of Matrix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CI.Common.UnitConverters;
using CI.GraphicModel.Strategy.RegionStrategy;
using CI.SceneDrw2D;
using DRDModeler.Data;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Check;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Properties;

namespace DRDModeler.DRDPlugIn
{
	public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, IScriptExecutionContext
	{
		/// <summary>
		/// Create results for bond model
		/// </summary>
		/// <param name="model2D"></param>
		/// <param name="dRDDrawingSetup"></param>
		/// <param name="paletteSetting"></param>
		/// <param name="checkResultsData"></param>
		/// <param name="result"></param>
		/// <returns></returns>
		private bool CreateScenesBondModelCheck(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
												CheckResultsData checkResultsData, IDRDResultNonLinear result)
		{
			// Vytvoreni modelu pro kresleni
			Scene2D sceneReinf = null, sceneTendon = null;
			// The matrix keeps X unchanged and multiplies Y by ExceededScaleZ, so a factor of 2.0
			// draws a depth of 0.3 as 0.6 while lengths along the member stay true.
			Matrix matrix = new Matrix();
			matrix.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);
			// This increment, resolved from the result and the setup, is the one passed to the
			// drawing calls, while the Prepare calls below receive the raw ActualIncrementIndex
			// from the setup.
			int actualIncrement = GetActualIncrementIndexFromSetup(result, dRDDrawingSetup);

			DRDesignTemplatesTools.AdvancedModuleAvailable();

			Scene2D sceneReinfExtremeLegend = null;
			// When extreme labels are shown for a single bar, bars with a non-standard spacing are
			// still drawn, so the flag goes to both Prepare calls.
			bool drawEverySecondBar = dRDDrawingSetup.ReinforcementExtremeLabelSingleBar; // pokud labely pro extremy v 1 prutu, tak vykreslovat pruty s nestandardnim rozestupem
			var sceneReinfs = PrepareSceneReinforcement(result, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex,
				dRDDrawingSetup.ArcLengthIncremetType, false, false, false, drawEverySecondBar, true, out sceneReinfExtremeLegend);
			IDictionary<Scene2D, TendonScene> sceneTendons = new Dictionary<Scene2D, TendonScene>();
			sceneTendons = PrepareSceneTendon(result, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex,
				dRDDrawingSetup.ArcLengthIncremetType, false, false, false, drawEverySecondBar, true, out Scene2D sceneTendonExtremeLegend);
			// With neither reinforcement nor tendons in the model there is nothing to draw, and
			// false tells the caller that no scenes were registered.
			if (sceneReinfs.Count == 0 && sceneTendons.Count == 0)
			{
				return false;
			}

			// When both kinds exist, the tendon entry keyed by the tendon legend is moved under
			// the reinforcement legend key, so both dictionaries use the same legend scene. The
			// indexer needs sceneTendonExtremeLegend to be a key of sceneTendons, and Add needs
			// the reinforcement legend not to be one already; otherwise the framework dictionary
			// throws.
			if (sceneReinfs.Count > 0 && sceneTendons.Count > 0)
			{
				TendonScene value = sceneTendons[sceneTendonExtremeLegend];
				sceneTendons.Remove(sceneTendonExtremeLegend);
				sceneTendons.Add(sceneReinfExtremeLegend, value);
			}
			else if (sceneReinfs.Count == 0)
			{
				// Only tendons are present, so the reinforcement legend reference is pointed at
				// the tendon legend.
				sceneReinfExtremeLegend = sceneTendonExtremeLegend;
			}
			// Member labels, node labels and the mesh itself are shown only when the corresponding
			// setup flags are set; all three feed the DrawMesh calls in every branch.
			bool mn = dRDDrawingSetup.DrawMeshReinfMemberLabel;
			bool nd = dRDDrawingSetup.DrawMeshReinfNodeLabel;
			bool me = dRDDrawingSetup.DrawMeshReinf;

			Scene2D scene2D = null;
			double resultScale = dRDDrawingSetup.ReinforcementResultScale;
			bool averageValueBond = dRDDrawingSetup.AverageValueBond;
			TypeValueBond typeBond = TypeValueBond.Stress;
			// Value types CheckStrain, CheckStress, Stress and Eps only set typeBond and jump to
			// the EndsN case, where the shared drawing code runs. For example Eps sets typeBond to
			// Strain, keeps averageValueBond from the setup, and then draws with DrawBondValue
			// because the setup type is not EndsN.
			switch (dRDDrawingSetup.BondModelResultType)
			{
				case BondModelResultType.CheckStrain:
					typeBond = TypeValueBond.ChechStrain;
					// Check values are evaluated at the end point, so averaging along the bar is
					// switched off before the shared drawing runs.
					averageValueBond = false; // kontroluje se vzdy v krajnim bode
					goto case BondModelResultType.EndsN;
				case BondModelResultType.CheckStress:
					typeBond = TypeValueBond.CheckStress;
					averageValueBond = false; // kontroluje se vzdy v krajnim bode
					goto case BondModelResultType.EndsN;
				case BondModelResultType.Stress:
					typeBond = TypeValueBond.Stress;
					goto case BondModelResultType.EndsN;
				case BondModelResultType.Eps:
					typeBond = TypeValueBond.Strain;
					goto case BondModelResultType.EndsN;
				// Bond force draws the normal force as a graph on reinforcement and tendons and,
				// for reinforcement only, also draws the bond end values with a zoom of 500.
				case BondModelResultType.BondForce:
					if (sceneReinfs.Count > 0)
					{
						DRResult1DPresenter.DrawReinforcementValue(sceneReinfs, TypeValueReinforcement.Normal, model2D, result, resultScale, matrix, actualIncrement, TypePresentationReinforcement.Graph, false,
							!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref sceneReinf);
						// The legend produced here goes to a local variable and is not the one
						// registered below; sceneReinf from the previous call stays the registered
						// legend.
						DRResult1DPresenter.DrawBondEndValue(sceneReinfs, model2D, result, resultScale, matrix, actualIncrement, averageValueBond, 500, !dRDDrawingSetup.DrawResultOnSegmentPart, out var sceneLegend);
					}

					if (sceneTendons.Count > 0)
					{
						DRResult1DPresenter.DrawTendonValue(sceneTendons, TypeValueReinforcement.Normal, model2D, result, resultScale, matrix, actualIncrement, TypePresentationReinforcement.Graph, false,
							!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref sceneTendon);
					}

					if (me)
					{
						if (sceneReinfs.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(sceneReinfs, model2D, result, mn, nd, matrix, true);
						}
						if (sceneTendons.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(sceneTendons, model2D, result, mn, nd, matrix, true);
						}
					}

					// Reinforcement and tendon scenes are registered separately, each with its own
					// legend, and always under the UlsStrength table, whatever table is selected
					// in the setup.
					if (sceneReinfs.Count > 0)
					{
						scene2D = sceneReinfs.FirstOrDefault().Key;
						ResultSceneRepository.AddResultScene(CheckTypeTable.UlsStrength, dRDDrawingSetup, sceneReinfs, sceneReinf);

					}

					if (sceneTendons.Count > 0)
					{
						if (scene2D == null)
						{
							scene2D = sceneTendons.FirstOrDefault().Key;
						}
						ResultSceneRepository.AddResultScene(CheckTypeTable.UlsStrength, dRDDrawingSetup, sceneTendons, sceneTendon);
					}
					return true;
				// Check bond force draws the same layout as bond force but with the BondForce
				// value type and without the bond end values.
				case BondModelResultType.CheckBondForce:
					if (sceneReinfs.Count > 0)
					{
						DRResult1DPresenter.DrawReinforcementValue(sceneReinfs, TypeValueReinforcement.BondForce, model2D, result, resultScale, matrix, actualIncrement, TypePresentationReinforcement.Graph, false,
							!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref sceneReinf);
					}

					if (sceneTendons.Count > 0)
					{
						DRResult1DPresenter.DrawTendonValue(sceneTendons, TypeValueReinforcement.BondForce, model2D, result, resultScale, matrix, actualIncrement, TypePresentationReinforcement.Graph, false,
							!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref sceneTendon);
					}

					if (me)
					{
						if (sceneReinfs.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(sceneReinfs, model2D, result, mn, nd, matrix, true);
						}
						if (sceneTendons.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(sceneTendons, model2D, result, mn, nd, matrix, true);
						}
					}

					if (sceneReinfs.Count > 0)
					{
						scene2D = sceneReinfs.FirstOrDefault().Key;
						ResultSceneRepository.AddResultScene(CheckTypeTable.UlsStrength, dRDDrawingSetup, sceneReinfs, sceneReinf);
					}

					if (sceneTendons.Count > 0)
					{
						if (scene2D == null)
						{
							scene2D = sceneTendons.FirstOrDefault().Key;
						}
						ResultSceneRepository.AddResultScene(CheckTypeTable.UlsStrength, dRDDrawingSetup, sceneTendons, sceneTendon);
					}
					return true;
				// Limit bond force repeats the check bond force layout with the BondForceLimit
				// value type.
				case BondModelResultType.LimitBondForce:
					if (sceneReinfs.Count > 0)
					{
						DRResult1DPresenter.DrawReinforcementValue(sceneReinfs, TypeValueReinforcement.BondForceLimit, model2D, result, resultScale, matrix, actualIncrement, TypePresentationReinforcement.Graph, false,
							!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref sceneReinf);
					}

					if (sceneTendons.Count > 0)
					{
						DRResult1DPresenter.DrawTendonValue(sceneTendons, TypeValueReinforcement.BondForceLimit, model2D, result, resultScale, matrix, actualIncrement, TypePresentationReinforcement.Graph, false,
							!dRDDrawingSetup.DrawResultOnSegmentPart, dRDDrawingSetup.PaletteType, ref sceneTendon);
					}

					if (me)
					{
						if (sceneReinfs.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(sceneReinfs, model2D, result, mn, nd, matrix, true);
						}
						if (sceneTendons.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(sceneTendons, model2D, result, mn, nd, matrix, true);
						}
					}

					if (sceneReinfs.Count > 0)
					{
						scene2D = sceneReinfs.FirstOrDefault().Key;
						ResultSceneRepository.AddResultScene(CheckTypeTable.UlsStrength, dRDDrawingSetup, sceneReinfs, sceneReinf);

					}

					if (sceneTendons.Count > 0)
					{
						if (scene2D == null)
						{
							scene2D = sceneTendons.FirstOrDefault().Key;
						}
						ResultSceneRepository.AddResultScene(CheckTypeTable.UlsStrength, dRDDrawingSetup, sceneTendons, sceneTendon);
					}
					return true;
				// Any BondModelResultType not listed in this switch ends here and throws; the
				// position of default among the cases does not change which case matches.
				default:
					throw new NotImplementedException("CreateScenesBondModelCheck");
				// Reached directly for EndsN and through goto from the four value types, so the
				// inner test on the setup type tells the two paths apart.
				case BondModelResultType.EndsN:
					// Vykresleni a nastaveni podle typu vysledku
					if (dRDDrawingSetup.BondModelResultType == BondModelResultType.EndsN)
					{
						// EndsN draws end values on reinforcement only, with a fixed zoom of 500,
						// and its out parameter replaces the reinforcement legend; tendon scenes
						// get no values here.
						double zoom = 500;
						if (sceneReinfs.Count > 0)
						{
							DRResult1DPresenter.DrawBondEndValue(sceneReinfs, model2D, result, resultScale, matrix, actualIncrement, averageValueBond, zoom, !dRDDrawingSetup.DrawResultOnSegmentPart, out sceneReinf);
						}
					}
					else
					{
						if (sceneReinfs.Count > 0)
						{
							// The other types draw typeBond on both reinforcement and tendons,
							// filling each legend through ref.
							DRResult1DPresenter.DrawBondValue(sceneReinfs, typeBond, model2D, result, resultScale, matrix, actualIncrement, averageValueBond, false, !dRDDrawingSetup.DrawResultOnSegmentPart,
							dRDDrawingSetup.PaletteType, ref sceneReinf);
						}
						if (sceneTendons.Count > 0)
						{
							DRResult1DPresenter.DrawBondValue(sceneTendons, typeBond, model2D, result, resultScale, matrix, actualIncrement, averageValueBond, false, !dRDDrawingSetup.DrawResultOnSegmentPart,
							dRDDrawingSetup.PaletteType, ref sceneTendon);
						}

					}

					if (me)
					{
						if (sceneReinfs.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(sceneReinfs, model2D, result, mn, nd, matrix, true);
						}
						if (sceneTendons.Count > 0)
						{
							DRResult1DPresenter.DrawMesh(sceneTendons, model2D, result, mn, nd, matrix, true);
						}
					}

					// Unlike the other cases, this path leaves scene2D unset and registers the
					// scenes directly.
					if (sceneReinfs.Count > 0)
					{
						ResultSceneRepository.AddResultScene(CheckTypeTable.UlsStrength, dRDDrawingSetup, sceneReinfs, sceneReinf);
					}

					if (sceneTendons.Count > 0)
					{
						ResultSceneRepository.AddResultScene(CheckTypeTable.UlsStrength, dRDDrawingSetup, sceneTendons, sceneTendon);
					}
					return true;
			}
		}

		/// <summary>
		/// Get scene pro kvalitu materialu (beton, vyztuz, kabely)
		/// </summary>
		/// <param name="model2D"></param>
		/// <param name="dRDDrawingSetup"></param>
		/// <param name="paletteSetting"></param>
		/// <param name="checkResultsData"></param>
		/// <param name="drawMesh"></param>
		/// <param name="sceneLegend"></param>
		/// <returns></returns>
		private Scene2D GetResultSceneStressLimitation(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
												CheckResultsData checkResultsData, bool drawMesh, out Scene2D sceneLegend)
		{
			// Only the first stress entry that is not yet checked decides which material scene is
			// built; a null checkResultsData, no such entry or a null Extreme gives an empty scene
			// and a null legend.
			var stress = checkResultsData?.Stress.Values.FirstOrDefault(s => !s.IsChecked);
			if (stress?.Extreme != null)
			{
				// The runtime type of Extreme selects the material: concrete receives only the
				// wall parts of the member, reinforcement all reinforcements and tendons all
				// tendons. Any other type throws.
				if (stress.Extreme is ConcreteStressCheckResDataOneCheck)
				{
					// The mesh flag is passed as true here regardless of the drawMesh argument.
					return GetResultSceneStressLimitationConcrete(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, model2D.Member.Parts.OfType<Wall2D>().ToList<MemberPart2D>(), true, out sceneLegend);
				}
				else if (stress.Extreme is ReinforcementStressCheckResDataOneCheck)
				{
					return GetResultSceneStressLimitationReinforcement(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, model2D.Member.AllReinforcements.ToList(), out sceneLegend);
				}
				else if (stress.Extreme is TendonStressCheckResDataOneCheck)
				{
					return GetResultSceneStressLimitationTendon(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, model2D.Member.AllTendons.ToList(), out sceneLegend);
				}
				else
				{
					throw new NotImplementedException("GetResultSceneStressLimitation");
				}
			}
			else
			{
				sceneLegend = null;
				return new Scene2D();
			}
		}

		/// <summary>
		/// Get scene pro kvalitu materialu na beton
		/// </summary>
		/// <param name="model2D"></param>
		/// <param name="dRDDrawingSetup"></param>
		/// <param name="paletteSetting"></param>
		/// <param name="checkResultsData"></param>
		/// <param name="parts"></param>
		/// <param name="drawMesh"></param>
		/// <param name="sceneLegend"></param>
		/// <returns></returns>
		private Scene2D GetResultSceneStressLimitationConcrete(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
												CheckResultsData checkResultsData, IList<MemberPart2D> parts, bool drawMesh, out Scene2D sceneLegend)
		{
			// The legend stays null unless a later drawing call fills it.
			sceneLegend = null;
			// Vytvoreni modelu pro kresleni
			IDRDResultNonLinear result = null;
			if (checkResultsData != null)
			{
				// musi byt spocitany vysledek, pokud v nejakem loadcase byl zjisten, proto muze byt element ctrDetected, a pritom nemit vysledek na kterem je zjistene ctr
				if (checkResultsData.Stress.Count > 0)
				{
					// The case for the result is found by matching the first concrete entry's
					// CaseName to the case number as text, so CaseName "3" selects the case with
					// Number 3. If there is no match, result stays null.
					var firstStress = checkResultsData.Stress.Values.FirstOrDefault(c => c.ActualItemType == ItemTableType.Concrete);
					IDRCalcCase calcCase = firstStress != null ? model2D.Cases.FirstOrDefault(c => c.Number.ToString() == firstStress.CaseName) : null;
					if (calcCase != null)
					{

						CheckDispatcher service = new CheckDispatcher(GetDRDesignProvider, DataWs, DRDesignSetup);
						result = service.GetDRDResultForCalcCase(calcCase);
					}
				}
			}

			if (result == null)
			{

				// Without a case-specific result, the drawing result for the limit characteristic
				// combination is used instead.
				result = GetDRDResultForDrawing(model2D, dRDDrawingSetup, CombinationType.LimitCharacteristic);
			}
			// Scenes are built only when a result exists and reports HasResult; otherwise the
			// method returns the not-calculated scene at the end.
			if (result != null && result.HasResult)
			{
				// The SLS increment index is derived from the setup index and the SLS model type
				// of the selected table.
				int actualIncrement = CheckDispatcher.GetActualIncrementIndexSLS(result, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType));

				var stressConc = checkResultsData?.Stress.Values.FirstOrDefault(s => s.ActualItemType == ItemTableType.Concrete);
				// A model type is read only when the concrete entry, its Concrete data and their
				// Extreme all exist.
				string modelType = stressConc != null && stressConc.Concrete != null && stressConc.Concrete.Extreme != null ? stressConc.Concrete.Extreme.ModelType : null;
				// When a model type is known, the result is switched to that model before anything
				// is drawn. The cast assumes the result is a DRDResultSLS; any other result type
				// makes the call fail on null.
				if (!String.IsNullOrEmpty(modelType))
				{
					(result as DRDResultSLS).SetActiveModel(CheckDispatcher.GetModelTypeFromStr(modelType));
				}

				// Section results are drawn only when the setup asks for them, sections exist in
				// DataWs and the advanced module is available. The prepared scenes are kept in the
				// allResultScenesConcrete field.
				if (dRDDrawingSetup.DrawSectionResults && DataWs.ResultSections != null && DataWs.ResultSections.Count > 0
					&& DRDesignTemplatesTools.AdvancedModuleAvailable())
				{
					allResultScenesConcrete = PrepareSceneConcreteParts(result, model2D, dRDDrawingSetup, paletteSetting, 
						dRDDrawingSetup.ActualIncrementIndex, dRDDrawingSetup.ArcLengthIncremetType, dRDDrawingSetup.DrawInputLoad, false);

					// With no concrete parts there is nothing to draw, so an empty scene is
					// returned.
					if (allResultScenesConcrete.Count == 0)
					{
						return new Scene2D();
					}

					var scene = allResultScenesConcrete.FirstOrDefault().Key;

					// If drawing in the sections succeeds, the field is cleared and the first
					// prepared scene is returned; if it fails, the code falls through to the
					// repository path below.
					if (GetResultSceneConcreteCheckInSectuon(model2D, dRDDrawingSetup, result, actualIncrement, scene, dRDDrawingSetup.ConcreteUlsResultCutType, out sceneLegend))
					{
						allResultScenesConcrete.Clear();
						return scene;
					}
				}

				// The repository supplies the scene, with CreateScenesStressLimitationConcrete
				// given as the method that creates and registers the scenes; a null answer becomes
				// an empty scene.
				var sceneResult = GetResultSceneFromRepository(model2D, dRDDrawingSetup, paletteSetting, checkResultsData, result, CreateScenesStressLimitationConcrete,
					out sceneLegend);
				if (sceneResult == null)
				{
					return new Scene2D();
				}

				Matrix matrix = new Matrix();
				matrix.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);

				// Overlays are added only when concrete check data exists. The -1 id selects the
				// model-level overlays: input load, reinforcement and member names.
				if (stressConc != null && stressConc.Concrete != null)
				{
					var checkResultData = stressConc.Concrete.Extreme;
					DrawAddItemsInConcreteCheckScene(model2D, dRDDrawingSetup, paletteSetting, result, checkResultData, parts, matrix, sceneResult, actualIncrement, -1, CheckSLSType.CheckStress, CheckMaterialType.Concrete);
				}
				// A scene with empty bounds drew nothing, so the not-calculated scene is returned
				// instead.
				if (!sceneResult.Bounds.IsEmpty)
				{
					return sceneResult;
				}
			}

			return NotCalculatedScene(model2D, paletteSetting, dRDDrawingSetup.ExceededScaleZ);
		}

		/// <summary>
		/// Vytvoreni scen pro kvalitu materialu: beton
		/// </summary>
		/// <param name="model2D"></param>
		/// <param name="dRDDrawingSetup"></param>
		/// <param name="paletteSetting"></param>
		/// <param name="checkResultsData"></param>
		/// <param name="result"></param>
		/// <returns></returns>
		private bool CreateScenesStressLimitationConcrete(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting,
														  CheckResultsData checkResultsData, IDRDResultNonLinear result)
		{
			// Stays null unless a value branch fills it; the Unchecked branch replaces it with an
			// empty scene.
			Scene2D sceneLegend = null;

			Matrix matrix = new Matrix();
			matrix.Scale(1.0, dRDDrawingSetup.ExceededScaleZ);
			int actualIncrement = CheckDispatcher.GetActualIncrementIndexSLS(result, dRDDrawingSetup.ActualIncrementIndex, GetSLSModelType(dRDDrawingSetup.SelectedTable, dRDDrawingSetup.SLSModelType));

			// Vytvoreni ploch
			var scenes = PrepareSceneConcreteParts(result, model2D, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex,
						dRDDrawingSetup.ArcLengthIncremetType, dRDDrawingSetup.DrawInputLoad, false);
			// Without concrete part scenes nothing is registered and false is returned.
			if (scenes.Count == 0)
			{
				return false;
			}
			// Both lookups use the stress check on concrete for the case's predefined check
			// combination. If either is null, no values are drawn, but the mesh and registration
			// below still run and the method returns true.
			var check = GetSLSResultCheck(CheckSLSType.CheckStress, CheckMaterialType.Concrete, result.CalcCase.PredefinedCheckCombination);
			var checkValue2D = GetCheckValue2D(CheckSLSType.CheckStress, CheckMaterialType.Concrete, result.CalcCase.PredefinedCheckCombination);
			if (check != null && checkValue2D != null)
			{
				switch (dRDDrawingSetup.StressLimitationResultType)
				{
					// Draws the utilisation ratio σc/σlim with an inverse palette; the setting
					// that neglects the concrete peak check is passed through.
					case StressLimitationResultType.CheckValue:
						var checkSetting = CheckDispatcher.GetStressLimitationSettings(DataWs);
						DRCheck2DPresenter.DrawPartValue(scenes, checkValue2D, string.Empty, new CheckValueConverter(),
								TypeLocationResult2D.Middle, false, model2D, result, matrix, actualIncrement, true, PaletteType.Inverse, "σc/σlim", checkSetting.NeglectConcretePeakCheck, ref sceneLegend);
						break;
					// Draws the stress value "sigma2" through StressConverter; the limit key
					// "sigma2limit" is passed only when the concrete peak check is neglected.
					case StressLimitationResultType.Sigma:
						CheckStressLimitationSetting checkSetting2 = CheckDispatcher.GetStressLimitationSettings(DataWs);
						DRCheck2DPresenter.DrawPartValue(scenes, checkValue2D, "sigma2", new StressConverter(),
								TypeLocationResult2D.Middle, false, model2D, result, matrix, actualIncrement, true, PaletteType.Inverse, "σc", false, ref sceneLegend,
								null, checkSetting2.NeglectConcretePeakCheck ? "sigma2limit" : null);
						break;
					// Only regions that exceed the limit are coloured: ratios from 0 to 1 are
					// transparent and 1 or more are red, so a part at 0.8 stays invisible and one
					// at 1.2 turns red.
					case StressLimitationResultType.Unchecked:
						// zanedbana plocha na beton
						var isolineZanedbanaPlochaBetonu = new List<Isoband>();
						isolineZanedbanaPlochaBetonu.Add(new Isoband(0) { MinValue = 0.0, MaxValue = 1, Color = System.Windows.Media.Colors.Transparent });
						isolineZanedbanaPlochaBetonu.Add(new Isoband(1) { MinValue = 1.0, MaxValue = double.PositiveInfinity, Color = System.Windows.Media.Colors.Red });
						DRCheck2DPresenter.DrawPartValue(scenes, checkValue2D, string.Empty, new CheckValueConverter(),
								TypeLocationResult2D.Middle, false, model2D, result, matrix, actualIncrement, true, PaletteType.Inverse, Resource.NeglectedRegions, false, ref sceneLegend, isolineZanedbanaPlochaBetonu);
						// The legend drawn for these regions is replaced by an empty scene so that
						// no legend is shown.
						sceneLegend = new Scene2D(); // odstranit legendu
						break;
					default:
						throw new NotImplementedException("CreateScenesStressLimitationConcrete");
				}
			}

			// The mesh is drawn together with its Voronoi mesh, with labels as set in the setup.
			if (dRDDrawingSetup.DrawMesh)
			{
				bool mn = dRDDrawingSetup.DrawMeshMemberLabel;
				bool nd = dRDDrawingSetup.DrawMeshNodeLabel;
				DRResult2DPresenter.DrawMesh(scenes, model2D, result, mn, nd, matrix, true);
				DRResult2DPresenter.DrawVoronoiMesh(scenes, model2D, result, mn, nd, matrix, true);
			}

			// Unlike the bond path, the scenes are registered under the table selected in the
			// setup.
			ResultSceneRepository.AddResultScene(dRDDrawingSetup.SelectedTable, dRDDrawingSetup, scenes, sceneLegend);

			return true;
		}


		/// <summary>
		/// Prida do sceny dalsi prvky dle nastaveni - zatizeni, vyztuz, popisy prutu a extremy
		/// </summary>
		/// <param name="model2D"></param>
		/// <param name="dRDDrawingSetup"></param>
		/// <param name="result"></param>
		/// <param name="checkResultData"></param>
		/// <param name="parts"></param>
		/// <param name="matrix"></param>
		/// <param name="scene"></param>
		/// <param name="increment"></param>
		/// <param name="wsGeomDataId"></param>
		private void DrawAddItemsInConcreteCheckScene(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup, PaletteSettingData paletteSetting, IDRDResultNonLinear result, BaseCheckResData checkResultData,
													  IList<MemberPart2D> parts, Matrix matrix, Scene2D scene, int increment, int wsGeomDataId,
													  CheckSLSType checkType = CheckSLSType.NotDefined, CheckMaterialType matType = CheckMaterialType.NotDefined)
		{
			// A negative wsGeomDataId means the whole model, which enables input load and member
			// names; a non-negative id limits the overlays to that geometry.
			if (dRDDrawingSetup.DrawInputLoad && wsGeomDataId < 0)
			{
				PresentInputLoad(model2D, result, scene, dRDDrawingSetup, paletteSetting, dRDDrawingSetup.ActualIncrementIndex, dRDDrawingSetup.ArcLengthIncremetType);
			}
			if (dRDDrawingSetup.DrawReinfocement)
			{
				// The presenter setup is copied from the drawing setup, and reinforcement drawing
				// is forced on for it.
				var drModelSetup = CreateModel2DPresenterSetup(dRDDrawingSetup, paletteSetting);
				drModelSetup.DrawReinforcement = true;
				if (wsGeomDataId < 0)
				{
					DRModel2DPresenter.PresentReinforcementInParts(model2D, scene, drModelSetup);
				}
				else
				{
					// For a given geometry id, reinforcement is drawn through this editor's own
					// method that receives the id.
					PresentReinforcementInParts(model2D, scene, dRDDrawingSetup, paletteSetting, wsGeomDataId);
				}
			}
			if (dRDDrawingSetup.DisplayMemberLabel && wsGeomDataId < 0)
			{
				PresentMemberNames(model2D, scene, dRDDrawingSetup, paletteSetting);
			}

			// When the extreme label type is No, no extreme labels are added.
			if (dRDDrawingSetup.ResultLabelExtreme != LabelValueType.No) // nekresli extremy
			{
				switch (dRDDrawingSetup.SelectedTable)
				{
					case CheckTypeTable.UlsStrength:
					case CheckTypeTable.Auxiliary:
						// A negative type index means there is no value to label; otherwise the
						// same Element2DValue is passed for both extreme arguments.
						int elValueTypeUlsStrength = TypeLabelValueUlsStrengthConcrete(dRDDrawingSetup);
						// kresli extremy
						if (elValueTypeUlsStrength > -1)
						{
							AddLabelExtremeConcrete(scene, matrix, result, parts, increment, (Element2DValue)elValueTypeUlsStrength, (Element2DValue)elValueTypeUlsStrength,
								 true, true, dRDDrawingSetup.LabelExtremeTextHeight, dRDDrawingSetup.SelectedTable);
						}
						break;
					case CheckTypeTable.SlsStress:
					case CheckTypeTable.SlsCrackWidth:
						// SLS tables label check extremes in black. The last flag is true only for
						// an id above zero, so id 0 takes the per-geometry reinforcement branch
						// above but passes false here. Other tables add no labels.
						AddLabelExtremeConcreteCheck(scene, matrix, dRDDrawingSetup, result, checkResultData, parts, increment, checkType, matType, System.Windows.Media.Colors.Black, dRDDrawingSetup.LabelExtremeTextHeight,
							(wsGeomDataId > 0));
						break;
				}

			}
		}
	}
}
