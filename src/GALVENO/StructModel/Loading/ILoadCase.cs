namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load case of the structural model.
	/// </summary>
	public interface ILoadCase : CI.DataModel.IModelItem
	{
		/// <summary>
		/// Id of the load case in the model.
		/// </summary>
		int Id { get; }

		/// <summary>
		/// Name of the load case.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Kind of the load case.
		/// </summary>
		LoadCaseType LoadType { get; }

		/// <summary>
		/// True for a permanent load case that causes creep (a rheological one).
		/// </summary>
		bool IsPermanentRheoligical { get; }

		/// <summary>
		/// The loads on surfaces of the load case.
		/// </summary>
		System.Collections.Generic.IList<ILoadOnSurface> LoadsOnSurface { get; }

		/// <summary>
		/// The loads along lines of the load case.
		/// </summary>
		System.Collections.Generic.IList<ILoadOnLine> LoadsOnLine { get; }

		/// <summary>
		/// Sub-kind of the load case (seismic ones are told apart by it).
		/// </summary>
		SyneLin.OpenModel.Loading.LoadCaseSubType SubType { get; }
	}
}
