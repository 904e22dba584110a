using System;
using System.Linq;

namespace ConModeler
{
	/// <summary>
	/// Bit flags; modes can be combined, for example Design | Check = 6.
	/// </summary>
	[Flags]
	public enum ConnectionAppMode
	{
		None = 0,
		AddProjectItem = 1,
		Design = 2,
		Check = 4,
		Report = 8,
		Materials = 16,
		Members = 32,
		Loads = 64,
		Operations = 128,

		/// <summary>
		/// only members.. commands from editor to ConM
		/// </summary>
		MembersModelOnly = 256,

		Developer = 512,
		/// <summary>
		/// No Output.log
		/// </summary>
		RunHidden = 1024,
	}
}
