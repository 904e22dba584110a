/*
 * Pairs a wrapped feature's identity (Id, Type, FeatureName, Modules, all forwarded to it) with
 * its own availability, request flag and seat counts. The Requested, MaxSeatNumber and
 * CurrentlyUsedSeatNumber setters raise PropertyChanged on every assignment, even when the value
 * is unchanged. The constructor writes the backing fields directly, so building an instance raises
 * no events.
 */
using System;
using System.ComponentModel;
using PrideZa.License.Seat;

namespace Licensing
{
	internal class RequestedFeature : IRequestedFeature, IFeature, INotifyPropertyChanged
	{
		private readonly IFeature feature;
		private bool requested;
		private int maxSeatNumber;
		private int currentlyUsedSeatNumber;

		public FeatureId Id => feature.Id;
		public FeatureType Type => feature.Type;
		public string FeatureName => feature.FeatureName;
		public int[] Modules => feature.Modules;
		/// <summary>
		/// Reports true for every instance, whatever the wrapped feature would report.
		/// </summary>
		public bool CanBeReserved => true;
		/// <summary>
		/// Only the constructor sets it, and no change event is raised for it.
		/// </summary>
		public bool Available { get; private set; }
		public bool Requested
		{
			get
			{
				return requested;
			}
			set
			{
				requested = value;
				OnPropertyChanged(nameof(Requested));
			}
		}
		public event PropertyChangedEventHandler PropertyChanged;
		public int MaxSeatNumber
		{
			get
			{
				return maxSeatNumber;
			}
			set
			{
				maxSeatNumber = value;
				OnPropertyChanged(nameof(MaxSeatNumber));
			}
		}
		public int CurrentlyUsedSeatNumber
		{
			get
			{
				return currentlyUsedSeatNumber;
			}

			set
			{
				currentlyUsedSeatNumber = value;
				OnPropertyChanged(nameof(CurrentlyUsedSeatNumber));
			}
		}

		protected void OnPropertyChanged(string propertyName)
		{
			// The local copy keeps the null check and the call on the same delegate even if
			// handlers change meanwhile.
			PropertyChangedEventHandler handler = PropertyChanged;

			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public RequestedFeature(IFeature feature, bool available, bool requested, int maxSeatNumber, int currentlyUsedSeatNumber)
		{
			this.feature = feature;
			Available = available;
			this.requested = requested;
			this.maxSeatNumber = maxSeatNumber;
			this.currentlyUsedSeatNumber = currentlyUsedSeatNumber;
		}

		public RequestedFeature(FeatureId featureId, bool available, bool requested, int maxSeatNumber, int currentlyUsedSeatNumber)
			: this(new Feature(featureId), available, requested, maxSeatNumber, currentlyUsedSeatNumber)
		{
		}
	}
}
