using System.Globalization;
using System.Resources;

namespace PrideZa.Connections.Report.Properties
{
	/// <summary>
	/// Strongly typed access to the ConnectionChecksHtmlResources resource strings: each property reads
	/// its key from the resources for <see cref="Culture"/>.
	/// </summary>
	public class ConnectionChecksHtmlResources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("PrideZa.Connections.Report.Properties.ConnectionChecksHtmlResources", typeof(ConnectionChecksHtmlResources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string BendingMoment => ResourceManager.GetString(nameof(BendingMoment), Culture);

		public static string BoltShearForce => ResourceManager.GetString(nameof(BoltShearForce), Culture);

		public static string BoltShearForcePre => ResourceManager.GetString(nameof(BoltShearForcePre), Culture);

		public static string BoltSlipResistanceAISC => ResourceManager.GetString(nameof(BoltSlipResistanceAISC), Culture);

		public static string BoltTensionForce => ResourceManager.GetString(nameof(BoltTensionForce), Culture);

		public static string BoltTensionResistanceAISC => ResourceManager.GetString(nameof(BoltTensionResistanceAISC), Culture);

		public static string Detailing => ResourceManager.GetString(nameof(Detailing), Culture);

		public static string FrictionCoefficientPbolt => ResourceManager.GetString(nameof(FrictionCoefficientPbolt), Culture);

		public static string GradeCaption => ResourceManager.GetString(nameof(GradeCaption), Culture);

		public static string Item => ResourceManager.GetString(nameof(Item), Culture);

		public static string Loads => ResourceManager.GetString(nameof(Loads), Culture);

		public static string Slip => ResourceManager.GetString(nameof(Slip), Culture);

		public static string Status => ResourceManager.GetString(nameof(Status), Culture);

		public static string Tension => ResourceManager.GetString(nameof(Tension), Culture);

		public static string Utilization => ResourceManager.GetString(nameof(Utilization), Culture);

		public static string UtilizationShear => ResourceManager.GetString(nameof(UtilizationShear), Culture);

		public static string UtilizationTens => ResourceManager.GetString(nameof(UtilizationTens), Culture);

		public static string UtilizationTensShearConcrete => ResourceManager.GetString(nameof(UtilizationTensShearConcrete), Culture);

		public static string UtilizationTensShearSteel => ResourceManager.GetString(nameof(UtilizationTensShearSteel), Culture);

		public static string UtilizationTensShearUTTS => ResourceManager.GetString(nameof(UtilizationTensShearUTTS), Culture);
	}
}
