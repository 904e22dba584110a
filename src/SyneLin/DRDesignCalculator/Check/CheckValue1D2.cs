using System;
using System.Collections.Generic;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignCalculator.Check
{
	/// <summary>
	/// Check evaluated along 1D members (reinforcement bars or tendons): the results it reads, its
	/// limits and parameters; the check itself is computed by the derived class.
	/// </summary>
	[Serializable]
	public abstract class CheckValue1D2
	{
		/// <summary>1D results read by the check: value name to (result type, component index).</summary>
		public IDictionary<string, Tuple<ResultElement1DReader.ResultType, int>> ResLCs { get; } = new Dictionary<string, Tuple<ResultElement1DReader.ResultType, int>>();

		/// <summary>2D results read by the check: value name to (result type, component index).</summary>
		public IDictionary<string, Tuple<ResultElement2DReader.ResultType, int>> ResLCs2D { get; } = new Dictionary<string, Tuple<ResultElement2DReader.ResultType, int>>();

		/// <summary>1D data read by the check: value name to (data type, component index).</summary>
		public IDictionary<string, Tuple<DataType, int>> LCDatas { get; } = new Dictionary<string, Tuple<DataType, int>>();

		/// <summary>Limit name to limit value.</summary>
		public IDictionary<string, double> Limits { get; } = new Dictionary<string, double>();

		/// <summary>Check parameters by name.</summary>
		public IDictionary<string, double> Parameters { get; } = new Dictionary<string, double>();

		/// <summary>Names of the model variables the check needs.</summary>
		public IList<string> VariableNames { get; } = new List<string>();

		/// <summary>Computes the check value at one point of a bar or tendon.</summary>
		public abstract double Calculate(IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> results1D, IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> results2D, IDictionary<ResultElement1DReader.ResultType, ResultElement1DPosition> results1DForce, IDictionary<ResultElement2DReader.ResultType, ResultElement2DNode> results2DForce, IDictionary<DataType, DataElement1D> data, MemberPart2D part, object bar, IDRModel2D model, IDRCalcCase calcCase, IDictionary<string, double> variables);
	}
}
