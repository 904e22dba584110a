namespace PrideZa.BimApiLink.BimApi
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel.Geometry2D;
	using SyneLin.OpenModel.Geometry3D;

	/// <summary>
	/// A plate that cuts an opening into the parts it meets; settings for the design tool are kept
	/// as named properties.
	/// </summary>
	public class IdeaNegativePlate : IdeaPersistentObject<IIdeaNegativePlate>, IIdeaNegativePlate
	{
		private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public IdeaNegativePlate(Identifier<IIdeaNegativePlate> identifier)
			: base(identifier)
		{
		}

		public IdeaNegativePlate(string id)
			: base(id)
		{
		}

		public double Thickness { get; set; }

		public virtual IIdeaMaterial Material { get; set; }

		public virtual IIdeaNode Origin { get; set; }

		public CoordSystem LocalCoordinateSystem { get; set; }

		public Region2D Geometry { get; set; }

		/// <summary>Sets (or replaces) the property stored under the key.</summary>
		public void SetProperty(string key, object value)
		{
			properties[key] = value;
		}
	}
}
