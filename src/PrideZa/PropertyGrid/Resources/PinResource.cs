/*
 * Builds the property grid for pin objects. Setup adds a pin group with diameter, hole diameter
 * and pin cap properties, then a material group whose selector is filtered to steel. The
 * initialize and values-set hooks both call Mutate, which sets the read-only parameter through
 * ModifyAll based on whether any selected pin is a default pin.
 */
namespace PrideZa.PropertyGrid.Resources
{
	using SyneLin.Common;
	using SyneLin.WsLibCssService;
	using PrideZa.PropertyGrid.Builder;
	using PrideZa.PropertyGrid.Common;
	using PrideZa.PropertyGrid.Creator;
	using PrideZa.PropertyGrid.Mutators;
	using PrideZa.PropertyGrid.Toolkit;
	using PropertyGrid.DescriptionTemplates;
	using System.Linq;
	using GALVENO.StructModel.Libraries.Material;
	using PrideZa.PropertyGrid.Toolkit.Validators;
	using PrideZa.PropertyGrid.Toolkit.Units;

	internal class PinResource : AbstractResource<IPin>
	{
		private static readonly string PinId = "pin";
		private static readonly string MaterialGroupId = "pin_material";

		public override void Setup(PGBuilder<IPin> builder, IPropertyGridRepository repository)
		{
			// Both hooks are enabled here; their overrides further down return the same output
			// from Mutate.
			this.EnableInitialize(repository);
			this.EnableValuesSetMutator(repository);

			var pinGroup = builder.AddGroup(PinId).WithName(() => Localization.Pin_propertiesSpecific_Properties_specific_to_Pin);

			// Length values use ShouldBePositive, so zero or negative input fails validation.
			builder.AddProperty(x => x.Diameter)
				.WithGroup(pinGroup)
				.WithName(() => Localization.BoltAssemblyDescription_Diameter_Diameter)
				.WithTooltip(() => Localization.BoltAssemblyDescription_Diameter_Diameter)
				.WithUnit(TypeUnit.Length)
				.ShouldBePositive();

			builder.AddProperty(x => x.HoleDiameter)
				.WithGroup(pinGroup)
				.WithName(() => Localization.PinDescription_HoleDiameter)
				.WithTooltip(() => Localization.PinDescription_HoleDiameter)
				.WithUnit(TypeUnit.Length)
				.ShouldBePositive();

			// Nothing here ties the cap diameter and thickness properties to this flag.
			builder.AddProperty(x => x.HasPinCap)
				.WithGroup(pinGroup)
				.WithName(() => Localization.PinDescription_PinCap)
				.WithTooltip(() => Localization.PinDescription_PinCap);

            builder.AddProperty(x => x.PinCapDiameter)
				.WithGroup(pinGroup)
				.WithName(() => Localization.PinDescription_PinCapDiameter)
				.WithTooltip(() => Localization.PinDescription_PinCapDiameter)
				.WithUnit(TypeUnit.Length)
				.ShouldBePositive();

            builder.AddProperty(x => x.PinCapThickness)
				.WithGroup(pinGroup)
				.WithName(() => Localization.PinDescription_PinCapThickness)
				.WithTooltip(() => Localization.PinDescription_PinCapThickness)
				.WithUnit(TypeUnit.Length)
				.ShouldBePositive();

			this.AddMaterialGroup(builder);
		}

		private void AddMaterialGroup(PGBuilder<IPin> builder)
		{
			// The name is passed as a value rather than a lambda, so the localized text is read
			// once, when Setup runs.
			var materialGroup = builder.AddGroup(MaterialGroupId)
				.WithName(Localization.Material);

			builder.AddProperty(x => x.PinMaterial)
				.WithControlId(PGIdentifiers.MaterialSelector)
				.WithParameter(PGIdentifiers.MaterialFilter, () => MaterialType.Steel)
				.WithGroup(materialGroup)
				.WithName(Localization.Material);
		}

		protected override IPropertyMutatorOutput MutateOnInitialize(IPropertyServiceContext context)
		{
			return this.Mutate(context);
		}

		protected override IPropertyMutatorOutput MutateOnValuesSet(IPropertyServiceContext context)
		{
			return this.Mutate(context);
		}

		private IPropertyMutatorOutput Mutate(IPropertyServiceContext context)
		{
			// With three pins selected and one of them default, Any returns true and the whole
			// selection becomes read-only; an empty selection yields false.
			bool isDefaultPin = context.GetObjects<IPin>().Any(x => x.IsDefaultPin);
			PropertyMutatorOutput mutator = new PropertyMutatorOutput();
			// The flag is passed whether true or false, so the editable state is also stated
			// explicitly.
			mutator.ModifyAll(PropertyParameter.IsReadOnly, isDefaultPin);

			return mutator;
		}
	}
}
