using System.Globalization;
using System.Resources;

namespace ConModeler.Properties
{
	/// <summary>
	/// Strongly typed access to the CheckResultDetails resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class CheckResultDetails
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("ConModeler.Properties.CheckResultDetails", typeof(CheckResultDetails).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string kbTheta => ResourceManager.GetString(nameof(kbTheta), Culture);

		public static string kwTheta => ResourceManager.GetString(nameof(kwTheta), Culture);
	}
}
