namespace CI.GraphicModel
{
	/// <summary>
	/// Display options of the 3D viewport that a setup module may give in place of the defaults.
	/// </summary>
	public interface IScene3DSetup
	{
		bool AdjustPointerSizeAccordingToModelScope { get; }

		AntialiasingSamplesNumberType Sampling { get; }

		/// <summary>Smooth lines and text.</summary>
		bool Smoothing { get; }

		bool ShowOrientationGuide { get; }

		RendererType Renderer { get; }
	}
}
