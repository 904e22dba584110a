namespace PrideZa.Diagnostics
{
	/// <summary>
	/// One usage event sent to the analytics log: the category it belongs to, its name, the action
	/// the user took, a label giving detail, and a numeric value (0 when there is none).
	/// </summary>
	public class EventInformation
	{
		public EventInformation(string category, string name, string action, string label, int value = 0)
		{
			Category = category;
			Name = name;
			Action = action;
			Label = label;
			Value = value;
		}

		public string Category { get; }

		public string Name { get; }

		public string Action { get; }

		public string Label { get; }

		public int Value { get; }
	}
}
