using System.Globalization;
using System.Resources;

namespace DRDModeler.Properties
{
	/// <summary>
	/// Strongly typed access to the Resources resource strings: each property reads its key from the
	/// resources for <see cref="Culture"/>.
	/// </summary>
	public class Resources
	{
		private static ResourceManager resourceManager;

		public static ResourceManager ResourceManager => resourceManager ??= new ResourceManager("DRDModeler.Properties.Resources", typeof(Resources).Assembly);

		public static CultureInfo Culture { get; set; }

		public static string AppLoad => ResourceManager.GetString(nameof(AppLoad), Culture);

		public static string Bond => ResourceManager.GetString(nameof(Bond), Culture);

		public static string BondModelCheck => ResourceManager.GetString(nameof(BondModelCheck), Culture);

		public static string Concrete => ResourceManager.GetString(nameof(Concrete), Culture);

		public static string ConcreteInTension => ResourceManager.GetString(nameof(ConcreteInTension), Culture);

		public static string CrackWidthTensionPlaces => ResourceManager.GetString(nameof(CrackWidthTensionPlaces), Culture);

		public static string DRDNotCalculated => ResourceManager.GetString(nameof(DRDNotCalculated), Culture);

		public static string DRDNotCalculatedArea => ResourceManager.GetString(nameof(DRDNotCalculatedArea), Culture);

		public static string DRDNotCalculatedDesign => ResourceManager.GetString(nameof(DRDNotCalculatedDesign), Culture);

		public static string DRDNotCalculatedTopo => ResourceManager.GetString(nameof(DRDNotCalculatedTopo), Culture);

		public static string NotAvailableResults => ResourceManager.GetString(nameof(NotAvailableResults), Culture);

		public static string NotOK => ResourceManager.GetString(nameof(NotOK), Culture);

		public static string OK => ResourceManager.GetString(nameof(OK), Culture);

		public static string Reinforcement => ResourceManager.GetString(nameof(Reinforcement), Culture);

		public static string SelfModificationFailed => ResourceManager.GetString(nameof(SelfModificationFailed), Culture);

		public static string Tendons => ResourceManager.GetString(nameof(Tendons), Culture);

		public static string UlsStrengthConcrete => ResourceManager.GetString(nameof(UlsStrengthConcrete), Culture);

		public static string UlsStrengthReinforcement => ResourceManager.GetString(nameof(UlsStrengthReinforcement), Culture);

		public static string UlsStrengthTendon => ResourceManager.GetString(nameof(UlsStrengthTendon), Culture);

		public static string ValuePresentedFor => ResourceManager.GetString(nameof(ValuePresentedFor), Culture);

		public static string ValuePresentedForSelected => ResourceManager.GetString(nameof(ValuePresentedForSelected), Culture);
	}
}
