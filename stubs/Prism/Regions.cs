// Stands in for Prism's regions (Prism.Regions): named regions that take views, and a region
// manager that keeps the regions and puts the views registered for a region into it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]

namespace Prism.Regions
{
    public interface IRegion
    {
        string Name { get; set; }

        void Add(object view);
    }

    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);
    }

    public class RegionManager : IRegionManager
    {
        private readonly Dictionary<string, List<Type>> _registeredViews = new Dictionary<string, List<Type>>();
        private readonly RegionCollection _regions;
        private readonly Func<Type, object> _createView;

        /// <summary>Views are made by their parameterless constructor.</summary>
        public RegionManager() : this(Activator.CreateInstance) { }

        private RegionManager(Func<Type, object> createView)
        {
            _createView = createView;
            _regions = new RegionCollection(this);
        }

        /// <summary>A region manager whose views are made by the given factory (the container).</summary>
        public static RegionManager WithContainer(Func<Type, object> createView) => new RegionManager(createView);

        public IRegionCollection Regions => _regions;

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            if (!_registeredViews.TryGetValue(regionName, out List<Type> types))
                _registeredViews[regionName] = types = new List<Type>();
            types.Add(viewType);
            IRegion region = _regions.Find(regionName);
            region?.Add(_createView(viewType));
            return this;
        }

        private void OnRegionAdded(IRegion region)
        {
            if (_registeredViews.TryGetValue(region.Name, out List<Type> types))
                foreach (Type type in types)
                    region.Add(_createView(type));
        }

        private sealed class RegionCollection : IRegionCollection
        {
            private readonly RegionManager _owner;
            private readonly List<IRegion> _regions = new List<IRegion>();

            public RegionCollection(RegionManager owner) => _owner = owner;

            public IRegion this[string regionName]
                => Find(regionName) ?? throw new KeyNotFoundException($"The region '{regionName}' is not in the region manager.");

            public IRegion Find(string regionName) => _regions.FirstOrDefault(r => r.Name == regionName);

            public void Add(IRegion region)
            {
                if (region == null) throw new ArgumentNullException(nameof(region));
                if (string.IsNullOrEmpty(region.Name)) throw new InvalidOperationException("A region needs a name.");
                if (Find(region.Name) != null) throw new ArgumentException($"The region '{region.Name}' is in the region manager already.");
                _regions.Add(region);
                _owner.OnRegionAdded(region);
            }
        }
    }
}
