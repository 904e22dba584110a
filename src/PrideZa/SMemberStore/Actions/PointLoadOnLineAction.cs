/*
 * Abstract load action base that stores a load case id and gives a short type label.
 */
using System;
using System.Linq;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	public abstract class PointLoadOnLineAction : LoadAction
	{
		internal int LoadCaseId { get; }

		protected PointLoadOnLineAction(int loadCaseId)
		{
			this.LoadCaseId = loadCaseId;
		}

		/// <summary>
		/// Joins the last dot-separated segment of the declaring type's name with that of this
		/// type's name; a non-nested subclass has no declaring type, so the prefix is Unknown.
		/// </summary>
		public override string ToString()
		{
			string extenalType = GetType()?.DeclaringType?.ToString() ?? "Unknown";
			string type = GetType()?.ToString() ?? "Unknown";
			type = type.Split('.').Last();
			extenalType = extenalType.Split('.').Last();

			return $"{extenalType}.{type}";
		}
	}
}
