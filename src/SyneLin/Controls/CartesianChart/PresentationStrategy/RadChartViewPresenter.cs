using System;
using System.Windows;
using CI.Common.Models;

namespace SyneLin.Controls.CartesianChart.PresentationStrategy
{
	/// <summary>
	/// Stand-in for the chart presenter that builds a chart control from a chart model (the chart
	/// control library is not part of this code): building a chart throws NotSupportedException.
	/// </summary>
	public class RadChartViewPresenter
	{
		private const string NoChart = "The chart control library is not in the repository.";

		public void CreateChart(ICartesianChartModel chartData) => throw new NotSupportedException(NoChart);

		public FrameworkElement GetViewport() => throw new NotSupportedException(NoChart);
	}
}
