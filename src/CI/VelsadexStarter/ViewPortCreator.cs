using System;
using CI.GraphicModel;

namespace CI.VelsadexStarter
{
	/// <summary>
	/// Stand-in for the 3D graphics engine's viewport factory (the engine is not part of this code):
	/// creating a viewport throws NotSupportedException.
	/// </summary>
	public static class ViewPortCreator
	{
		public static IViewport CreatePlainViewPort()
			=> throw new NotSupportedException("The 3D graphics engine is not in the repository.");
	}
}
