namespace SyneLin.Common.Parameters
{
	/// <summary>Links a parameter (by its key) to a property of a model item.</summary>
	public class ParameterModelLink
	{
		public int Id { get; set; }

		/// <summary>Key of the linked parameter in the connection's parameters.</summary>
		public int ParameterId { get; set; }

		/// <summary>Identifier of the model property the parameter drives.</summary>
		public string PropertyId { get; set; }

		/// <summary>Copies the data of <paramref name="from"/> onto <paramref name="to"/>.</summary>
		public static void Copy(ParameterModelLink from, ParameterModelLink to)
		{
			to.Id = from.Id;
			to.ParameterId = from.ParameterId;
			to.PropertyId = from.PropertyId;
		}
	}
}
