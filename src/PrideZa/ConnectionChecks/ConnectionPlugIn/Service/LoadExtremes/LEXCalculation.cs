/*
 * Finds, for a connection, which load effects produce the extreme internal forces, moments and
 * resultants on its active beams, and describes each load effect's extremes as text. Forces are
 * matched to their load effect and grouped per beam and per beam end. Cross-section geometry is
 * gathered per beam, because the resultant selectors need it. Every extreme kind is collected into
 * one dictionary, which is then scanned once per load effect to build captions and structured
 * entries. The geometry dictionary must be filled before the resultant selectors run, and the
 * extremes dictionary must be complete before the per-load loop reads it.
 */
using CI;
using CI.ApplicationSettings.LoadExtremes;
using CI.Common.UnitConverters;
using CI.Units;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Sync;
using CI.StructuralFormats;
using ConModeler.ConnectionPlugIn;
using ConModeler.Properties;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service.LoadExtremes
{
	/// <summary>
	/// Stateless entry point: all working data lives in locals of CalculateLoadExtremes and in the
	/// dictionary passed by reference to FillExtremesInDict.
	/// </summary>
	public static class LEXCalculation
	{		
		/// <summary>
		/// Returns an LEXResults holding one Load_ItsExtremes per load effect in data.Loads, in
		/// that order, plus the distinct load effects that govern at least one extreme. A load
		/// effect that governs nothing still gets an entry, with no extremes and an empty readable
		/// text.
		/// </summary>
		public static LEXResults CalculateLoadExtremes(
			ConnectionDataContract data,
			ILoadExtremesSetings LEXlimits)
		{
			// beams in connection
			var beamsInConnection = data.Beams.Values.Where(b => !b.Deactive);
			
			// ids of beams in connection
			var beamsInConnection_Ids = beamsInConnection.Select(b => b.Id);

			// load effects in connection
			var loadEffectsInConnection = (data.Loads
				.Select(x => x.Value)).ToList();

			// Each tuple holds the force's load effect, the force itself and its beam end. The
			// load effect is null when no load effect has the force's LoadId. The query is
			// deferred, so it is evaluated again each time it is enumerated below.
			var ieList = data.Forces.Values
				.Where(f => beamsInConnection_Ids.Contains(f.BeamId))
                .Select(x => (
                    loadEffectsInConnection.FirstOrDefault(e => e.Id == x.LoadId),
                    x,
                    x.IsBegin));

            // beamById, its crossSection height, I need from CS only 
            var heightDict = new Dictionary<BeamData, (ICrossSection crossSection, double width, double height, double b, double h1, double r_SE, double u)>();

            // Builds geometry only for active beams whose cross-section and its data are both
            // found. Any other beam is left out of heightDict, so the resultant selectors receive
            // no geometry for it.
            foreach(var beamInConnection in beamsInConnection)
			{
                // Get CrossSectionData
				var segmentLibCmd = new SegmentLibCmd(null);
				var cmd = new SyneLin.Connections.Data.CreateSegmentCommandData();
                segmentLibCmd.ToCM(cmd, beamInConnection.Data, null);
                // The cross-section id is read from the beam's own data, and the section itself is
                // then looked up in the connection's cross-section collection.
                var cssId = beamInConnection.Data.ReadObject<CssOpCmdProp>(1).CssId;
				var css = data.CrossSections[cssId];

				// create CrossSection and get its height
				if (css != null)
				{
					var csssProperties = css.ReadData();
					if (csssProperties != null)
					{
						var iCss = CssItemFactory.Create(css.LibraryId);
						// A material conversion table is built only when the connection has
						// materials; otherwise null is passed to the cross-section factory.
						IMaterialContainerConversionTable conversionTable = data.Materials == null ? null : new ConversionTableAdapter(data.Materials);
						ICrossSection section = iCss.GetCrossSection(csssProperties, iCss.GetLocalCssFactory(), conversionTable, 1);
						// from CS only width and height
						Rect bounds = section.Bounds;
						// Only the bounding rectangle of the section is used, so every later value
						// comes from its overall width and height, not from its real shape.
						var width = bounds.Width;
						var height = bounds.Height;
                        
						// diagonal SE
                        var b = width / 3 * 2;
                        // Two thirds of each side is used. For example, width 300 and height 600
                        // give b = 200 and h1 = 400.
                        var h1 = height / 3 * 2;

                        // Half the diagonal of the b by h1 rectangle. With b = 200 and h1 = 400
                        // this is sqrt(40000 + 160000) / 2 ≈ 223.61.
                        var r_SE = Math.Sqrt(Math.Pow(b, 2) + Math.Pow(h1, 2)) / 2;
                        // The angle in radians whose tangent is width over height: atan(300 / 600)
                        // ≈ 0.4636 rad, about 26.57°. A zero height with a positive width gives an
                        // infinite ratio, so the angle becomes π/2.
                        var u = Math.Atan(width / height); 
						
                        // Dictionary.Add throws if the same BeamData key is added twice.
                        heightDict.Add(beamInConnection, (section, width, height, b, h1, r_SE, u));
						
					}
				}
			}
			
			// construct list of beams used by IE
			var beamsUsedByForces = new List<BeamData>();
			// Collects the beam of every force. ieList holds only forces whose beam id is among
			// the active beams, so the lookup finds a beam for each of them.
			foreach (var forceData in ieList)
			{
				var beam = beamsInConnection.FirstOrDefault(x => x.Id == forceData.Item2.BeamId);
				beamsUsedByForces.Add(beam);
			}
			// Distinct keeps the first occurrence of each beam, so every beam gets a single pass
			// below, in the order of its first force.
			beamsUsedByForces = beamsUsedByForces.Distinct().ToList();

			
			// Each beam can add up to two groups, one for its begin end and one for its end end,
			// and an end with no forces adds none. The selectors therefore compare values per beam
			// end.
			var loadEffects_onBeams = new List<BeamAllLoadEffectsOnBeam>();
			foreach (var bd in beamsUsedByForces)
			{
				// forces on selected beam
				var values = ieList
					.Where(x => x.Item2.BeamId == bd.Id);
				// Splitting by IsBegin keeps begin and end forces apart, so each extreme later
				// reports which end of the member it was found at.
				var begin_values = values
					.Where(f => f.IsBegin);
				var end_vales = values
					.Where(f => !f.IsBegin);

				// forces on begin of the selected beam
				if (begin_values.Any())
				{
					var value = new BeamAllLoadEffectsOnBeam
					{
						BeamInstance = bd,
						BeamName = bd.Name,
						LoadEffectPostion = LoadEffectPostion.Begin,
						LoadEffectsOnBeam = begin_values.ToList()
					};
					loadEffects_onBeams.Add(value);
				}

				// forces on end of the selected beam
				if (end_vales.Any())
				{
					var value = new BeamAllLoadEffectsOnBeam
					{
						BeamInstance = bd,
						BeamName = bd.Name,
						LoadEffectPostion = LoadEffectPostion.End,
						LoadEffectsOnBeam = end_vales.ToList()
					};
					loadEffects_onBeams.Add(value);
				}
			}

			// get extremes
			// forces
			var limit = LEXlimits.N_limit;
			// Each component is asked for its positive and its negative extreme, with the same
			// limit for both signs. The shared limit variable is reassigned before each pair.
			IEnumerable<BeamLoadEffectExtremeOnBeam> Nplus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.N_positive_max);
            IEnumerable<BeamLoadEffectExtremeOnBeam> Nminus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.N_negative_max);
            limit = LEXlimits.Vy_limit;
            IEnumerable<BeamLoadEffectExtremeOnBeam> Vyplus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.Vy_positive_max);
            IEnumerable<BeamLoadEffectExtremeOnBeam> Vyminus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.Vy_negative_max);
            limit = LEXlimits.Vz_limit;
            IEnumerable<BeamLoadEffectExtremeOnBeam> Vzplus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.Vz_positive_max);
            IEnumerable<BeamLoadEffectExtremeOnBeam> Vzminus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.Vz_negative_max);
            // moments
            limit = LEXlimits.Mx_limit;
            IEnumerable<BeamLoadEffectExtremeOnBeam> Mxplus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.Mx_positive_max);
            IEnumerable<BeamLoadEffectExtremeOnBeam> Mxminus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.Mx_negative_max);
            limit = LEXlimits.My_limit;
            IEnumerable<BeamLoadEffectExtremeOnBeam> Myplus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.My_positive_max);
            IEnumerable<BeamLoadEffectExtremeOnBeam> Myminus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.My_negative_max);
            limit = LEXlimits.Mz_limit;
            IEnumerable<BeamLoadEffectExtremeOnBeam> Mzplus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.Mz_positive_max);
            IEnumerable<BeamLoadEffectExtremeOnBeam> Mzminus_le = LEXselectors.GetForceExtremes(loadEffects_onBeams, limit, InternalForcesExtremesOnBeam.Mz_negative_max);
            // resultants
            IEnumerable<BeamLoadEffectExtremeOnBeam> MyMzRes = LEXselectors.GetResultants(loadEffects_onBeams, LEXlimits, heightDict, InternalForcesExtremesOnBeam.BendingMomentResultant_My_Mz);
            IEnumerable<BeamLoadEffectExtremeOnBeam> ShearVyVzRes = LEXselectors.GetResultants(loadEffects_onBeams, LEXlimits, heightDict, InternalForcesExtremesOnBeam.ShearForceResultant_Vy_Vz);
            IEnumerable<BeamLoadEffectExtremeOnBeam> PlusNMyMzRes = LEXselectors.GetResultants(loadEffects_onBeams, LEXlimits, heightDict, InternalForcesExtremesOnBeam.PositiveNormalResultant_N_My_Mz);
            IEnumerable<BeamLoadEffectExtremeOnBeam> MINUSNMyMzRes = LEXselectors.GetResultants(loadEffects_onBeams, LEXlimits, heightDict, InternalForcesExtremesOnBeam.NegativeNormalResultant_N_My_Mz);
            IEnumerable<BeamLoadEffectExtremeOnBeam> ShearVyVzMxRes = LEXselectors.GetResultants(loadEffects_onBeams, LEXlimits, heightDict, InternalForcesExtremesOnBeam.ShearResultant_Vy_Vz_Mx);
            IEnumerable<BeamLoadEffectExtremeOnBeam> NVyVzMxMyMzRes = LEXselectors.GetResultants(loadEffects_onBeams, LEXlimits, heightDict, InternalForcesExtremesOnBeam.TotalResultant_N_Vy_Vz_Mx_My_Mz);
            IEnumerable<BeamLoadEffectExtremeOnBeam> PlusNyMyMzRes_outer = LEXselectors.GetResultants(loadEffects_onBeams, LEXlimits, heightDict, InternalForcesExtremesOnBeam.PositiveOuterFibreStressResultant_N_My_Mz);
            IEnumerable<BeamLoadEffectExtremeOnBeam> MinusNyMyMzRes_outer = LEXselectors.GetResultants(loadEffects_onBeams, LEXlimits, heightDict, InternalForcesExtremesOnBeam.NegativeOuterFibreStressResultant_N_My_Mz);

			// put into dict
			var le_dict = new Dictionary<InternalForcesExtremesOnBeam, List<(LoadEffectData le, LoadEffectPostion leBeamPosition, BeamData beam, double feBeamValue)>>();

            #region Fill dictionary
            // Every call adds a new key, so each extreme kind appears in le_dict once. A kind with
            // no extreme found still gets an empty list.
            FillExtremesInDict(Nplus_le, InternalForcesExtremesOnBeam.N_positive_max, ref le_dict);
            FillExtremesInDict(Nminus_le, InternalForcesExtremesOnBeam.N_negative_max, ref le_dict);

            FillExtremesInDict(Vyplus_le, InternalForcesExtremesOnBeam.Vy_positive_max, ref le_dict);
            FillExtremesInDict(Vyminus_le, InternalForcesExtremesOnBeam.Vy_negative_max, ref le_dict);
            
            FillExtremesInDict(Vzplus_le, InternalForcesExtremesOnBeam.Vz_positive_max, ref le_dict);
            FillExtremesInDict(Vzminus_le, InternalForcesExtremesOnBeam.Vz_negative_max, ref le_dict);
            
            FillExtremesInDict(Mxplus_le, InternalForcesExtremesOnBeam.Mx_positive_max, ref le_dict);
            FillExtremesInDict(Mxminus_le, InternalForcesExtremesOnBeam.Mx_negative_max, ref le_dict);
            
            FillExtremesInDict(Myplus_le, InternalForcesExtremesOnBeam.My_positive_max, ref le_dict);
            FillExtremesInDict(Myminus_le, InternalForcesExtremesOnBeam.My_negative_max, ref le_dict);
            
            FillExtremesInDict(Mzplus_le, InternalForcesExtremesOnBeam.Mz_positive_max, ref le_dict);
            FillExtremesInDict(Mzminus_le, InternalForcesExtremesOnBeam.Mz_negative_max, ref le_dict);
            
            FillExtremesInDict(MyMzRes, InternalForcesExtremesOnBeam.BendingMomentResultant_My_Mz, ref le_dict);
            FillExtremesInDict(ShearVyVzRes, InternalForcesExtremesOnBeam.ShearForceResultant_Vy_Vz, ref le_dict);
            
            FillExtremesInDict(PlusNMyMzRes, InternalForcesExtremesOnBeam.PositiveNormalResultant_N_My_Mz, ref le_dict);
            FillExtremesInDict(MINUSNMyMzRes, InternalForcesExtremesOnBeam.NegativeNormalResultant_N_My_Mz, ref le_dict);
            
            FillExtremesInDict(ShearVyVzMxRes, InternalForcesExtremesOnBeam.ShearResultant_Vy_Vz_Mx, ref le_dict);
            FillExtremesInDict(NVyVzMxMyMzRes, InternalForcesExtremesOnBeam.TotalResultant_N_Vy_Vz_Mx_My_Mz, ref le_dict);
            FillExtremesInDict(PlusNyMyMzRes_outer, InternalForcesExtremesOnBeam.PositiveOuterFibreStressResultant_N_My_Mz, ref le_dict);
            FillExtremesInDict(MinusNyMyMzRes_outer, InternalForcesExtremesOnBeam.NegativeOuterFibreStressResultant_N_My_Mz, ref le_dict);

            #endregion

			// now each load effect should try to determine, if it determines some extreme
			var forceConverter = new ForceConverter();
			var momConverter = new BendMomentConverter();
			// Converting 1 with the "signOnly" parameter yields the unit text that is appended
			// after force and moment values in the captions.
			var forceUnitValue = forceConverter.Convert(1d, typeof(string), "signOnly", null);            
			var momUnitValue = momConverter.Convert(1d, typeof(string), "signOnly", null);

			var forceExtremes = new InternalForcesExtremesOnBeam[] {
				InternalForcesExtremesOnBeam.N_positive_max,
				InternalForcesExtremesOnBeam.N_negative_max,
				InternalForcesExtremesOnBeam.Vy_positive_max,
				InternalForcesExtremesOnBeam.Vy_negative_max,
				InternalForcesExtremesOnBeam.Vz_positive_max,
				InternalForcesExtremesOnBeam.Vz_negative_max,
				InternalForcesExtremesOnBeam.ShearForceResultant_Vy_Vz,
            };
            
            var momExtremes = new InternalForcesExtremesOnBeam[]{
				InternalForcesExtremesOnBeam.Mx_positive_max,
				InternalForcesExtremesOnBeam.Mx_negative_max,
				InternalForcesExtremesOnBeam.My_positive_max,
				InternalForcesExtremesOnBeam.My_negative_max,
				InternalForcesExtremesOnBeam.Mz_positive_max,
				InternalForcesExtremesOnBeam.Mz_negative_max,
				InternalForcesExtremesOnBeam.BendingMomentResultant_My_Mz,
            };

            // should be selected only IE with very low value
            var zeroValueExtremes = new InternalForcesExtremesOnBeam[]{
                InternalForcesExtremesOnBeam.PositiveNormalResultant_N_My_Mz,
                InternalForcesExtremesOnBeam.NegativeNormalResultant_N_My_Mz,
                InternalForcesExtremesOnBeam.ShearResultant_Vy_Vz_Mx,
                InternalForcesExtremesOnBeam.TotalResultant_N_Vy_Vz_Mx_My_Mz,
                InternalForcesExtremesOnBeam.PositiveOuterFibreStressResultant_N_My_Mz,
                InternalForcesExtremesOnBeam.NegativeOuterFibreStressResultant_N_My_Mz
            };

            var result = new LEXResults();
			
			// Index loop over the load effects; le_dict is fully built at this point and is only
			// read inside.
			for (int loadIterator = 0; loadIterator < loadEffectsInConnection.Count; loadIterator++)
			{
				// one LE
                LoadEffectData selectedLoadEffect = loadEffectsInConnection[loadIterator];
				Load_ItsExtremes si = new Load_ItsExtremes();

				si.SelectedLoad = selectedLoadEffect;
				List<string> extremesInStringFormat = new List<string>();

                // Each extreme kind is visited once per load effect. The switch sets the caption
                // and the unit parameter that is passed to the converters.
                foreach (var extreme in le_dict)
				{
					var param = extreme.Key;
					var value = extreme.Value;
					string paramCaptionKey = "";
					object unit = null;

					// There is no default branch. A kind not listed keeps an empty caption and a
					// null unit.
					switch(param)
					{
						#region set unit and caption key
						case InternalForcesExtremesOnBeam.N_positive_max:
							paramCaptionKey = Resources.NMaxPlus;
							unit = "N";
							break;
						case InternalForcesExtremesOnBeam.N_negative_max:
							paramCaptionKey = Resources.NMaxMinus;
							unit = "N";
							break;
						case InternalForcesExtremesOnBeam.Vy_positive_max:
							paramCaptionKey = Resources.VyMaxPlus;
							unit = "Vy";
							break;
						case InternalForcesExtremesOnBeam.Vy_negative_max:
							paramCaptionKey = Resources.VyMaxMinus;
							unit = "Vy";
							break;
						case InternalForcesExtremesOnBeam.Vz_positive_max:
							paramCaptionKey = Resources.VzMaxPlus;
							unit = "Vz";
							break;
						case InternalForcesExtremesOnBeam.Vz_negative_max:
							paramCaptionKey = Resources.VzMaxMinus;
							unit = "Vz";
							break;
						case InternalForcesExtremesOnBeam.Mx_positive_max:
							paramCaptionKey = Resources.MxMaxPlus;
							unit = "Mx";
							break;
						case InternalForcesExtremesOnBeam.Mx_negative_max:
							paramCaptionKey = Resources.MxMaxMinus;
							unit = "Mx";
							break;
						case InternalForcesExtremesOnBeam.My_positive_max:
							paramCaptionKey = Resources.MyMaxPlus;
							unit = "My";
							break;
						case InternalForcesExtremesOnBeam.My_negative_max:
							paramCaptionKey = Resources.MyMaxMinus;
							unit = "My";
							break;
						case InternalForcesExtremesOnBeam.Mz_positive_max:
							paramCaptionKey = Resources.MzMaxPlus;
							unit = "Mz";
							break;
						case InternalForcesExtremesOnBeam.Mz_negative_max:
							paramCaptionKey = Resources.MzMaxMinus;
							unit = "Mz";
							break;
						case InternalForcesExtremesOnBeam.BendingMomentResultant_My_Mz:
							paramCaptionKey = Resources.MyMzMax;
							unit = null;
							break;
						case InternalForcesExtremesOnBeam.ShearForceResultant_Vy_Vz:
							paramCaptionKey = Resources.VyVzMax;
							unit = null;
							break;
						case InternalForcesExtremesOnBeam.PositiveNormalResultant_N_My_Mz:
							paramCaptionKey = Resources.NplusNyMyMz;
							unit = null;
							break;
						case InternalForcesExtremesOnBeam.NegativeNormalResultant_N_My_Mz:
							paramCaptionKey = Resources.NminusNMyMz;
							unit = null;
							break;
						case InternalForcesExtremesOnBeam.ShearResultant_Vy_Vz_Mx:
							paramCaptionKey = Resources.ShearVyVzMx;
							unit = null;
							break;
						case InternalForcesExtremesOnBeam.TotalResultant_N_Vy_Vz_Mx_My_Mz:
							paramCaptionKey = Resources.NVyVzMxMyMzMax;
							unit = null;
							break;
						case InternalForcesExtremesOnBeam.PositiveOuterFibreStressResultant_N_My_Mz:
							paramCaptionKey = Resources.PositiveOuterFibreStressResultant_N_My_Mz;
							unit = null;
							break;
						case InternalForcesExtremesOnBeam.NegativeOuterFibreStressResultant_N_My_Mz:
							paramCaptionKey = Resources.NegativeOuterFibreStressResultant_N_My_Mz;
							unit = null;
							break;
						#endregion
					}

					// Selected Load effect
					foreach (var ext in le_dict[param].Where(x => x.le == selectedLoadEffect))
					{
						object value_uncasted;
						// Force kinds go through ForceConverter and moment kinds through
						// BendMomentConverter. The two plain resultants in those arrays are
						// converted with a null unit. Every other kind is scaled and formatted by
						// ConvertNoUnitValue.
						if (forceExtremes.Contains(param)) 
						{    
							value_uncasted = forceConverter.Convert(ext.feBeamValue, typeof(string), unit, null);
						}
						else if (momExtremes.Contains(param))
						{
							value_uncasted = momConverter.Convert(ext.feBeamValue, typeof(string), unit, null);                            
						}
						else
						{
							value_uncasted = ConvertNoUnitValue(ext.feBeamValue);							
						}

                        // The converters return formatted text in the current culture, so parsing
                        // with the same culture reads the decimal separator correctly.
                        double convertedValue = Convert.ToDouble(value_uncasted, Thread.CurrentThread.CurrentCulture);

						// Only for the kinds in zeroValueExtremes: when the normal formatting
						// rounds a small value to zero, it is formatted again with four decimals.
						// For example, a scaled value of 0.00042 shown with one decimal reads 0,
						// while F4 gives 0.0004.
						if (convertedValue.IsEqual(0, 1e-10) &&
							zeroValueExtremes.Contains(param))
						{
							value_uncasted = ConvertNoUnitValue(ext.feBeamValue, "F4");
							convertedValue = Convert.ToDouble(value_uncasted, Thread.CurrentThread.CurrentCulture);
						}
						
						// Force and moment kinds get their unit text; every other kind is shown
						// without a unit.
						string unit_string = 
							forceExtremes.Contains(param) ? string.Format("{0}", forceUnitValue) : 
							momExtremes.Contains(param) ? string.Format("{0}", momUnitValue) : 
							string.Empty;
						// The parsed double is printed again with default formatting, so trailing
						// zeros of the formatted text are dropped; "12.50" shows as 12.5.
						string extreme_formatted = convertedValue.ToString() + (string.IsNullOrEmpty(unit_string) ?  string.Empty : " " + unit_string);
						// Turns the stored beam end into the begin or end caption from the
						// resources.
						string whichEndOfForceSelector = 
							ext.leBeamPosition == LoadEffectPostion.Begin ? 
							Resources.BeginCaption : Resources.End;

						// Builds one sentence from the load name, the caption, the value with its
						// unit, the member name and the beam end.
						string extremeInStringFormat = 
							selectedLoadEffect.Name + " " + 
							Resources.causes + " " + 
							paramCaptionKey + " " + 
							extreme_formatted + " " + 
							Resources.forMember + " " + 
							ext.beam.Name + " " + whichEndOfForceSelector;
						extremesInStringFormat.Add(extremeInStringFormat);

						// Every matching extreme is stored in structured form, including those
						// left out of the three-line readable text below.
						si.Extremes.Add((param, convertedValue, unit_string, ext.beam, ext.leBeamPosition));
					}
				}

				string extremes_readable = "";
				// Shows at most three lines. At a fourth line the loop appends the "and more" text
				// with the remaining count and stops; for example, 5 lines give 3 lines plus "and
				// more" with 2. Exactly three lines add no such note.
				for (int k = 0; k < extremesInStringFormat.Count; ++k)
				{
                    string str = extremesInStringFormat[k];
                    if (k == 3)
					{
						extremes_readable += "\n" + string.Format(Resources.andMore, extremesInStringFormat.Count - 3);
						break;
					}
					else
                        extremes_readable += str + "\n";
				}

				// Load effects that govern nothing get an empty readable text.
				si.Extremes_Readable = extremes_readable;

				result.Loads_TheirExtremes.Add(si);
			}

			// Gathers every load effect stored under any extreme kind, each once. An entry whose
			// force had no matching load effect contributes null here.
			var selectedLoadsFromExtremes = le_dict.SelectMany(x => x.Value.Select(y => y.le)).Distinct();
			result.LoadEffectsDoingExtremes = (selectedLoadsFromExtremes).ToList();			

			return result;
		}

		/// <summary>
		/// Scales the value by the conversion of 1 in LengthSectionMm units. It then formats it
		/// with that unit's format unless another format is given, in the current culture. The
		/// value must be a boxed double, because the cast unboxes it.
		/// </summary>
		private static string ConvertNoUnitValue(object value, string format = null)
		{
			// The ?? fallback means only a null format uses the unit's own format; any other
			// format string, such as "F4", is used unchanged.
			format = format ?? UnitDataControler.Instance.FormatExpresion(UnitsEnum.LengthSectionMm);
			var dblValue = (double)value;
			var coef = UnitDataControler.Instance.Convert(UnitsEnum.LengthSectionMm, 1d);
			dblValue *= coef;

			var cultureInfo = Thread.CurrentThread.CurrentCulture;
			// Uses the current culture because the caller parses this text back with the same
			// culture.
			var str = dblValue.ToString(format, cultureInfo);
			return str;
		}

		/// <summary>
		/// Adds the key for one extreme kind and copies the load effect, beam end, beam and value
		/// of each non-null selector result into its list. Null results are skipped, and an empty
		/// sequence leaves an empty list under the key.
		/// </summary>
		private static void FillExtremesInDict(
			IEnumerable<BeamLoadEffectExtremeOnBeam> ble, 
			InternalForcesExtremesOnBeam extremeTypeToAdd, 
			ref Dictionary<InternalForcesExtremesOnBeam, List<(LoadEffectData le, LoadEffectPostion leBeamPosition, BeamData beam, double feBeamValue)>> le_dict)
        {
			var value = new List<(LoadEffectData le, LoadEffectPostion leBeamPosition, BeamData beam, double feBeamValue)>();
			// The list is added before it is filled; entries added afterwards still show in the
			// dictionary, because the dictionary holds the same list object. Add throws if the
			// kind is already present.
			le_dict.Add(extremeTypeToAdd, value);

			foreach (BeamLoadEffectExtremeOnBeam beamLoadEffect in ble)
			{
                // From each result's tuple, the second, third and fourth items become the load
                // effect, beam end and value; the first item is not used.
                if (beamLoadEffect != null)
                    value.Add((
                            beamLoadEffect.LoadEffectExtremeOnBeam.Item2,
                            beamLoadEffect.LoadEffectExtremeOnBeam.Item3,
                            beamLoadEffect.BeamInstance,
                            beamLoadEffect.LoadEffectExtremeOnBeam.Item4
                        ));
            }
        }
	}
}
