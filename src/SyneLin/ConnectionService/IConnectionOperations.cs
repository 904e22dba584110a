using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.FireResistanceModel;
using SyneLin.Connections.Model;
using SyneLin.Connections.SeismicModel;
using PrideZa.ConDesignProposer.Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace SyneLin.ConnectionService
{
	/// <summary>
	/// Holds the connection, seismic and fire-resistance data being edited and the model built from
	/// them; the operations below read and replace these.
	/// </summary>
	public interface IConnectionOperations
	{
		ConnectionData ConnectionData
		{
			get;
			set;
		}

		SeismicModelData SeismicModelData
		{
			get;
			set;
		}

		FireResistanceModelData FireResistanceModelData
		{
			get;
			set;
		}

		IConnectionModel ConnectionModel
		{
			get;
			set;
		}

		/// <summary>
		/// Builds a model from the beams in the given data only, without the other connection
		/// items.
		/// </summary>
		IConnectionModel CreateConModelOnlyBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData);

		/// <summary>
		///  execute the command from the template
		/// </summary>
		/// <param name="commandData">data for the commands processing</param>
		void ExecuteCommand(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData commandData);

		/// <param name="templateString">string representation of the template</param>
		ConnectionTemplate PrepareTemplateForConnectionModel(string templateString, IApplyTemplateSettings settings);

		/// <summary>
		/// Applies an already prepared template; the string overload takes the raw template text
		/// instead.
		/// </summary>
		ConnectionData ApplyTemplate(IScriptExecutionContext scriptContext, ConnectionTemplate template, IApplyTemplateSettings settings);

		ConnectionData ApplyTemplate(IScriptExecutionContext scriptContext, string templateAsString, IApplyTemplateSettings settings);

		/// <summary>
		/// Applies a design proposal given as a template string, with the typology of the template
		/// and of the target connection passed separately.
		/// </summary>
		ConnectionData ApplyConnectionDesign(IScriptExecutionContext scriptContext, string designItemTemplate, ConTypology templateTypology, ConTypology connectionTypology, IApplyTemplateSettings settings, int maxOperationID);

		/// <summary>
		///  Function to apply template in simple way.
		/// </summary>
		/// <param name="scriptContext">object with program data</param>
		/// <param name="templateStream">Stream object containing template string</param>
		/// <param name="settings">settings for the input</param>
		/// <param name="mainMember">Main members</param>
		/// <param name="AttachedMembers">Tuple containing index of member and if member is attached</param>
		/// <param name="actualOperationWs">tuple containing id of operation and parameters of the operations for preprepared template</param>
		/// <returns>Connection data</returns>
		ConnectionData ApplySimpleTemplate(IScriptExecutionContext scriptContext, Stream templateStream, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers, List<Tuple<int, string>> actualOperationWs);

		/// <summary>
		/// Completes the current connection model once templates and commands have been applied.
		/// </summary>
		void FinishConnectionModel(IScriptExecutionContext scriptContext);
	}
}
