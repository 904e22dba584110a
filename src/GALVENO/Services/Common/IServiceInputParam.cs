using GALVENO.StructModel;

namespace GALVENO.Services.Common
{
	/// <summary>
	/// What a service works on.
	/// </summary>
	public interface IServiceInputParam
	{
		/// <summary>
		/// The structural model.
		/// </summary>
		IStructuralModel StructuralModel { get; }

		/// <summary>
		/// The general data of the project.
		/// </summary>
		CI.ProjectData.IProjectData ProjectData { get; set; }

		/// <summary>
		/// Name of the model (null until one is given or derived).
		/// </summary>
		string ModelName { get; set; }
	}
}
