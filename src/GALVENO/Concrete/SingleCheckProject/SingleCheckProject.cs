using GALVENO.Services.Concrete;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.Ec2;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// A project of sections checked on their own: its containers, project data, concrete setup
	/// and the results of the checks.
	/// </summary>
	public class SingleCheckProject
	{
		public CI.DataModel.IContainerStorage ContainerStorage { get; set; }

		public CI.ProjectData.IProjectData ProjectData { get; set; }

		public IProjectDataConcrete ProjectDataConcrete { get; set; }

		public ICalculationSetup ConcreteSetup { get; set; }

		public IProjectResults ProjectResults { get; set; }

		/// <summary>Resets the project to its default input: an EN 1992-1-1 setup with its defaults and no results.</summary>
		public void Initialize()
		{
			ConcreteSetup = new ConcSetupEc2();
			ProjectResults = new ProjectResults();
		}
	}
}
