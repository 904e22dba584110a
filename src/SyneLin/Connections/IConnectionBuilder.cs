/*
 * A disposable builder that turns ConnectionData into an IConnectionModel and runs single command
 * steps through a script engine. It also applies templates, simple templates or a connection
 * design to an existing model. Since it extends IDisposable, its owner must dispose it after the
 * last build or apply call.
 */
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using PrideZa.ConDesignProposer.Common;
using System;
using System.Collections.Generic;
using System.IO;

namespace SyneLin.Connections
{
	public interface IConnectionBuilder : IDisposable
	{
		IConnectionModel BuildConnectionModel(IScriptExecutionContext scriptContext, ConnectionData connectionData);

		/// <summary>
		/// Needs an existing model besides the data, so a model has to be obtained first, for
		/// example from BuildConnectionModel.
		/// </summary>
		IConnectionModel BuildConnectionModelBeams(IScriptExecutionContext scriptContext, ConnectionData connectionData, IConnectionModel connectionModelOriginal);

		ManufacturingOperationData ExecuteStep(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, ConnectionData connectionData, IConnectionModel model);

		/// <summary>
		/// This overload takes no ConnectionData and reports success as a bool, while the overload
		/// above returns ManufacturingOperationData.
		/// </summary>
		bool ExecuteStep(IConnectionScriptEngine scriptEngine, Guid commandId, ConnectionCmdData cmdParamData, IConnectionModel model);

		/// <summary>
		/// Returns a ConnectionTemplate, the type the first ApplyTemplate overload accepts, so a
		/// template string can be prepared once and applied later.
		/// </summary>
		ConnectionTemplate PrepareTemplateForConnectionModel(string templateString, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings);

		bool ApplyTemplate(IScriptExecutionContext scriptContext, ConnectionTemplate template, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings);

		bool ApplyTemplate(IScriptExecutionContext scriptContext, string templateString, ConnectionData connectionData, IConnectionModel model, IApplyTemplateSettings settings);

		/// <summary>
		/// The stream and string forms take the same main member index, attached member indices and
		/// (int, string) operation pairs.
		/// </summary>
		bool ApplySimpleTemplate(IScriptExecutionContext scriptContext, Stream templateStream, ConnectionData connectionData,
			IConnectionModel model, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers, List<Tuple<int, string>> actualOperationWs);

		bool ApplySimpleTemplate(IScriptExecutionContext scriptContext, string templateString, ConnectionData connectionData,
			IConnectionModel model, IApplyTemplateSettings settings, int mainMember, List<int> AttachedMembers, List<Tuple<int, string>> actualOperationWs);

		bool ApplyConnectionDesign(IScriptExecutionContext scriptContext,
			string designItemTemplate,
			ConTypology templateTypology,
			ConTypology connectionTypology,
			ConnectionData connectionData,
			IConnectionModel model,
			IApplyTemplateSettings settings,
			int maxOperationID);
	}
}
