using System;

namespace AnalysisModel
{
	/// <summary>
	/// The parameters of a nonlinear solution for one sub-case: iteration count, line search,
	/// stages, reuse of the stiffness and the overstepping factors.
	/// </summary>
	[Serializable]
	public class Nlparm6
	{
		public int iNPlType;

		public bool bDef;

		public int iNIt;

		public int iPrint;

		public bool iLines;

		public double rAlpha;

		public double rBeta;

		public int iStage;

		public int iNoElem;

		public bool iUseOldK;

		public double rAlpOverst;

		public double rValOverst;
	}
}
