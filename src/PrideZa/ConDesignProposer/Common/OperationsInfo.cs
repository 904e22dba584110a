namespace PrideZa.ConDesignProposer.Common
{
    /// <summary>Summary of the design operations of a connection: one count a kind, null for a kind that does not occur.</summary>
    public class OperationsInfo
    {
        public EndPlate EndPlate { get; set; }

        public ShiftedEndPlate ShiftedEndPlate { get; set; }

        public Stub Stub { get; set; }

        public PlateToPlate PlateToColumn { get; set; }

        public SplicePlate Splice { get; set; }

        public GussetPlate Gusset { get; set; }

        public ConnectingPlate ConnectingPlate { get; set; }

        public FinPlate FinPlate { get; set; }

        public Cleat Cleat { get; set; }

        public Anchoring Anchoring { get; set; }

        public BoltGrid BoltGrid { get; set; }

        public Opening Opening { get; set; }

        public GeneralPlate GeneralPlate { get; set; }

        public Stiffener Stiffener { get; set; }
    }
}
