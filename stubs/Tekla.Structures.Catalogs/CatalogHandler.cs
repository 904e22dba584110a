// Stands in for the Tekla Structures API's catalogs of materials, rebars and bolts (host program's
// API, not rebuilt): plain lists a test fills, read through the handler's enumerators.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Tekla.Structures.Catalogs
{
    public class CatalogHandler
    {
        public static List<MaterialItem> Materials { get; } = new List<MaterialItem>();

        public static List<RebarItem> Rebars { get; } = new List<RebarItem>();

        public static List<BoltItem> Bolts { get; } = new List<BoltItem>();

        /// <summary>Whether the program with its catalogs is running.</summary>
        public static bool Connected { get; set; } = true;

        public bool GetConnectionStatus() => Connected;

        public MaterialItemEnumerator GetMaterialItems() => new MaterialItemEnumerator(Materials);

        public RebarItemEnumerator GetRebarItems() => new RebarItemEnumerator(Rebars);

        public BoltItemEnumerator GetBoltItemEnumerator() => new BoltItemEnumerator(Bolts);
    }

    public class MaterialItem
    {
        public enum MaterialItemTypeEnum
        {
            MATERIAL_STEEL,
            MATERIAL_CONCRETE,
            MATERIAL_REBAR,
            MATERIAL_TIMBER,
            MATERIAL_MISC,
        }

        public string MaterialName { get; set; } = string.Empty;

        /// <summary>The grade the material stands for, e.g. "B500B" for a rebar material.</summary>
        public string MaterialSpecification { get; set; } = string.Empty;

        public MaterialItemTypeEnum Type { get; set; }

        public MaterialItemTypeEnum MaterialType { get => Type; set => Type = value; }

        public MaterialItemTypeEnum MaterialItemType { get => Type; set => Type = value; }

        public double ModulusOfElasticity { get; set; }

        public double PoissonsRatio { get; set; }

        /// <summary>Reads the material of that name from the catalog into this item.</summary>
        public bool Select(string name)
        {
            MaterialItem found = CatalogHandler.Materials.FirstOrDefault(m => m.MaterialName == name);
            if (found == null)
            {
                return false;
            }

            MaterialName = found.MaterialName;
            MaterialSpecification = found.MaterialSpecification;
            Type = found.Type;
            ModulusOfElasticity = found.ModulusOfElasticity;
            PoissonsRatio = found.PoissonsRatio;
            return true;
        }
    }

    public class RebarItem
    {
        public string Name { get; set; } = string.Empty;

        /// <summary>The catalog page (rebar standard) the item is on.</summary>
        public string ParentCatalogPage { get; set; } = string.Empty;

        public string Grade { get; set; } = string.Empty;

        public string Size { get; set; } = string.Empty;

        public double ActualDiameter { get; set; }

        public double NominalDiameter { get; set; }
    }

    public class BoltItem
    {
        public string Name { get; set; } = string.Empty;

        public string Standard { get; set; } = string.Empty;

        public double Size { get; set; }
    }

    /// <summary>Walks a catalog list (Current after MoveNext).</summary>
    public abstract class CatalogEnumerator<T> : IEnumerator
        where T : class
    {
        private readonly List<T> items;
        private int index = -1;

        protected CatalogEnumerator(IEnumerable<T> items)
        {
            this.items = items.ToList();
        }

        public T Current => index >= 0 && index < items.Count ? items[index] : null;

        object IEnumerator.Current => Current;

        public int GetSize() => items.Count;

        public bool MoveNext() => ++index < items.Count;

        public void Reset() => index = -1;
    }

    public class MaterialItemEnumerator : CatalogEnumerator<MaterialItem>
    {
        public MaterialItemEnumerator(IEnumerable<MaterialItem> items)
            : base(items)
        {
        }
    }

    public class RebarItemEnumerator : CatalogEnumerator<RebarItem>
    {
        public RebarItemEnumerator(IEnumerable<RebarItem> items)
            : base(items)
        {
        }
    }

    public class BoltItemEnumerator : CatalogEnumerator<BoltItem>
    {
        public BoltItemEnumerator(IEnumerable<BoltItem> items)
            : base(items)
        {
        }
    }
}
