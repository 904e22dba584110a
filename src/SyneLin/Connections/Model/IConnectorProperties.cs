namespace SyneLin.Connections.Model
{
    /// <summary>Properties of a connector (bolt or anchor assembly) from the library.</summary>
    public interface IConnectorProperties
    {
        string BoltAssemblyName { get; }

        /// <summary>Nominal diameter of the connector.</summary>
        double Diameter { get; }

        /// <summary>Diameter of the hole for the connector.</summary>
        double BoreHole { get; }

        double ConnectorGrossArea { get; }

        double ConnectorTensileArea { get; }

        double DiagonalHeadDiameter { get; }

        double HeadThickness { get; }

        double WasherThickness { get; }

        double WasherDiameter { get; }

        bool WasherAtHeat { get; }

        bool WasherAtNut { get; }

        double HeadDiameter { get; }

        double NutThickness { get; }

        double NutDiameter { get; }

        /// <summary>Name of the bolt grade.</summary>
        string GradeName { get; }

        /// <summary>Ultimate tensile strength of the connector's grade.</summary>
        double fu { get; }

        /// <summary>Yield strength of the connector's grade.</summary>
        double fy { get; }
    }
}
