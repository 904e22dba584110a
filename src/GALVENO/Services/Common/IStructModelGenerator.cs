using CI.Imports;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// Generator of the structural model of a project from the program the model came from: set
	/// up for the service's input, it tells which program it serves (the commands the start window
	/// enables follow from it) and exports the model to a file.
	/// </summary>
	public interface IStructModelGenerator
	{
		/// <summary>Prepares the generator for the service's input.</summary>
		void Initialize(IServiceInputParam inputParam);

		/// <summary>True when the model came with analysis results.</summary>
		bool IsAimOrigin { get; }

		/// <summary>True when the model can be synchronized with its source project.</summary>
		bool IsUsmOrigin { get; }

		/// <summary>True when the modeler command is available for the model.</summary>
		bool IsWebOrigin { get; }

		bool IsCtuOrigin { get; }

		/// <summary>Writes the structural model of the input to the file.</summary>
		void Export(IServiceInputParam inputParam, string fileName);

		/// <summary>
		/// Loads the model document <paramref name="fileName"/> as the model <paramref name="modelName"/>
		/// and gives the service's input in <paramref name="inputParam"/>.
		/// </summary>
		IImportResult LoadModelDocumentForModelLoaderService(string fileName, string modelName, object importSetup, object options, ref IServiceInputParam inputParam);
	}
}
