using System.Collections.Generic;
using System.Linq;
using CI;
using CI.Geometry3D;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.ConnectionCalculator;
using SyneLin.OpenModel.Parameters;
using GALVENO.StructModel.Libraries.CrossSection;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    /// <summary>
    /// Static class for testing auto-design results.
    /// </summary>
    internal static class ValidationCriteria
    {
        /// <summary>
        /// Evaluates if the number of objects in a collection is as expected.
        /// </summary>
        /// <param name="elements">The collection of members.</param>
        /// <param name="count">The expected number of members in the collection.</param>
        /// <returns>True if the actual number is as expected; otherwise, False.</returns>
        internal static bool IsExpectedCount(IEnumerable<object> elements, int count)
        {
            // A null collection counts as a mismatch for any expected count, including zero.
            if (elements == null)
            {
                return false;
            }

            // Count() enumerates the whole sequence, so a lazy query is run once more here.
            return elements.Count() == count;
        }

        /// <summary>
        /// Evaluates if the actual connection type is bolted.
        /// </summary>
        /// <param name="connectionType">The actual connection type.</param>
        /// <returns>True if  the actual connection type is bolted; otherwise, False.</returns>
        internal static bool IsConnectionTypeBolted(ConnectionType connectionType)
        {
            return connectionType == ConnectionType.Bolted;
        }

        /// <summary>
        /// Evaluates if the actual position of bolt row is related to axis.
        /// </summary>
        /// <param name="positionRelatedTo">The actual position.</param>
        /// <returns>True if the actual position is related to axis; otherwise, False.</returns>
        internal static bool IsPositionRelatedToAxis(PositionRelatedTo positionRelatedTo)
        {
            return positionRelatedTo == PositionRelatedTo.Axis;
        }

        /// <summary>
        /// Evaluates if the actual position of bolt row is related to top of steel.
        /// </summary>
        /// <param name="positionRelatedTo">The actual position.</param>
        /// <returns>True if the actual position is related to top of steel; otherwise, False.</returns>
        internal static bool IsPositionRelatedToTopOfSteel(PositionRelatedTo positionRelatedTo)
        {
            return positionRelatedTo == PositionRelatedTo.TopOfSteel;
        }

        /// <summary>
        /// Evaluates if the cross-section is allowed.
        /// </summary>
        /// <param name="supportedCrossSections">All of the supported cross-sections.</param>
        /// <param name="crossSection">The actual cross-section.</param>
        /// <returns>True if the cross-section is allowed; otherwise, False.</returns>
        internal static bool IsCrossSectionAllowed(IEnumerable<CrossSectionType> supportedCrossSections, CrossSectionType crossSection)
        {
            return supportedCrossSections.Contains(crossSection);
        }

        /// <summary>
        /// Evaluates if there is at least one Bolt result.
        /// </summary>
        /// <param name="checkResultsDataByLoadCase">The ResultsDataByLoadCase</param>
        /// <returns> True if there is at least one Bolt result; otherwise, False.</returns>
        internal static bool IsAnyBoltResult(Dictionary<int, CheckResultsData> checkResultsDataByLoadCase)
        {
            // Only the first load case entry is examined. An empty dictionary yields a default
            // pair whose Value is null, which gives false.
            CheckResultsData loadCase = checkResultsDataByLoadCase.FirstOrDefault().Value;
            // Comparing with true turns a null load case or a null Bolts collection into false.
            return loadCase?.Bolts?.Any() == true;
        }

        /// <summary>
        /// Evaluates if the main members are in one line.
        /// </summary>
        /// <param name="beam1">The first beam.</param>
        /// <param name="beam2">The second beam.</param>
        /// <returns>True if beams are in one line; otherwise, False.</returns>
        internal static bool AreMembersInOneLine(IConnectedBeam beam1, IConnectedBeam beam2)
        {
            // Vectors
            ISegment3D segment1 = beam1.ReferenceLine.Segments.FirstOrDefault();
            // Only the first segment of each reference line is used, so the test applies to
            // straight, single-segment members.
            ISegment3D segment2 = beam2.ReferenceLine.Segments.FirstOrDefault();

            Vector3D beam1Vector = AnalyticGeometryCalculator.GetVectorFromSegment(segment1);
            // These are vectors from the start of beam1 to each end of beam2. Both ends of beam2
            // must lie on beam1's line, not just run parallel to it.
            Vector3D vector1to1 = AnalyticGeometryCalculator.GetVectorFromPoints(segment1.StartPoint, segment2.StartPoint);
            Vector3D vector1to2 = AnalyticGeometryCalculator.GetVectorFromPoints(segment1.StartPoint, segment2.EndPoint);

            // Temporary helper vectors
            Vector3D temporaryAngle1 = beam1Vector * vector1to1;
            Vector3D temporaryAngle2 = beam1Vector * vector1to2;

            // The tolerance is absolute, so its meaning depends on the model's length units and
            // coordinate magnitudes.
            return temporaryAngle1.Magnitude.IsZero(1e-09) && temporaryAngle2.Magnitude.IsZero(1e-09);
        }

        /// <summary>
        /// Determs if the cross-sections are the same.
        /// </summary>
        /// <param name="css1">The first member.</param>
        /// <param name="css2">The second member.</param>
        /// <returns>True if the member are the same.</returns>
        internal static bool AreCrossSectionsSame(ICrossSection css1, ICrossSection css2)
        {
            // Only the Id is compared, so two sections with the same Id count as the same
            // regardless of their other data.
            return css1.Id == css2.Id;
        }
    }
}
