using System;

namespace SyneLin.OpenModel.Message
{
    /// <summary>Messages made from their number.</summary>
    public static class MessageNumberExtensions
    {
        /// <summary>The message of this number about a property of an object of the open model.</summary>
        public static OpenMessage Create(this MessageNumber number, OpenObject openObject, string propertyName, string value, object item)
        {
            return new OpenMessage(number, openObject, propertyName, value, item);
        }
    }
}
