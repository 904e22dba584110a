using CI.Common;

namespace CI.PresenterSetup.Setup
{
	/// <summary>Setup of the result diagrams: labels, label background, offset and scale.</summary>
	public class ResultsDiagramSetup : NotifyPropertyChangedImpl
	{
		private bool showLabels;
		private bool showLabelsBackground;
		private double offset;
		private double scale;

		public bool ShowLabels
		{
			get { return showLabels; }
			set
			{
				showLabels = value;
				NotifyPropertyChanged(nameof(ShowLabels));
			}
		}

		public bool ShowLabelsBackground
		{
			get { return showLabelsBackground; }
			set
			{
				showLabelsBackground = value;
				NotifyPropertyChanged(nameof(ShowLabelsBackground));
			}
		}

		public double Offset
		{
			get { return offset; }
			set
			{
				offset = value;
				NotifyPropertyChanged(nameof(Offset));
			}
		}

		public double Scale
		{
			get { return scale; }
			set
			{
				scale = value;
				NotifyPropertyChanged(nameof(Scale));
			}
		}
	}
}
