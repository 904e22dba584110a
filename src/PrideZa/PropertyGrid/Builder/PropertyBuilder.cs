using System;
using System.Collections.Generic;

namespace PrideZa.PropertyGrid.Builder
{
	/// <summary>
	/// The description of one property of the grid of an object of type T, whatever its value type.
	/// </summary>
	public abstract class PropertyBuilder<T> : PropertyConfiguration<T>
	{
		private readonly Dictionary<object, Func<object>> parameters = new Dictionary<object, Func<object>>();
		private readonly List<(Func<T, bool> IsValid, Func<T, string> Message, bool IsError)> rules = new List<(Func<T, bool>, Func<T, string>, bool)>();

		public string Path { get; protected set; }

		public Group Group { get; protected set; }

		/// <summary>The unit the value is shown in; null with HasUnit set means the unit of the property's own kind of quantity.</summary>
		public object Unit { get; protected set; }

		public bool HasUnit { get; protected set; }

		/// <summary>The control the row is shown with; null for the default control of the value type.</summary>
		public object ControlId { get; protected set; }

		public IReadOnlyDictionary<object, Func<object>> Parameters => this.parameters;

		/// <summary>The path of the property whose change makes the grid ask <see cref="IsHidden"/> again; null when none is set.</summary>
		public string HiddenDependsOn { get; private set; }

		private Func<T, bool> hiddenWhen;

		/// <summary>Whether the row is hidden for the object.</summary>
		public bool IsHidden(T target)
		{
			return this.hiddenWhen != null && this.hiddenWhen(target);
		}

		/// <summary>Hides the row while the condition holds; the grid asks again when the property at <paramref name="dependsOn"/> changes.</summary>
		public void SetHiddenWhen(Func<T, bool> isHidden, string dependsOn)
		{
			this.hiddenWhen = isHidden;
			this.HiddenDependsOn = dependsOn;
		}

		/// <summary>The value of the property on the object.</summary>
		public abstract object GetValue(T target);

		/// <summary>
		/// The object with the value written: what a setter returning the object gives (a new copy
		/// of an immutable object), else the object itself, written in place when it can be.
		/// </summary>
		public abstract T WithValue(T target, object value);

		/// <summary>Writes the value to the object; false when the property can't be written.</summary>
		public abstract bool SetValue(T target, object value);

		/// <summary>Adds a check of the object's value of the property; IsError false makes a failure a warning.</summary>
		public void AddValidation(Func<T, bool> isValid, Func<T, string> message, bool isError = true)
		{
			this.rules.Add((isValid, message, isError));
		}

		/// <summary>The messages of the checks the object fails.</summary>
		public IEnumerable<(string Message, bool IsError)> Validate(T target)
		{
			foreach (var rule in this.rules)
			{
				if (!rule.IsValid(target))
				{
					yield return (rule.Message(target), rule.IsError);
				}
			}
		}

		/// <summary>Sets the unit the value is shown in.</summary>
		public void SetUnit(object unit)
		{
			this.HasUnit = true;
			this.Unit = unit;
		}

		protected void SetParameter(object key, Func<object> value)
		{
			this.parameters[key] = value;
		}
	}
}
