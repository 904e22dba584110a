// Stands in for Prism's regions (Prism.Regions): named regions that hold views, and a region
// manager that keeps the regions and puts registered views into them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Regions")]
[assembly: XmlnsDefinition("http://prismlibrary.com/", "Prism.Mvvm")]

namespace Prism.Regions
{
    public interface IRegion
    {
        string Name { get; set; }

        IEnumerable<object> Views { get; }

        void Add(object view);

        void Remove(object view);

        void Activate(object view);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        IRegionManager RegisterViewWithRegion(string regionName, Type viewType);
    }

    public class Region : IRegion
    {
        private readonly List<object> _views = new List<object>();

        public string Name { get; set; }

        public IEnumerable<object> Views => _views;

        public object ActiveView { get; private set; }

        public virtual void Add(object view)
        {
            if (_views.Contains(view)) throw new InvalidOperationException("The view is in the region already.");
            _views.Add(view);
        }

        public virtual void Remove(object view)
        {
            if (!_views.Remove(view)) throw new ArgumentException("The view is not in the region.");
            if (ReferenceEquals(ActiveView, view)) ActiveView = null;
        }

        public virtual void Activate(object view)
        {
            if (!_views.Contains(view)) throw new ArgumentException("The view is not in the region.");
            ActiveView = view;
        }
    }

    public class RegionManager : IRegionManager
    {
        private readonly Dictionary<string, List<Type>> _registeredViews = new Dictionary<string, List<Type>>();
        private readonly Func<Type, object> _createView;

        public RegionManager() : this(Activator.CreateInstance) { }

        /// <summary>Views are made by the given factory (the container), else by their parameterless constructor.</summary>
        internal RegionManager(Func<Type, object> createView)
        {
            _createView = createView;
            Regions = new RegionCollection(this);
        }

        public static RegionManager WithContainer(Func<Type, object> createView) => new RegionManager(createView);

        public IRegionCollection Regions { get; }

        public IRegionManager RegisterViewWithRegion(string regionName, Type viewType)
        {
            if (!_registeredViews.TryGetValue(regionName, out List<Type> types))
                _registeredViews[regionName] = types = new List<Type>();
            types.Add(viewType);
            if (Regions.ContainsRegionWithName(regionName))
                Regions[regionName].Add(_createView(viewType));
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
                => _regions.FirstOrDefault(r => r.Name == regionName) ?? throw new KeyNotFoundException($"The region '{regionName}' is not in the region manager.");

            public void Add(IRegion region)
            {
                if (region == null) throw new ArgumentNullException(nameof(region));
                if (string.IsNullOrEmpty(region.Name)) throw new InvalidOperationException("A region needs a name.");
                if (ContainsRegionWithName(region.Name)) throw new ArgumentException($"The region '{region.Name}' is in the region manager already.");
                _regions.Add(region);
                _owner.OnRegionAdded(region);
            }

            public bool Remove(string regionName) => _regions.RemoveAll(r => r.Name == regionName) > 0;

            public bool ContainsRegionWithName(string regionName) => _regions.Any(r => r.Name == regionName);

            public IEnumerator<IRegion> GetEnumerator() => _regions.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        }
    }
}
