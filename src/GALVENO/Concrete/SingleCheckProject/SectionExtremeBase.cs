using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using GALVENO.Services.Concrete.ServicePoint;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>An extreme of a checked section: one set of loads checked together, with the attributes attached to it.</summary>
	public abstract class SectionExtremeBase : ISectionExtremeBase, CI.DataModel.IModelItem, CI.DataModel.IMemberAttributes, INotifyPropertyChanged
	{
		private readonly List<object> attributes = new List<object>();

		public event PropertyChangedEventHandler PropertyChanged;

		public Guid ContainerID { get; set; }

		public int Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		/// <summary>True once the extreme has been changed.</summary>
		public bool IsModified { get; private set; }

		public void Modify()
		{
			IsModified = true;
		}

		public void NotifyAllChanges()
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
		}

		public void AddAttribute(object attribute)
		{
			attributes.Add(attribute);
		}

		public T GetAttribute<T>() where T : class
		{
			return attributes.OfType<T>().FirstOrDefault();
		}

		public bool HasAttribute<T>() where T : class
		{
			return attributes.OfType<T>().Any();
		}
	}
}
