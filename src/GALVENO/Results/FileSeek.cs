/*
 * Value records pairing an id with a file seek offset; stage records also map keys to 1D offsets.
 */
using System.Collections.Generic;

namespace GALVENO.Results
{
	public struct FileSeekFemElem1D
	{
		public int NumSection;
		public int Seek;
	}

	public struct FileSeekFemElem2D
	{
		public int NumNode;
		public long Seek;
	}

	public struct FileSeekStagesEcc
	{
		public int IdStage;
		public long Seek;
		public IDictionary<int, FileSeekFemElem1D> SeekMember;
	}
}
