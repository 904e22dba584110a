using GALVENO.StructModel.CodeEditions;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionChecks.Service
{
	/// <summary>
	/// What a new connection is built from: the chosen design, its geometry and template, the code
	/// and the name, description and material defaults of the new item.
	/// </summary>
	public interface IAddConnectionArguments
	{
		bool IsFirstItem { get; }

		IAddConnectionGeometry Geometry { get; }

		IConDesignItem ConnectionDesignItem { get; }

		ConnectionTemplate ConnectionTemplate { get; }

		CodeType DesignCode { get; }

		ICodeEditionData CodeEditionData { get; }

		string NewItemName { get; }

		string NewItemDescription { get; }

		MaterialDefaults NewItemMaterialDefaults { get; }

		/// <summary>False for a preview, which needs no loads.</summary>
		bool BuildLoads { get; }
	}
}
