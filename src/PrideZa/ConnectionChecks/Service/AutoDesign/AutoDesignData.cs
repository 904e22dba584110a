/*
 * Pairs the command data produced by an auto-design strategy with the non-conformity issues
 * collected during that run. AutoDesignStrategyBase builds it, and the data may be null.
 */
using CI.ApplicationSettings.PreDesign;
using GALVENO.Services.NonConformity;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using System.Collections.Generic;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
	internal class AutoDesignData : IAutoDesignData
	{
		public AutoDesignData(IConnectionCmdData connectionCmdData, IList<INonConformityIssue> nonConformityIssue)
		{
			ConnectionCmdData = connectionCmdData;
			NonConformityIssues = nonConformityIssue;
		}

		public IConnectionCmdData ConnectionCmdData { get; private set; }
		public IList<INonConformityIssue> NonConformityIssues { get; private set; }
	}
}
