// Stand-in for the link that reads a member out of a running RSTAB (an analysis host program, not
// in the repo) into the project manager: the link needs the host, so it refuses.
using System;

namespace RstabToIdeaWizard
{
	public class RstabToIdeaBeam : RstabToIdeaBase
	{
		public void ExecuteProjectManager(string language, string argument)
		{
			throw new NotSupportedException("The RSTAB link needs RSTAB, which is not available here.");
		}
	}
}
