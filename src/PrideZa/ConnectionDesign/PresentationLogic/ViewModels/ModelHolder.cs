/*
 * Holds one connection data model whose reference is fixed by the constructor. Notify raises
 * ModelChanged so listeners can react to changes made inside that model.
 */
using PrideZa.Models.Connection;
using System;

namespace PrideZa.ConnectionDesign.PresentationLogic.ViewModels
{
	public class ModelHolder : IModelHolder
	{
		public ModelHolder(IConnectionDataModel model)
		{
			Model = model;
		}

		public IConnectionDataModel Model { get; }

		public event EventHandler? ModelChanged;

		public void Notify()
		{
			ModelChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	public interface IModelHolder
	{
		IConnectionDataModel Model { get; }

		event EventHandler? ModelChanged;
	}
}
