using System.Windows.Data;
using SyneLin.WsLibCssService;

namespace SyneLin.DRDesignPresenter.Graph
{
	/// <summary>
	/// A result read at a point (X, Z) of a 2D model for a tooltip or a chart: the name of the value,
	/// the converter that shows it in the chosen unit, and the design code it was checked to.
	/// </summary>
	public abstract class ResultBaseData
	{
		protected ResultBaseData(CodeType designCode)
		{
			this.DesignCode = designCode;
		}

		public CodeType DesignCode { get; }

		public double X { get; set; }

		public double Z { get; set; }

		public IValueConverter Converter { get; set; }

		public string ValueName { get; set; }
	}
}
