// Stand-in for the RSTAB member link (it needs the RSTAB host program, not in the repo): refuses.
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
