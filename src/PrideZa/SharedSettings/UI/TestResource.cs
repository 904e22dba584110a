/*
 * Declares two settings data types and tells the property grid how to show each one. In each
 * resource's Setup, a group is created on the builder first, and properties are then registered by
 * lambda selector. Each property gets a display name, a Section parameter supplied as a lambda,
 * and optionally the group. The group object returned by AddGroup is kept in a local so that
 * several properties can join the same group.
 */
using PrideZa.PropertyGrid;
using PrideZa.PropertyGrid.Builder;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Creator;
using PrideZa.SharedSettings.Models;


namespace PrideZa.SharedSettings.UI
{
    /// <summary>
    /// Root data type with a name and a numeric code; LanguageViewModel loads it through
    /// ISettings&lt;Language&gt;.
    /// </summary>
    public class Language : IRoot
    {
        public string Name { get; set; }
        public int Code { get; set; }
    }

    /// <summary>
    /// Describes how Language's two properties appear in the grid.
    /// </summary>
    public class TestResource : IPropertyGridResource<Language>
    {
        public void Setup(PGBuilder<Language> builder, IPropertyGridRepository repository)
        {
            // The group is created before the properties so that WithGroup can refer to it;
            // "shared" is its key, and WithName sets the separate label shown to the user.
            var sharedGroup = builder.AddGroup("shared").WithName("Shared among applications PH");
            builder.AddProperty(x => x.Name)
                .WithName("Name PH")
                .WithParameter(Parameters.Section, () => "Operation defaults")
                .WithGroup(sharedGroup);
            // Code gets the same section as Name but no WithGroup call, so unlike Name it is not
            // placed in the shared group.
            builder.AddProperty(x => x.Code)
                .WithName("Code PH")
                .WithParameter(Parameters.Section, () => "Operation defaults");
        }
    }

    /// <summary>
    /// Root data type loaded by EUViewModel and laid out by ENResource; every value is a string
    /// except the three int members.
    /// </summary>
    public class EUData : IRoot
    {
        public string SteelGrade { get; set; }
        public string BoltAssembly { get; set; }
        public string WeldGrade { get; set; }
        public string ConcreteGrade { get; set; }
        public string Reinforcement { get; set; }
        public string Prestressing { get; set; }
        public int CalculatedVolumeLevels { get; set; }
        public int MultiplierOfDefaultMeshSize { get; set; }
        public int ConcreteCover { get; set; }

        public string CalculateCost { get; set; }
        public string CurrencyUnitSymbol { get; set; }
    }

    public class ENResource : IPropertyGridResource<EUData>
    {
        public void Setup(PGBuilder<EUData> builder, IPropertyGridRepository repository)
        {
            // Every property registered below joins this one group, whatever section it is in.
            var euGroup = builder.AddGroup("EU resources").WithName("EU example values");
            builder.AddProperty(x => x.SteelGrade)
                .WithName("Steel grade")
                .WithParameter(Parameters.Section, () => "Operation defaults")
                .WithGroup(euGroup);
            builder.AddProperty(x => x.BoltAssembly)
                .WithName("Bolt asssembly")
                .WithParameter(Parameters.Section, () => "Operation defaults")
                .WithGroup(euGroup);
            builder.AddProperty(x => x.WeldGrade)
                .WithName("Weld grade")
                .WithParameter(Parameters.Section, () => "Operation defaults")
                .WithGroup(euGroup);
            builder.AddProperty(x => x.ConcreteGrade)
                .WithName("Concrete grade")
                .WithParameter(Parameters.Section, () => "Operation defaults")
                .WithGroup(euGroup);
            builder.AddProperty(x => x.Reinforcement)
                .WithName("Reinforcement")
                .WithParameter(Parameters.Section, () => "Operation defaults")
                .WithGroup(euGroup);
            builder.AddProperty(x => x.Prestressing)
                .WithName("Prestressing")
                .WithParameter(Parameters.Section, () => "Operation defaults")
                .WithGroup(euGroup);
            // Not every property uses "Operation defaults": this one goes under "Typology
            // options", the next one under "Mesh", and the last two under "User preferences".
            builder.AddProperty(x => x.CalculatedVolumeLevels)
                .WithName("Calculated volume levels")
                .WithParameter(Parameters.Section, () => "Typology options")
                .WithGroup(euGroup);
            builder.AddProperty(x => x.MultiplierOfDefaultMeshSize)
                .WithName("Multiplier of the default mesh size [-]")
                .WithParameter(Parameters.Section, () => "Mesh")
                .WithGroup(euGroup);
            builder.AddProperty(x => x.ConcreteCover)
                .WithName("Concrete cover")
                .WithParameter(Parameters.Section, () => "Operation defaults")
                .WithGroup(euGroup);
            builder.AddProperty(x => x.CalculateCost)
                .WithName("Calculate cost")
                .WithParameter(Parameters.Section, () => "User preferences")
                .WithGroup(euGroup);
            builder.AddProperty(x => x.CurrencyUnitSymbol)
                .WithName("Currency unit symbol")
                .WithParameter(Parameters.Section, () => "User preferences")
                .WithGroup(euGroup);
        }
    }
}
