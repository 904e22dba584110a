/*
 * Carries auto-design output: connection command data plus an IList of non-conformity issues,
 * which callers can add to.
 */
using GALVENO.Services.NonConformity;
using CI.SteelSetup;
using CI.Units;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
    public interface IAutoDesignData
    {
        IConnectionCmdData ConnectionCmdData { get; }
        IList<INonConformityIssue> NonConformityIssues { get; }
    }
}
