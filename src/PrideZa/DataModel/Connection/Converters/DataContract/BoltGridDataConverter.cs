/*
 * Builds a BoltGridData from a stored property set. It reads a bolt assembly command, four sets of
 * layer rows and two shear settings under fixed integer keys. It resolves the assembly through the
 * provider and maps each value to the entity's own types. Only ConvertFromLibData is public; the
 * two private helpers handle the row tables and the shear enum.
 */
using System;
using System.Linq;
using System.Collections.Immutable;
using ConModeler.ConnectionPlugIn;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using PrideZa.DataModel.Connection.Entities;

namespace PrideZa.DataModel.Connection.Converters.DataContract;

public static class BoltGridDataConverter
{
    public static BoltGridData ConvertFromLibData(LibItemData libData, IModelBoltAssemblyProvider boltAssemblyProvider)
    {
        _ = libData ?? throw new ArgumentNullException(nameof(libData));

        // When nothing is stored under this key, a default command is used, so the provider is
        // never handed null.
        var boltAssemblyOpCmd = libData.ReadObject<BoltAssemblyOpCmdProp>(401) ?? new BoltAssemblyOpCmdProp();
        var boltAssembly = boltAssemblyProvider.GetBoltAssembly(boltAssemblyOpCmd);

        var result = new BoltGridData
        {
            BoltAssembly = boltAssembly,
            TopLayers = ConvertNumberGroups(libData.ReadObject<NumberGroups>(404)),
            LeftLayers = ConvertNumberGroups(libData.ReadObject<NumberGroups>(409)),
            BottomLayers = ConvertNumberGroups(libData.ReadObject<NumberGroups>(425)),
            RightLayers = ConvertNumberGroups(libData.ReadObject<NumberGroups>(426)),
            ShearPlaneInThread = libData.ReadBool(422),
            ShearForceTransfer = ConvertShearTransfer(libData.ReadEnum<BoltShearType>(423)),
        };

        return result;
    }

    private static ComplexTypes.GridPositions? ConvertNumberGroups(NumberGroups? numberGroups)
    {
        // Each row becomes an immutable list of value/count pairs. For example, a row holding 60
        // repeated 3 times becomes one RepeatedValue with Value 60 and RepeatCount 3.
        var table = numberGroups!.Select(row => row.Select(v => new ComplexTypes.RepeatedValue { Value = v.Value, RepeatCount = v.Count }).ToImmutableList()).ToImmutableList();
        return new ComplexTypes.GridPositions { Values = table };
    }

    private static Enums.BoltShearTransfer ConvertShearTransfer(BoltShearType boltInteraction)
    {
        // Unspecified is rejected with NotSupportedException and any unknown value with
        // ArgumentOutOfRangeException, so only the two defined modes convert.
        return boltInteraction switch
        {
            BoltShearType.Unspecified => throw new NotSupportedException(),
            BoltShearType.InBasicMaterial => Enums.BoltShearTransfer.Friction,
            BoltShearType.InBolts => Enums.BoltShearTransfer.TensionShearInteraction,
            _ => throw new ArgumentOutOfRangeException(nameof(boltInteraction), boltInteraction, null)
        };
    }
}
