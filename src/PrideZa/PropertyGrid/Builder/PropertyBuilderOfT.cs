using System;
using System.Linq.Expressions;
using System.Reflection;
using SyneLin.Common;

namespace PrideZa.PropertyGrid.Builder
{
	/// <summary>
	/// The description of one property of type TProperty of the grid of an object of type T, set
	/// up fluently.
	/// </summary>
	public class PropertyBuilder<T, TProperty> : PropertyBuilder<T>
	{
		private readonly Func<T, TProperty> getter;
		private Action<T, TProperty> setter;
		private Func<T, TProperty, T> replacer;

		/// <summary>A property read by the function and known by the key; it is written only through a setter given later.</summary>
		public PropertyBuilder(string key, Func<T, TProperty> getter)
		{
			this.getter = getter;
			this.Path = key;
		}

		public PropertyBuilder(Expression<Func<T, TProperty>> property)
		{
			this.getter = property.Compile();
			if (property.Body is MemberExpression member)
			{
				this.Path = MemberPath(member);
				this.setter = CreateSetter(property, member);
			}
			else
			{
				this.Path = property.Body.ToString();
			}
		}

		public override object GetValue(T target)
		{
			return this.getter(target);
		}

		public override T WithValue(T target, object value)
		{
			if (this.replacer != null)
			{
				return this.replacer(target, (TProperty)value);
			}

			this.SetValue(target, value);
			return target;
		}

		public override bool SetValue(T target, object value)
		{
			if (this.setter == null)
			{
				return false;
			}

			this.setter(target, (TProperty)value);
			return true;
		}

		public PropertyBuilder<T, TProperty> WithGroup(Group group)
		{
			this.Group = group;
			return this;
		}

		public new PropertyBuilder<T, TProperty> WithName(Func<string> name)
		{
			this.Name = name;
			return this;
		}

		public PropertyBuilder<T, TProperty> WithName(string name)
		{
			return this.WithName(() => name);
		}

		public new PropertyBuilder<T, TProperty> WithTooltip(Func<string> tooltip)
		{
			this.Tooltip = tooltip;
			return this;
		}

		public PropertyBuilder<T, TProperty> WithTooltip(string tooltip)
		{
			return this.WithTooltip(() => tooltip);
		}

		/// <summary>Shows the value in the unit set up for the property's own kind of quantity.</summary>
		public PropertyBuilder<T, TProperty> WithUnit()
		{
			this.SetUnit(null);
			return this;
		}

		public PropertyBuilder<T, TProperty> WithUnit(TypeUnit unit)
		{
			this.SetUnit(unit);
			return this;
		}

		public PropertyBuilder<T, TProperty> WithControlId(object controlId)
		{
			this.ControlId = controlId;
			return this;
		}

		public PropertyBuilder<T, TProperty> WithParameter(object key, Func<object> value)
		{
			this.SetParameter(key, value);
			return this;
		}

		/// <summary>Writes the value through the given action instead of the property itself.</summary>
		public PropertyBuilder<T, TProperty> WithSetter(Action<T, TProperty> setter)
		{
			this.setter = setter;
			this.replacer = null;
			return this;
		}

		/// <summary>
		/// Writes the value through the given function, which returns the object with the value
		/// written (a new copy of an immutable object); see <see cref="PropertyBuilder{T}.WithValue"/>.
		/// </summary>
		public PropertyBuilder<T, TProperty> WithSetter(Func<T, TProperty, T> setter)
		{
			this.replacer = setter;
			this.setter = null;
			return this;
		}

		private static string MemberPath(MemberExpression member)
		{
			string path = member.Member.Name;
			while (member.Expression is MemberExpression parent)
			{
				path = parent.Member.Name + "." + path;
				member = parent;
			}

			return path;
		}

		private static Action<T, TProperty> CreateSetter(Expression<Func<T, TProperty>> property, MemberExpression member)
		{
			bool writable = member.Member is PropertyInfo info ? info.CanWrite : member.Member is FieldInfo field && !field.IsInitOnly;
			if (!writable)
			{
				return null;
			}

			ParameterExpression value = Expression.Parameter(typeof(TProperty), "value");
			return Expression.Lambda<Action<T, TProperty>>(Expression.Assign(member, value), property.Parameters[0], value).Compile();
		}
	}
}
