/*
 * Draws reinforcement and tendon components of a reinforced section into 2D scenes, each with its
 * strains from a plane of deformation, and assembles the full section picture and its strain
 * legend. Each component drawing first asks the component for its local strains (epsC, epsT) on
 * the total plane and draws nothing when that call fails. RenderReinforcedSection draws a filtered
 * copy of the section from CreateCrossSection, then layers results, details, captions, control
 * points and check results onto the same scene. CreateLegendScene joins the compression and
 * tension caption lists into one text block, or returns null when both are empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CI.Common;
using GALVENO.Concrete.Results;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Services.Concrete.GeomPresentation;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ControlSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.UI.Services.Concrete.CrossSection;

namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
	public static partial class ReinfSectionModelPresenter
	{
		/// <summary>
		/// Draws a mark at the component's point, and optionally a caption next to it, only when
		/// local strains are available. The mark is added only when components is non-null, and the
		/// caption only when textAllowed is set.
		/// </summary>
		private static void DrawComponentWithResults(
			ISectCompModel sectModel, PlaneDeformation planeDeformation, Scene2D scene, 
			SetupPresenter setup, double xMarg, double xTrans, double yTrans, int decDigits,
			IList<IResultComponentBase> components, bool tagsSuppressed, bool rotateText, bool concCompAllowed, bool textAllowed)
		{
			Point textPt;
			double epsT, epsC;
			if (sectModel.PlaneDeformationLocal(
				GetSourceComponent(sectModel).ComponentMaterial(), planeDeformation, PlaneDeformationType.TotalPlane,
				components, out epsC, out epsT))
			{
				Point cogLocal = GetSourceComponent(sectModel).PointFromGeometryOnCs(xMarg);
				string text = ConcreteResult.CaptionForStrainsTC(epsT, epsC);

				if (components != null)
				{
					Scene2D arrowScene = new Scene2D();
					arrowScene.AddArrow(new Scene2D.ArrowPattern(GetComponentColor(sectModel), 0d));
					arrowScene.AddMark(new Scene2D.MarkPattern(GetComponentStrokeColor(sectModel)));

					// With tags suppressed the mark carries no tag, so the mark holds no result
					// link.
					object tag = tagsSuppressed ? null : ConcreteResultsTag.TagFor(sectModel, GetSourceComponent(sectModel), components);
					arrowScene.AddMark(new Point[] { cogLocal },
					                   GetComponentSize(sectModel)/2,
					                   arrowScene.ArrowIndex(), arrowScene.MarkIndex(), tag);
					scene.AddSceneItemFlipped(arrowScene, 1, 0, new Point(0, 0), text, null, "");
				}

				if (textAllowed)
				{
					// A point whose Y is zero (within 1e-10) gets its text half a component size
					// above it with Up alignment; any other point gets it half a size below with
					// Down alignment. For example, size 0.02 at Y = 0 puts the text at Y = 0.01.
					textPt = new Point(cogLocal.X, Tools.AreEqualNumbers(cogLocal.Y, 0, 1e-10)
						? cogLocal.Y + GetComponentSize(sectModel) / 2
						: cogLocal.Y - GetComponentSize(sectModel) / 2);
					Scene2D.TextAlign alignText = Tools.AreEqualNumbers(cogLocal.Y, 0, 1e-10)
						? Scene2D.TextAlign.Up : Scene2D.TextAlign.Down;

					// The caption number strips an offset from the component id: a tendon with id
					// 10003 shows "3", and any other component with id 20003 also shows "3".
					int id = (sectModel is ModelTendonComponent) ? sectModel.ComponentId() - 10000 : 
						sectModel.ComponentId() - 20000;
					
					string captionText = id.ToString();
					Scene2D.FontPattern captionFont = null;
					double captionFontRotation = 0.0d;

					// The strain text and label font are appended only when every nested test
					// passes and tags are not suppressed. Otherwise the fallback font below is
					// used.
					if (concCompAllowed)
					{
						if (Tools.AreEqualNumbers(yTrans, 0, 1e-10))
						{
							if (Tools.AreEqualNumbers(epsT, yTrans, 1e-3))
							{
								if (Tools.AreEqualNumbers(epsC, xTrans, 1e-10) && !tagsSuppressed)
								{
									captionText += Tools.Resources.MsgNameValueSeparator + text;
									captionFont = new Scene2D.FontPattern(string.Empty, 
										GALVENO.Drawing.Resources.LabelFont, Scene2D.FontStyle.Regular, null);
						
									// The EpsPRotation from setup is applied only when more than
									// one decimal digit is requested; otherwise the rotation stays
									// 0.
									if (decDigits > 1)
									{
										captionFontRotation = setup.EpsPRotation;
									}
								}
							}
						}
					}

					if (captionFont == null)
					{
						captionFont = new Scene2D.FontPattern(string.Empty, GetComponentColor(sectModel), Scene2D.FontStyle.Regular, null);

						if (rotateText)
						{
							// Atan of the plane's rotation value is converted from radians to
							// degrees, so a value of 1 gives a 45 degree text angle.
							captionFontRotation = System.Math.Atan(planeDeformation.RotationAngle()) * 180 / System.Math.PI;
						}
					}

					scene.AddText(captionText, CrossSectionPresenterSetup.Default.LabelRadius,
					              textPt, captionFontRotation, alignText, captionFont, null);
				}					
			}
		}
		
		/// <summary>
		/// Adds a strain mark scene only for components with a non-negligible compressive strain
		/// (|epsC| above 1e-9) whose strains match the given offsets. The mark's caption is the
		/// component kind followed by the strain text.
		/// </summary>
		private static void DrawComponentAnnotation(
			ISectCompModel sectModel, PlaneDeformation planeDeformation, Scene2D scene, 
			SetupPresenter setup, double xMarg, double xTrans, double yTrans,
			IList<IResultComponentBase> components, bool isTextRotationAllowed)
		{
			double epsT, epsC;
			if (!sectModel.PlaneDeformationLocal(
				GetSourceComponent(sectModel).ComponentMaterial(), planeDeformation, PlaneDeformationType.TotalPlane,
				components, out epsC, out epsT))
			{
				return;
			}
			
			if (System.Math.Abs(epsC) > 1e-09)
			{
				if (Tools.AreEqualNumbers(epsT, yTrans, 1e-3))
				{
					if (Tools.AreEqualNumbers(epsC, xTrans, 1e-10))
					{
						object tag = null;
						// A result tag is attached only when rotation is allowed and components
						// were supplied; otherwise the mark has no tag.
						if (isTextRotationAllowed && components != null)
						{
							tag = ConcreteResultsTag.TagFor(sectModel, GetSourceComponent(sectModel), components);
						}

						string markType = sectModel is ITendonComponent ?
							CssTexts.CaptionTendons : CssTexts.CaptionRombReds;
						markType += Tools.Resources.MsgNameValueSeparator + ConcreteResult.CaptionForStrainsTC(epsT, epsC);

						Scene2D cogSc = concCogScene(sectModel, setup, xMarg, yTrans, markType, tag,
							sectModel is ITendonComponent ? 
							setup.TendonMarkIndex : setup.ConcMarkIndex);

						// concCogScene may return null, and then nothing is added.
						if (cogSc != null)
						{
							scene.AddSceneItemFlipped(cogSc, 1, 0, new Point(0, 0), markType, null, "");
						}
					}
				}
			}
		}

		/// <summary>
		/// Reinforcement is tested before tendon, so a model that implements both interfaces is
		/// treated as reinforcement. The colour methods below check the types in the same order.
		/// </summary>
		private static CssCompModelAttribute GetCssCompModel(ISectCompModel sectModel)
		{
			if (sectModel is IReinforcementComponent)
			{
				return CssCompModelAttribute.Reinforcement;
			}
			if (sectModel is ITendonComponent)
			{
				return CssCompModelAttribute.Tendon;
			}
			return CssCompModelAttribute.None;
		}

		private static Color GetComponentColor(ISectCompModel sectModel)
		{
			if (sectModel is IReinforcementComponent)
			{
				return PresentationColors.Default.ReinforcementColor;
			}
			if (sectModel is ITendonComponent)
			{
				return c9f43784c7582dcbccb467e2028766436;
			}
			return PresentationColors.ComponentColor;
		}

		private static Color GetComponentStrokeColor(ISectCompModel sectModel)
		{
			if (sectModel is IReinforcementComponent)
			{
				return PresentationColors.Default.ReinforcementColor;
			}
			if (sectModel is ITendonComponent)
			{
				return c9f43784c7582dcbccb467e2028766436;
			}
			return PresentationColors.ComponentColor;
		}

		/// <summary>
		/// The order of calls sets the layering: the base section first, then combination results,
		/// optional reinforcement and tendon details, captions, control points and finally check
		/// results.
		/// </summary>
		private static void RenderReinforcedSection(
			IReinforcedSectModel sectMod, IReinforcedSection cs, Scene2D scene, SetupPresenter setup,
			double drawScale, bool concCompAllowed, bool textAllowed, bool detailsAllowed,
			IResultCheckBase check, IResListChecks resListChecks, double? neutralAxisLevel, IResOneCombiExtended combiResult)
		{
			// A new CrossSectionPresenterSetup is built from setup.CrossSectionSetup, so the scale
			// and text overrides are set on that object and not on setup.
			CrossSectionPresenterSetup cssSetup = new CrossSectionPresenterSetup(setup.CrossSectionSetup);
			cssSetup.DrawScale = drawScale;
			cssSetup.TextAllowed = textAllowed;
			ICrossSection crossSection = CreateCrossSection(sectMod, cs);
			if (crossSection != null)
				crossSection.PresentToScene(scene, cssSetup, false, null,
					concCompAllowed, textAllowed, neutralAxisLevel, 0d, null);
			DrawCombiResults(sectMod, cs, scene, cssSetup, combiResult);

			if (detailsAllowed)
			{
				DrawReinforcementDetails(sectMod, cs, scene, cssSetup);
				DrawTendonDetails(sectMod, cs, scene, cssSetup);
			}

			DrawComponentCaptions(sectMod, cs, scene, cssSetup);
			DrawControlPoints(sectMod, cs, scene, cssSetup);

			// A missing result list is passed on as null rather than skipped, so
			// PresentCheckResults is still called.
			List<IResOneCombiBase> results = resListChecks != null ? resListChecks.Results : null;
			cs.PresentCheckResults(results, check, scene, setup);
		}
		
		/// <summary>
		/// Returns null when the section, its 2D shape or the model is missing. Otherwise it
		/// returns a clone of the 2D shape with the entries that no model component matches
		/// removed.
		/// </summary>
		internal static ICrossSection CreateCrossSection(
			IReinforcedSectModel sectMod, IReinforcedSection cs) 
		{
			if (cs == null || cs.Cs2D == null || sectMod == null) return null;

			ICrossSection css = cs.Cs2D.Clone() as ICrossSection;

			// Components are filtered only for sections that are not IReinforcedSection2D. Joints
			// are filtered in both cases.
			if (!(cs is IReinforcedSection2D))
			{
				// The loop walks backwards so that RemoveAt on the clone leaves the indices still
				// to be visited unchanged. Removing by the source index requires the clone to keep
				// the source's order.
				for (int i = cs.Cs2D.Model.Components.Count - 1; i >= 0; i--)
				{
					Kind1ComponentFilter componentFilter = new Kind1ComponentFilter();
					componentFilter.component = cs.Cs2D.Model.Components[i];
					// Null source entries are kept, because only entries that are present and
					// unmatched are removed.
					if (componentFilter.component != null)
					{
						if (!sectMod.Components.Any(componentFilter.IsKind1Component))
						{
							css.Model.Components.RemoveAt(i);
						}
					}
				}
			}
			

			if (cs.Cs2D.Joints != null)
			{
				for (int i = cs.Cs2D.Joints.Count - 1; i >= 0; i--)
				{
					Kind256JointFilter jointFilter = new Kind256JointFilter();
					jointFilter.joint = cs.Cs2D.Joints[i];
					if (jointFilter.joint != null)
					{
						if (!sectMod.Components.Any(jointFilter.IsKind256Joint))
						{
							css.Joints.RemoveAt(i);
						}
					}
				}
			}

			return css;
		}

		internal static Scene2D CreateLegendScene(
			IReinforcedSectModel sectMod, IReinforcedSection section, SetupPresenter setup)
		{
			IDictionary<string, IList<string>> captions = new Dictionary<string, IList<string>>();

			IList<string> capCompMaxEps =
				CaptionsForConcCompMaxEpsIfExists(sectMod, section, setup);
			if (capCompMaxEps != null)
			{
				if (capCompMaxEps.Count() > 0)
				{
					captions.Add("Compression Max Eps.C", capCompMaxEps);
				}
			}

			IList<string> capTensionMaxEps =
				CaptionsForReinMaxEpsIfExists(sectMod, section, setup);
			if (capTensionMaxEps != null)
			{
				if (capTensionMaxEps.Count() > 0)
				{
					captions.Add("Tension Max Eps.T", capTensionMaxEps);
				}
			}

			// Returns null when neither list has any lines, so callers must handle a missing
			// legend.
			if (captions.Count() < 1) return null;

			IList<string> capArray = null;
			// The line limit and the widest-line width are shared by reference across both
			// AppendLineText calls, so the tension lines continue from where the compression lines
			// stopped.
			int maxCountOfLines = 100 - 1;
			int maxCharOfLine = 0;
			string allCaptions = string.Empty;
			bool concretePresent = captions.TryGetValue("Compression Max Eps.C", out capArray);
			
			AppendLineText(capArray, ref maxCountOfLines, ref maxCharOfLine,
			                     ref allCaptions);


			// When a key is absent, TryGetValue sets capArray to null and that null is what
			// AppendLineText receives.
			bool reinforcementPresent = captions.TryGetValue("Tension Max Eps.T", out capArray);

			AppendLineText(capArray, ref maxCountOfLines, ref maxCharOfLine,
			                     ref allCaptions);
			
			double pWidth = CrossSectionPresenterSetup.Default.ControlItemSize;
			Scene2D sc = new Scene2D();
			ISceneItem si = sc.AddText(allCaptions, pWidth, new Point(),
			                           0, Scene2D.TextAlign.LeftDown, null, null);
			return sc;
		}
	}
}
