/*
 * Builds the localized "Detailing" section of a connection report, listing every unsatisfied
 * detailing check as an HTML list item. GenerateDetailingMessage picks the detailing-check set
 * that matches the type of the given context. It returns an empty string when all checks pass;
 * otherwise it writes a header and then the results grouped as errors, warnings and information.
 * AddDetailingMessagesWithCodeReferences turns each result into one list item. It joins the text
 * from CreateDetailingMessage, which switches on the check type to a per-type builder, with the
 * section text from CreateCodeReference. Constraint values are converted to display units through
 * a UnitConverterWrapper and formatted with FormulasGenerator, so each number is printed next to a
 * unit label from the same converter.
 */
using CI.Common;
using CI.Connections.Data.Detailing;
using PrideZa.Connections.PresentationLogic.Detailing;
using PrideZa.Connections.PresentationLogic.Formulas;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ReportTools;
using System;
using System.Linq;

namespace PrideZa.Connections.Report.FormulaHelpers
{
	/// <summary>
	/// Stateless helper: every member is static and receives its resource provider, code-reference
	/// source and check data as arguments, so calls do not affect one another.
	/// </summary>
	public static class DetailingMessageFactory
	{
		/// <summary>
		/// Returns either an empty string or a complete formulas block with a header, optional
		/// category subtitles and one list item per failing check. Throws InvalidOperationException
		/// when the context is none of the four supported formula contexts.
		/// </summary>
		public static string GenerateDetailingMessage(IBaseCheckResData ctx, IDetailingCodeReference detailingCodeReference, IExplanationsResourceProvider explanationsResourceProvider)
		{
			IDetailingChecks detailingChecks;

			// Bolt and anchor checks are chosen only when their check set is non-null; a null set
			// falls through to the later type tests. The tests run in order, so a context that
			// implements both the bolt and the weld interface and has bolt checks is reported as
			// bolt.
			if (ctx is IBoltFormulasContext boltFormulasContext && boltFormulasContext.DetailingChecksBolt != null)
			{
				detailingChecks = boltFormulasContext.DetailingChecksBolt;
			}
			else if (ctx is IAnchorFormulasContext anchorFormulasContext && anchorFormulasContext.DetailingChecksAnchor != null)
			{
				detailingChecks = anchorFormulasContext.DetailingChecksAnchor;
			}
			else if (ctx is IWeldFormulasContext weldFormulasContext)
			{
				// Unlike the bolt and anchor branches, the weld and pin branches take the property
				// without a null test.
				detailingChecks = weldFormulasContext.DetailingChecksWeld;
			}
			else if (ctx is IPinFormulasContext pinFormulasContext)
			{
				detailingChecks = pinFormulasContext.DetailingChecksPin;
			}
			else
			{
				// Reached for any other context type, and for a bolt or anchor context with a null
				// check set that is neither weld nor pin.
				throw new InvalidOperationException();
			}

			// Returning early keeps a fully satisfied connection from producing an empty
			// "Detailing" header in the report.
			if (detailingChecks.AreAllDetailingChecksSatisfying())
			{
				return string.Empty;
			}

			var res = new FormulasBlock();
			// A blank line followed by the localized header separates this section from whatever
			// the caller places before it.
			res.NewBlankLine();
			res.NewHeader(explanationsResourceProvider.GetString(@"Detailing"));

			// These are deferred LINQ queries, so each Any() call and the later foreach enumerate
			// Results again. A result whose category is not one of these three falls into no group
			// and is not printed.
			var errors = detailingChecks.Results.Where(y => y.DetailingCheckCategory == DetailingCheckCategory.Error);
			var warnings = detailingChecks.Results.Where(y => y.DetailingCheckCategory == DetailingCheckCategory.Warning);
			var info = detailingChecks.Results.Where(y => y.DetailingCheckCategory == DetailingCheckCategory.Info);

			// Counts the categories present among all results and decides whether subtitles are
			// needed. With 2 errors and 1 warning the count is 2, so both groups get a subtitle.
			// With 3 errors only the count is 1, and the items sit directly under the header.
			var distinctCategoryCount = detailingChecks.Results.Select(x => x.DetailingCheckCategory).Distinct().Count();

			if (errors.Any())
			{
				// Subtitle Errors.
				if (distinctCategoryCount > 1)
				{
					// Subtitle line is written as a title span in the Sub equation part, followed
					// by a colon.
					res.NewPlainHtml(explanationsResourceProvider.GetString("DetailingErrors") + @":", isProblemStatementOrSolutionTitle: true, 
						equationPart: EquationPart.Sub, span: "span"); 
				}

				// Groups are written in a fixed order: errors, then warnings, then information.
				// This order decides the order in the report, not the order of Results.
				AddDetailingMessagesWithCodeReferences(res, detailingChecks, errors, detailingCodeReference, explanationsResourceProvider);
			}

			if (warnings.Any())
			{
				// Subtitle Warnings.
				if (distinctCategoryCount > 1)
				{
					res.NewPlainHtml(explanationsResourceProvider.GetString("DetailingWarnings") + @":", isProblemStatementOrSolutionTitle: true, 
						equationPart: EquationPart.Sub, span: "span");
				}

				AddDetailingMessagesWithCodeReferences(res, detailingChecks, warnings, detailingCodeReference, explanationsResourceProvider);
			}

			if (info.Any())
			{
				// Subtitle DetailingInformation.
				if (distinctCategoryCount > 1)
				{
					res.NewPlainHtml(explanationsResourceProvider.GetString("DetailingInformation") + @":", isProblemStatementOrSolutionTitle: true,
						equationPart: EquationPart.Sub, span: "span");
				}

				AddDetailingMessagesWithCodeReferences(res, detailingChecks, info, detailingCodeReference, explanationsResourceProvider);
			}

			// Serializes everything added to the block since its creation into the returned
			// string.
			return res.GetFormulasBlock();
		}

		/// <summary>
		/// Writes one NewPlainHtml entry per check. Each entry is a single list item wrapped for a
		/// "ul" span, so items appear in the order that items enumerates them. The text is the
		/// message followed directly by the code reference, for example "message (section)".
		/// </summary>
		private static void AddDetailingMessagesWithCodeReferences(FormulasBlock formulasBlock, IDetailingChecks detailingChecks, System.Collections.Generic.IEnumerable<IDetailingCheck> items, IDetailingCodeReference detailingCodeReference, IExplanationsResourceProvider explanationsResourceProvider)
		{
			foreach (var item in items)
			{
				var detailingMessage = CreateDetailingMessage(detailingChecks, item, explanationsResourceProvider);
				var codeReference = CreateCodeReference(detailingChecks, item, detailingCodeReference);
				var result = FormulasBlock.LiWrapper(detailingMessage + codeReference);
				formulasBlock.NewPlainHtml(result, isProblemStatementOrSolutionTitle: false,
					equationPart: EquationPart.Sub, span: "ul");
			}
		}

		/// <summary>
		/// Maps each check type to its text builder. The two weld-too-small types share one
		/// builder. Any type without a case, including types added later, gets the generic
		/// "DetailErrUnknown" resource text instead of throwing.
		/// </summary>
		private static string CreateDetailingMessage(IDetailingChecks detailingChecks, IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider)
		{
			// One converter wrapper per check, shared by the unit conversion and the unit label
			// calls inside the chosen builder.
			var unitConverterWrapper = new UnitConverterWrapper();
			string message;
			switch (detailingCheck.DetailingCheckType)
			{
				case DetailingCheckType.Bolt2BoltTooSmall:
					message = GetMessageBolt2BoltTooSmall(detailingChecks, detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.Bolt2EgdeTooSmall:
					message = GetMessageBolt2EgdeTooSmall(detailingChecks, detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.WeldTooSmall:
				case DetailingCheckType.WeldTooSmallCrackingAssessmentDependent:
					message = GetMessageWeldTooSmall(detailingChecks, detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.WeldTooLarge:
					message = GetMessageWeldTooBig(detailingChecks, detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.WeldTooLargeForLapJoint:
					message = GetMessageWeldIsTooBigForLapJoint(detailingChecks, detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.WeldTooLargeDeepPenetrationNecessary:
					message = GetMessageWeldIsTooBigDeepPenetrationNecessary(explanationsResourceProvider);
					break;
				case DetailingCheckType.WeldLengthTooShort:
					message = GetMessageWeldTooShort(detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.BoltGripTooBig:
					message = GetMessageBoltGripLengthTooBig(detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.TooSmallPlateThicknessForBolts:
					message = GetMessageMinimumPlateThicknessForBolts(detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.TooBigPlateThicknessForBoltsDuctility:
					message = GetMessageMaximumPlateThicknessForBoltsConsideringDuctility(detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.WeldTooSmallDuctility:
					message = GetMessageWeldTooSmallConsideringDuctility(detailingChecks, detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.TooSmallPlateThicknessForWelds:
					message = GetMessageMinimumPlateThicknessForWelds(detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.MaximumUltimateStrength:
					message = GetMessageWeldMaximumUltimateStrength(detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.PreloadedBoltsAndBearingBoltsUsed:
					message = GetMessagePreloadedBoltsAndBearingBoltsUsedTogether(explanationsResourceProvider);
					break;
				case DetailingCheckType.BearingBoltsAndWeldsUsed:
					message = GetMessageBearingBoltsAndWeldsUsedTogether(explanationsResourceProvider);
					break;
				case DetailingCheckType.PinMinimumClearEdgeDistance:
					message = GetMessagePinMinimumClearEdgeDistance(detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.PinMinimumClearEndDistance:
					message = GetMessagePinMinimumClearEndDistance(detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.MinimumLengthToDiameterRatioForHeadedStudAnchor:
					message = GetMessageMinimumLengthToDiameterRatioForHeadedStudAnchor(detailingCheck, explanationsResourceProvider);
					break;
				case DetailingCheckType.MaximumDiameterForHeadedStudAnchor:
					message = GetMessageMaximumDiameterForHeadedStudAnchor(detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				case DetailingCheckType.MinimumStraightExtensionLengthForReinforcementAnchor:
					message = GetMessageMinimumStraightExtensionLengthForReinforcementAnchor(detailingCheck, explanationsResourceProvider, unitConverterWrapper);
					break;
				default:
					message = explanationsResourceProvider.GetString("DetailErrUnknown");
					break;
			}
			return message;
		}

		/// <summary>
		/// Adds a code reference only when the source returns a non-empty section. A section "X"
		/// becomes " (X)", with the leading space so it can be appended directly to the message.
		/// Null or empty yields nothing.
		/// </summary>
		private static string CreateCodeReference(IDetailingChecks detailingChecks, IDetailingCheck detailingCheck, IDetailingCodeReference detailingCodeReference)
		{
			string section = detailingCodeReference.GetReference(detailingChecks, detailingCheck);
			return !string.IsNullOrEmpty(section) ? $" ({section})" : string.Empty;
		}

		/// <summary>
		/// Fixed two-sentence text with no numeric value, so it takes no check or converter.
		/// </summary>
		private static string GetMessageBearingBoltsAndWeldsUsedTogether(IExplanationsResourceProvider explanationsResourceProvider)
		{
			return explanationsResourceProvider.GetString("PlatesConnectedByBearingBoltsAndWelds") + ". "
				+ explanationsResourceProvider.GetString("WeldsShouldCarryDesignLoad") + ".";
		}

		/// <summary>
		/// Fixed two-sentence text built the same way as the bearing-bolts-and-welds message.
		/// </summary>
		private static string GetMessagePreloadedBoltsAndBearingBoltsUsedTogether(IExplanationsResourceProvider explanationsResourceProvider)
		{
			return explanationsResourceProvider.GetString("PlatesConnectedByBearingBoltsAndPreloadedBolts") + ". "
				+ explanationsResourceProvider.GetString("PreloadedBoltsShouldCarryDesignLoad") + ".";
		}

		/// <summary>
		/// ConstraintValue is converted with the stress converter, and the unit label comes from
		/// that same converter.
		/// </summary>
		private static string GetMessageWeldMaximumUltimateStrength(IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return explanationsResourceProvider.GetString("StrongerWeldMaterialIsSelected") + ". "
				+ explanationsResourceProvider.GetString("WeldUltimateStrength") + " "
				+ explanationsResourceProvider.GetString("ShouldBeLesserOrEqualTo") + " "
				+ StressConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetStressUnitString(unitConverterWrapper) + ".";
		}

		/// <summary>
		/// Produces the same text as GetMessageMinimumPlateThicknessForBolts; the dispatch keeps
		/// the weld and bolt plate-thickness cases separate.
		/// </summary>
		private static string GetMessageMinimumPlateThicknessForWelds(IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return explanationsResourceProvider.GetString("Plate") + " "
				+ detailingCheck.TargetElementName + " "
				+ explanationsResourceProvider.GetString("IsTooThin") + ". "
				+ explanationsResourceProvider.GetString("Thickness") + " "
				+ explanationsResourceProvider.GetString("ShouldBeGreaterOrEqualTo") + " "
				+ ThicknessConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetThicknessUnitString(unitConverterWrapper) + ".";
		}

		/// <summary>
		/// Same sentence as GetMessageWeldTooSmall except that the ductility clause is appended
		/// after the unit, with a space and no period before it.
		/// </summary>
		private static string GetMessageWeldTooSmallConsideringDuctility(
			IDetailingChecks detailingChecks, IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return explanationsResourceProvider.GetString("Weld") + " "
				+ explanationsResourceProvider.GetString("IsTooSmall") + ". "
				+ GetWeldSizeString(detailingChecks, explanationsResourceProvider) + " " 
				+ explanationsResourceProvider.GetString("ShouldBeGreaterOrEqualTo") + " "
				+ ThicknessConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetThicknessUnitString(unitConverterWrapper) + " "
				+ explanationsResourceProvider.GetString("AvoidRuptureOfWeldForDuctilityPurposes") + ".";
		}

		/// <summary>
		/// Prefixes the plate message with "Ductility, RotationCapacity: " as localized resources.
		/// Unlike the minimum-thickness messages, it states an upper bound.
		/// </summary>
		private static string GetMessageMaximumPlateThicknessForBoltsConsideringDuctility(IDetailingCheck detailingCheck,
			IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return explanationsResourceProvider.GetString("Ductility") + ", "
				+ explanationsResourceProvider.GetString("RotationCapacity") + ": "
				+ explanationsResourceProvider.GetString("Plate") + " "
				+ detailingCheck.TargetElementName + " "
				+ explanationsResourceProvider.GetString("IsTooThick") + ". "
				+ explanationsResourceProvider.GetString("Thickness") + " "
				+ explanationsResourceProvider.GetString("ShouldBeLesserOrEqualTo") + " "
				+ ThicknessConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetThicknessUnitString(unitConverterWrapper) + ".";
		}

		/// <summary>
		/// Thickness bound is converted with the thickness converter, not the length converter used
		/// for distances.
		/// </summary>
		private static string GetMessageMinimumPlateThicknessForBolts(IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return explanationsResourceProvider.GetString("Plate") + " "
				+ detailingCheck.TargetElementName + " "
				+ explanationsResourceProvider.GetString("IsTooThin") + ". "
				+ explanationsResourceProvider.GetString("Thickness") + " "
				+ explanationsResourceProvider.GetString("ShouldBeGreaterOrEqualTo") + " "
				+ ThicknessConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetThicknessUnitString(unitConverterWrapper) + ".";
		}

		/// <summary>
		/// A single resource sentence followed by the limit in length units.
		/// </summary>
		private static string GetMessageBoltGripLengthTooBig(IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return explanationsResourceProvider.GetString("DetailErrBoltGripLength2Big") + " "
				+ LengthConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetLengthUnitString(unitConverterWrapper) + @".";
		}

		/// <summary>
		/// Same shape as the grip-length message: resource text, converted length and unit.
		/// </summary>
		private static string GetMessageWeldTooShort(IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return explanationsResourceProvider.GetString("DetailErrWld2Short") + " "
				+ LengthConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetLengthUnitString(unitConverterWrapper) + ".";
		}

		/// <summary>
		/// The size label comes from GetWeldSizeString. For a check set that is not a weld set,
		/// that label is empty and leaves two adjacent spaces in the text.
		/// </summary>
		private static string GetMessageWeldTooBig(IDetailingChecks detailingChecks, IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return explanationsResourceProvider.GetString("Weld") + " "
				+ explanationsResourceProvider.GetString("IsTooBig") + ". "
				+ GetWeldSizeString(detailingChecks, explanationsResourceProvider) + " "
				+ explanationsResourceProvider.GetString("ShouldBeLesserOrEqualTo") + " "
				+ ThicknessConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + @" " + GetThicknessUnitString(unitConverterWrapper) + ".";
		}

		/// <summary>
		/// Same as GetMessageWeldTooBig with an extra geometry-restriction clause before the first
		/// period.
		/// </summary>
		private static string GetMessageWeldIsTooBigForLapJoint(IDetailingChecks detailingChecks, IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return explanationsResourceProvider.GetString("Weld") + " "
				+ explanationsResourceProvider.GetString("IsTooBig") + " "
				+ explanationsResourceProvider.GetString("DueToGeometryRestrictions") + ". "
				+ GetWeldSizeString(detailingChecks, explanationsResourceProvider) + " "
				+ explanationsResourceProvider.GetString("ShouldBeLesserOrEqualTo") + " "
				+ ThicknessConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetThicknessUnitString(unitConverterWrapper) + @".";
		}

		/// <summary>
		/// No numeric limit is printed; the text only says that an equal-legged fillet weld does
		/// not fit.
		/// </summary>
		private static string GetMessageWeldIsTooBigDeepPenetrationNecessary(IExplanationsResourceProvider explanationsResourceProvider)
		{
			return explanationsResourceProvider.GetString("EqualLeggedFilletWeldCannotFitForThisGeometry") + ". " 
				+ explanationsResourceProvider.GetString("DeepPenetrationFilletWeldIsNecessary") + ".";
		}

		/// <summary>
		/// Shared by WeldTooSmall and WeldTooSmallCrackingAssessmentDependent, so both check types
		/// print identical text.
		/// </summary>
		private static string GetMessageWeldTooSmall(IDetailingChecks detailingChecks, IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return explanationsResourceProvider.GetString("Weld") + " "
				+ explanationsResourceProvider.GetString("IsTooSmall") + ". "
				+ GetWeldSizeString(detailingChecks, explanationsResourceProvider) + " "
				+ explanationsResourceProvider.GetString("ShouldBeGreaterOrEqualTo") + " "
				+ ThicknessConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetThicknessUnitString(unitConverterWrapper) + @".";
		}

		/// <summary>
		/// Names the connector by its own ID and the violated element by TargetElementName, then
		/// gives the minimum distance in length units.
		/// </summary>
		private static string GetMessageBolt2EgdeTooSmall(IDetailingChecks detailingChecks, IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return GetConnectorName(detailingChecks, explanationsResourceProvider) + " "
				+ explanationsResourceProvider.GetString("DetailErrBolt2EdgeTooSmall") + " "
				+ detailingCheck.TargetElementName + ". " + explanationsResourceProvider.GetString("DetailErrBolt2EdgeTooSmallConstrain") + " "
				+ LengthConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetLengthUnitString(unitConverterWrapper) + @".";
		}

		/// <summary>
		/// Names both connectors with the same prefix. For a bolt set with ConnectorID 3 and
		/// TargetElementId 5, the text reads "&lt;Bolt&gt; &lt;prefix&gt;3 &lt;message&gt;
		/// &lt;prefix&gt;5. &lt;constraint&gt; &lt;value&gt; &lt;unit&gt;." Works only for bolt or
		/// anchor check sets, because every helper it calls is limited to those two.
		/// </summary>
		private static string GetMessageBolt2BoltTooSmall(IDetailingChecks detailingChecks, IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return GetConnectorName(detailingChecks, explanationsResourceProvider) + " "
				+ GetConnectorToConnectorMessage(detailingChecks, explanationsResourceProvider)
				+ @" " + GetConnectorNamePrefix(detailingChecks) + detailingCheck.TargetElementId.ToString() + ". "
				+ GetConnectorToConnectorConstraint(detailingChecks, explanationsResourceProvider) + " "
				+ LengthConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetLengthUnitString(unitConverterWrapper) + ".";
		}

		/// <summary>
		/// Differs from GetMessagePinMinimumClearEndDistance only in the direction resource, which
		/// here is perpendicular to the shear force.
		/// </summary>
		private static string GetMessagePinMinimumClearEdgeDistance(IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return detailingCheck.TargetElementName + " - "
				+ explanationsResourceProvider.GetString("ClearDistance") + " (" + explanationsResourceProvider.GetString("PerpendicularToDirectionOfShearForce") + ") "
				+ explanationsResourceProvider.GetString("IsTooSmall") + ". "
				+ explanationsResourceProvider.GetString("ClearDistance") + " "
				+ explanationsResourceProvider.GetString("MustBeGreaterThan") + " "
				+ LengthConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetLengthUnitString(unitConverterWrapper) + ".";
		}

		/// <summary>
		/// End distance is measured in the direction of the shear force; the rest of the text
		/// matches the edge-distance message.
		/// </summary>
		private static string GetMessagePinMinimumClearEndDistance(IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return detailingCheck.TargetElementName + " - "
				+ explanationsResourceProvider.GetString("ClearDistance") + " (" + explanationsResourceProvider.GetString("InDirectionOfShearForce") + ") "
				+ explanationsResourceProvider.GetString("IsTooSmall") + ". "
				+ explanationsResourceProvider.GetString("ClearDistance") + " "
				+ explanationsResourceProvider.GetString("MustBeGreaterThan") + " "
				+ LengthConverter(detailingCheck.ConstraintValue, unitConverterWrapper) + " " + GetLengthUnitString(unitConverterWrapper) + ".";
		}

		/// <summary>
		/// The ratio has no unit, so ConstraintValue is interpolated with default double formatting
		/// instead of going through FormulasGenerator.
		/// </summary>
		private static string GetMessageMinimumLengthToDiameterRatioForHeadedStudAnchor(IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider)
		{
			return $"{explanationsResourceProvider.GetString("DetailingMinimumLengthToDiameterRatioForHeadedStudAnchor")} {detailingCheck.ConstraintValue}.";
		}

		/// <summary>
		/// The maximum diameter goes through the thickness converter and its unit label.
		/// </summary>
		private static string GetMessageMaximumDiameterForHeadedStudAnchor(IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, IUnitConverterWrapper unitConverterWrapper)
		{
			return $"{explanationsResourceProvider.GetString("DetailingMaximumDiameterForHeadedStudAnchor")} {ThicknessConverter(detailingCheck.ConstraintValue, unitConverterWrapper)} {GetThicknessUnitString(unitConverterWrapper)}.";
		}

		/// <summary>
		/// Takes the concrete UnitConverterWrapper, which matches what CreateDetailingMessage
		/// passes.
		/// </summary>
		private static string GetMessageMinimumStraightExtensionLengthForReinforcementAnchor(IDetailingCheck detailingCheck, IExplanationsResourceProvider explanationsResourceProvider, UnitConverterWrapper unitConverterWrapper)
		{
			return $@"{explanationsResourceProvider.GetString("DetailingMinimumStraightExtensionLengthForReinforcementAnchor")} {LengthConverter(detailingCheck.ConstraintValue, unitConverterWrapper)} {GetLengthUnitString(unitConverterWrapper)}.";
		}

		/// <summary>
		/// The switch expression has no fallback arm, so a check set that is neither bolt nor
		/// anchor throws at runtime. Callers reach it only through bolt-to-bolt and bolt-to-edge
		/// messages.
		/// </summary>
		private static string GetConnectorNamePrefix(IDetailingChecks detailingChecks)
		{
			return detailingChecks switch
			{
				IDetailingChecksBolt => ConnectionBasicConstants.BoltLabel,
				IDetailingChecksAnchor => ConnectionBasicConstants.AnchorLabel,
			};
		}

		/// <summary>
		/// Picks the bolt or anchor wording for the minimum-spacing sentence. It has the same two
		/// arms as GetConnectorNamePrefix and the same failure on other check sets.
		/// </summary>
		private static string GetConnectorToConnectorConstraint(IDetailingChecks detailingChecks, IExplanationsResourceProvider explanationsResourceProvider)
		{
			return detailingChecks switch
			{
				IDetailingChecksBolt => explanationsResourceProvider.GetString("DetailErrBolt2BoltTooSmallConstrain"),
				IDetailingChecksAnchor => explanationsResourceProvider.GetString("DetailErrAnchor2AnchorTooSmallConstrain"),
			};
		}

		/// <summary>
		/// Builds "&lt;localized type&gt; &lt;prefix&gt;&lt;id&gt;", for example the Bolt resource,
		/// a space, the bolt label and the connector ID. The explicit else throws
		/// InvalidOperationException before the prefix switch could fail on an unsupported set.
		/// </summary>
		private static string GetConnectorName(IDetailingChecks detailingChecks, IExplanationsResourceProvider explanationsResourceProvider)
		{
			string resourceString;
			string prefix;
			string id;
			if (detailingChecks is IDetailingChecksBolt detailingChecksBolt)
			{
				resourceString = explanationsResourceProvider.GetString("Bolt");
				prefix = GetConnectorNamePrefix(detailingChecks);
				id = detailingChecksBolt.ConnectorID.ToString();
			}
			else if (detailingChecks is IDetailingChecksAnchor detailingChecksAnchor)
			{
				resourceString = explanationsResourceProvider.GetString("Anchor");
				prefix = GetConnectorNamePrefix(detailingChecks);
				id = detailingChecksAnchor.ConnectorID.ToString();
			}
			else
			{
				throw new InvalidOperationException();
			}

			return resourceString + @" " + prefix + id;
		}

		/// <summary>
		/// Chooses the bolt-to-bolt or anchor-to-anchor "too small" wording that sits between the
		/// two connector names.
		/// </summary>
		private static string GetConnectorToConnectorMessage(IDetailingChecks detailingChecks, IExplanationsResourceProvider explanationsResourceProvider)
		{
			return detailingChecks switch
			{
				IDetailingChecksBolt => explanationsResourceProvider.GetString("DetailErrBolt2BoltTooSmall"),
				IDetailingChecksAnchor => explanationsResourceProvider.GetString("DetailErrAnchor2AnchorTooSmall"),
			};
		}

		/// <summary>
		/// The label depends on weld flags. IsPJPWeld is tested first, so a weld with both flags
		/// set is labelled effective throat. The leg-size label is used next, and throat thickness
		/// otherwise.
		/// </summary>
		private static string GetWeldSizeString(IDetailingChecks detailingChecks, IExplanationsResourceProvider explanationsResourceProvider)
		{
			if (detailingChecks is IDetailingChecksWeld weldPart)
			{
				if (weldPart.IsPJPWeld)
				{
					return explanationsResourceProvider.GetString("EffectiveThroat");
				}

				if (weldPart.UseFilletWeldLegSize)
				{
					return explanationsResourceProvider.GetString("LegSize");
				}

				return explanationsResourceProvider.GetString("ThroatThickness");
			}

			// Non-weld check sets get no size label instead of an exception.
			return string.Empty;
		}

		/// <summary>
		/// Each converter helper pairs with a unit-label helper below that uses the same converter
		/// property. This keeps every printed number consistent with the unit shown after it.
		/// </summary>
		private static string ThicknessConverter(double value, IUnitConverterWrapper unitConverterWrapper)
		{
			return FormulasGenerator.ResultsConverter(unitConverterWrapper.ThicknessConverter, value);
		}

		private static string LengthConverter(double value, IUnitConverterWrapper unitConverterWrapper)
		{
			return FormulasGenerator.ResultsConverter(unitConverterWrapper.LengthConverter, value);
		}

		private static string StressConverter(double value, IUnitConverterWrapper unitConverterWrapper)
		{
			return FormulasGenerator.ResultsConverter(unitConverterWrapper.StressConverter, value);
		}

		/// <summary>
		/// Returns only the unit label of the thickness converter; the number itself is formatted
		/// by ThicknessConverter.
		/// </summary>
		private static string GetThicknessUnitString(IUnitConverterWrapper unitConverterWrapper)
		{
			return FormulasGenerator.GetUnitString(unitConverterWrapper.ThicknessConverter);
		}

		private static string GetLengthUnitString(IUnitConverterWrapper unitConverterWrapper)
		{
			return FormulasGenerator.GetUnitString(unitConverterWrapper.LengthConverter);
		}

		/// <summary>
		/// Completes the stress pair used by the ultimate-strength message.
		/// </summary>
		private static string GetStressUnitString(IUnitConverterWrapper unitConverterWrapper)
		{
			return FormulasGenerator.GetUnitString(unitConverterWrapper.StressConverter);
		}
	}
}
