using System.IO;
using System.Reflection;

namespace CI.ServicesPresentation
{
	/// <summary>
	/// Loads the assembly of a service presenter by its name.
	/// </summary>
	public static class ServicePresentationHelper
	{
		/// <summary>
		/// Loads "<paramref name="assemblyName"/>.dll" from the folder of this assembly when it is
		/// there, otherwise by name through the runtime's probing.
		/// </summary>
		public static Assembly LoadDLLPresenter(string assemblyName)
		{
			string folder = Path.GetDirectoryName(typeof(ServicePresentationHelper).Assembly.Location);
			string path = Path.Combine(folder ?? string.Empty, assemblyName + ".dll");
			if (File.Exists(path))
				return Assembly.LoadFrom(path);
			return Assembly.Load(new AssemblyName(assemblyName));
		}
	}
}
