using System.Collections.Generic;

namespace PrideZa.Configurator.PropertyGridEditors
{
	/// <summary>
	/// A view model shown in a property grid: <see cref="BuildProperties"/> lists, by category, which
	/// of its properties the grid shows and how. The lists are built the first time they are read.
	/// </summary>
	public abstract class PropertyGridViewModel
	{
		protected const string DefaultCategory = "Default";

		private readonly Dictionary<string, string> categories = new Dictionary<string, string>();
		private readonly List<GridProperty> properties = new List<GridProperty>();
		private bool built;

		/// <summary>The headers of the categories, by category key.</summary>
		public IReadOnlyDictionary<string, string> Categories
		{
			get
			{
				EnsureBuilt();
				return categories;
			}
		}

		/// <summary>The properties shown, in the order added.</summary>
		public IReadOnlyList<GridProperty> Properties
		{
			get
			{
				EnsureBuilt();
				return properties;
			}
		}

		protected abstract void BuildProperties();

		protected void AddCategory(string category, string header)
		{
			categories[category] = header;
		}

		protected void AddNumber(string category, string propertyName, string displayName, string abstractWrapperPath, string description, bool isReadOnly = false)
		{
			properties.Add(new GridProperty(category, propertyName, displayName, abstractWrapperPath, description, isReadOnly, true));
		}

		protected void AddString(string category, string propertyName, string displayName, string abstractWrapperPath, string description, bool isReadOnly = false)
		{
			properties.Add(new GridProperty(category, propertyName, displayName, abstractWrapperPath, description, isReadOnly, false));
		}

		private void EnsureBuilt()
		{
			if (!built)
			{
				built = true;
				BuildProperties();
			}
		}

		/// <summary>
		/// A property shown in the grid: its category, name on the view model (or on the object at
		/// AbstractWrapperPath when set), caption, and whether it is edited as a number.
		/// </summary>
		public class GridProperty
		{
			public GridProperty(string category, string propertyName, string displayName, string abstractWrapperPath, string description, bool isReadOnly, bool isNumber)
			{
				Category = category;
				PropertyName = propertyName;
				DisplayName = displayName;
				AbstractWrapperPath = abstractWrapperPath;
				Description = description;
				IsReadOnly = isReadOnly;
				IsNumber = isNumber;
			}

			public string Category { get; }

			public string PropertyName { get; }

			public string DisplayName { get; }

			public string AbstractWrapperPath { get; }

			public string Description { get; }

			public bool IsReadOnly { get; }

			public bool IsNumber { get; }
		}
	}
}
