namespace SyneLin.OpenModel.Message
{
	/// <summary>
	/// Creates the messages about objects of the open model.
	/// </summary>
	public static class ObjectMsg
	{
		/// <summary>The message of this number about a property of an object of the open model.</summary>
		public static OpenMessage CreateObjectMsg(MessageNumber number, OpenObject openObject, string propertyName, string value = null)
		{
			return new OpenMessage(number, openObject, propertyName, value);
		}

		/// <summary>The message of this number about a property of an object given by its type name, holding an inner message.</summary>
		public static OpenMessage CreateObjectMsg(MessageNumber number, string openObjName, string propertyName, string value, OpenMessage innerMessage)
		{
			return new OpenMessage
			{
				Id = number,
				OpenObjName = openObjName,
				PropertyName = propertyName,
				Value = value,
				Item = innerMessage,
			};
		}
	}
}
