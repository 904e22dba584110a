using System.Collections.Generic;
using System.Linq;
using TransportWsdl;
using IDesignService = SyneLin.DRDesignService.IDRDesignOperations;

namespace DRDModeler.DRDPlugIn.Service.Tools
{
	//===========================================================================
	/// <summary>
	///  Argument for the command <see cref="CreateDRDesignModelCommand"/>.
	/// </summary>
	internal class CreateDRDesignModelCommandArg
	{
		/// <summary>
		/// Sets nothing, so every property starts as null, including OperationCommandsFilter. The
		/// caller assigns the web service data, the model access service and both factories,
		/// usually in an object initializer, before handing the argument to the command. This class
		/// never checks that any of them were set.
		/// </summary>
		public CreateDRDesignModelCommandArg()
		{ 
		}
		//--------------------------------------------------------------------
		public IList<int> OperationCommandsFilter { get; set; }
		//--------------------------------------------------------------------
		/// <summary>
		///  Data provider from the Web service
		/// </summary>
		public DRDDataContract WsData { get; set; }

		//--------------------------------------------------------------------
		/// <summary>
		///  Service for access to the current model in the DRDesign
		/// </summary>
		public IDesignService DRDesignOperations { get; set; }

		//--------------------------------------------------------------------
		/// <summary>
		///  Factory of the library
		/// </summary>
		public LibDataFactory LibDataFactory { get; set; }

		/// <summary>
		///  Factory of the materials
		/// </summary>
		public DRDMaterialFactory DRDMaterialFactory { get; set; }

	}
}
