using System.ServiceModel;

namespace PrideZa.AppAutomation.ProjectData
{
	/// <summary>
	/// The pipe service that hands out the data of the open project.
	/// </summary>
	[ServiceContract]
	public interface IProjectDataService
	{
		/// <summary>The requested project data, serialized.</summary>
		[OperationContract]
		byte[] GetData(ProjectData projectData);
	}
}
