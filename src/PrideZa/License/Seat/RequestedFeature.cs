/*
 * Wraps an IFeature and adds this session's availability, request flag and seat counts to it, for
 * display or editing through property-change notifications. Id, Type, FeatureName and Modules read
 * straight through to the wrapped feature. Requested, MaxSeatNumber and CurrentlyUsedSeatNumber
 * raise PropertyChanged on every set, even when the value does not change, while Available is
 * fixed once constructed.
 */
using System.ComponentModel;

namespace PrideZa.License.Seat
{
	internal class RequestedFeature : IRequestedFeature
	{
		/// <summary>
		/// The wrapped feature; the identity properties read it on each access rather than copying
		/// its values.
		/// </summary>
		private IFeature feature;
		private bool available;
		private bool requested;
		private int maxSeatNumber;
		private int currentlyUsedSeatNumber;

		public FeatureId Id { get { return this.feature.Id; } }

		public FeatureType Type { get { return this.feature.Type; } }

		public string FeatureName { get { return this.feature.FeatureName; } }

		public int[] Modules { get { return this.feature.Modules; } }

		public bool CanBeReserved { get { return true; } }

		public bool Available { get { return this.available; } }

		public bool Requested { get { return this.requested; } set { this.requested = value; this.OnPropertyChanged("Requested"); } }

		public event PropertyChangedEventHandler? PropertyChanged;

		public int MaxSeatNumber { get { return this.maxSeatNumber; } set { this.maxSeatNumber = value; this.OnPropertyChanged("MaxSeatNumber"); } }

		public int CurrentlyUsedSeatNumber { get { return this.currentlyUsedSeatNumber; } set { this.currentlyUsedSeatNumber = value; this.OnPropertyChanged("CurrentlyUsedSeatNumber"); } }

		public RequestedFeature(IFeature feature, bool available, bool requested, int maxSeatNumber, int currentlyUsedSeatNumber)
		{
			this.feature = feature;

			this.available = available;
			this.requested = requested;
			this.maxSeatNumber = maxSeatNumber;
			this.currentlyUsedSeatNumber = currentlyUsedSeatNumber;
		}

		/// <summary>
		/// Builds a Feature from the bare id so the feature can be created without an IFeature
		/// instance.
		/// </summary>
		public RequestedFeature(FeatureId id, bool available, bool requested, int maxSeatNumber, int currentlyUsedSeatNumber) : this(new Feature(id), available, requested, maxSeatNumber, currentlyUsedSeatNumber)
		{

		}

		protected void OnPropertyChanged(string name)
		{
			// Copies the delegate to a local first, so a subscriber removed between the null check
			// and the call cannot cause a null invocation.
			PropertyChangedEventHandler? handler = this.PropertyChanged;
			handler?.Invoke((object)this!, new PropertyChangedEventArgs(name));
		}
	}
}
