/*
 * Type-specific checks for prequalified beam-to-column joints: continuity and doubler plates, beam
 * and column limits, each writing into a passed results object, plus cross-section admissibility
 * tests for beam and column.
 */
using SyneLin.Connections.Model;
using PrideZa.Diagnostics;
using ConModeler.ConnectionPlugIn;

namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    public interface IPrequalifiedConnectionTypeController
    {
        /// <summary>
        /// Also takes a count of beams besides the beam, column and results.
        /// </summary>
        void CheckContinuityPlatesGeneral(IConnectedBeam beam, IConnectedBeam column, IPrequalifiedConnectionResults results, int dissBeamsCount);
        void CheckDoublerPlatesGeneral(IConnectedBeam beam, IConnectedBeam column, IPrequalifiedConnectionResults results);
        /// <summary>
        /// Receives an IIdeaLogger alongside the results, plus the moment frame system and
        /// dissipative beam count.
        /// </summary>
        void CheckPrequalifiedBeamLimits(IConnectedBeam beam, IConnectedBeam column,
            IPrequalifiedConnectionResults results, MomentFrameSystem system, IIdeaLogger ideaLogger, int dissipativeBeamsCount);
        void CheckPrequalifiedColumnLimits(IConnectedBeam column, IPrequalifiedConnectionResults results, MomentFrameSystem system);
        /// <summary>
        /// Returns true when the beam's cross-section is accepted.
        /// </summary>
        bool IsBeamCrossSectionAllowed(IConnectedBeam beam);
        bool IsColumnCrossSectionAllowed(IConnectedBeam column);
    }
}
