using GALVENO.StructModel.CodeEditions;
using PrideZa.ConDesignProposer.Common;
using PrideZa.ConnectionBasicTypes.SharedSettings.Models;
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionChecks.Service
{
	public class AddConnectionArguments : IAddConnectionArguments
	{
		public bool IsFirstItem { get; set; }

		public IAddConnectionGeometry Geometry { get; set; }

		public IConDesignItem ConnectionDesignItem { get; set; }

		public ConnectionTemplate ConnectionTemplate { get; set; }

		public CodeType DesignCode { get; set; }

		public ICodeEditionData CodeEditionData { get; set; }

		public string NewItemName { get; set; }

		public string NewItemDescription { get; set; }

		public MaterialDefaults NewItemMaterialDefaults { get; set; }

		public bool BuildLoads { get; set; }
	}
}
