/*
 * Builds the report table layout for anchors checked in compression under the Canadian steel
 * settings. The constructor stores the resource, code-reference and anchorage-view providers and
 * copies the detailing switch out of the steel settings. GetAnchorsInCompression uses the anchor
 * results only to choose the visible properties, then registers a fixed set of columns on the
 * inherited table manager and returns it. Each column pairs a header, localized through a resource
 * provider, with a ColValue that names the result property to show.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Helpers;
using PrideZa.Connections.Report.ModelProviders;
using PrideZa.Connections.Report.Providers;
using PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;
using System.Collections.Generic;
using System.Globalization;

namespace PrideZa.Connections.Report.Tables.CAN
{
	internal class AnchorInCompressionTablesCAN : TablesBase, ITableManagerProviderAnchorsInCompression
	{
		private IConnectionChecksResourceProvider connectionChecksResourceProvider;

		private ICodeReferenceProvider codeReferenceProvider;

		private IAnchorageViewFactory anchorageViewFactory;

		/// <summary>
		/// Copied once from the steel settings at construction, so a later change to those settings
		/// does not reach tables built by this instance.
		/// </summary>
		private readonly bool isDetailing;

		public AnchorInCompressionTablesCAN(ConModeler.ConnectionPlugIn.ConnectionHeaderData.AnalysisCheckType analysisType, CultureInfo cultureInfo, SteelCAN steelSettings, IConnectionChecksResourceProvider connectionChecksResourceProvider, ICodeReferenceProvider codeReferenceProvider, IAnchorageViewFactory anchorageViewFactory)
			: base(analysisType, cultureInfo)
		{
			this.connectionChecksResourceProvider = connectionChecksResourceProvider;
			this.codeReferenceProvider = codeReferenceProvider;
			this.anchorageViewFactory = anchorageViewFactory;
			isDetailing = steelSettings.CalculationCommon.Analysis.AnalysisGeneral.Detailing;
		}

		public ReportTableManager GetAnchorsInCompression(IList<BoltCheckResData> anchorResults)
		{
			// The anchor results feed only the view factory, which sets the visible properties
			// before any column is registered; this method adds no rows itself.
			RepTabMan.SetVisibleProperties(anchorageViewFactory.GetViewProperties(anchorResults));
			RepTabMan.RegCol(new ColNameHead("Item", connectionChecksResourceProvider), new ColValue("Name", scc));
			RepTabMan.RegCol(new ColNameHead("Loads", connectionChecksResourceProvider), new ColValue("LoadCase", scc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "f"), "CISC_AnchorGapBoltCompressiveForce", connectionChecksResourceProvider), new ColValue("BoltTensionForce", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "f"), "BoltShearForce", connectionChecksResourceProvider), new ColValue("BoltShearForce", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "f"), "CISC_AnchorGapBendingMoment", connectionChecksResourceProvider), new ColValue("BoltMomentForce", mc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("C", "r"), "CISC_AnchorGapCompressiveResistance", connectionChecksResourceProvider), new ColValue("CompressionResistance", fc));
			// Only the two steel resistance columns, shear and moment, attach a code reference
			// from the code-reference provider; the other headers carry just a symbol and a
			// resource key.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("V", "r"), "CISC_AnchorGapShearResistance", codeReferenceProvider.GetSteel(ReferenceSteel.CISC360_S16_14_3), connectionChecksResourceProvider), new ColValue("BoltShearResistanceAnchor", fc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("M", "r"), "CISC_AnchorGapMomentResistance", codeReferenceProvider.GetSteel(ReferenceSteel.CISC360_S16_14_2), connectionChecksResourceProvider), new ColValue("MomentResistance", mc));
			// Four utilization columns follow: the concrete and steel unity checks, then the
			// tension–shear interaction for steel and then for concrete.
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "c"), "AISC_LinearInteractionConcrete", connectionChecksResourceProvider), new ColValue("UnityCheckCompression", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "s"), "AISC_LinearInteractionSteel", connectionChecksResourceProvider), new ColValue("UnityCheckShearMax", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,s"), "UtilizationTensShearSteel", connectionChecksResourceProvider), new ColValue("InteractionTensionShearSteel", chc));
			RepTabMan.RegCol(new ColValHead(new HeaderSymbol("Ut", "ts,c"), "UtilizationTensShearConcrete", connectionChecksResourceProvider), new ColValue("InteractionTensionShearConcrete", chc));
			// Unlike the other columns, this one is registered through RegBaseCol and takes the
			// stored detailing flag as an extra argument; it sits just before Status.
			RepTabMan.RegBaseCol(new ColNameHead("Detailing", connectionChecksResourceProvider), new ColValue("IsDetailingStatusForReportOK", bYNc), isDetailing);
			RepTabMan.RegCol(new ColNameHead("Status", connectionChecksResourceProvider), new ColValue("CheckStatus", csc));
			return RepTabMan;
		}
	}
}
