using System.Collections.Generic;
using System.Windows;
using CI.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Parameters;

namespace SyneLin.Connections.Param
{
    /// <summary>Parameters of a concrete block (foundation) under a base plate.</summary>
    public class ConcreteBlockParam : ConnectionParamBase, IConcreteBlockParam
    {
        public int OperationId { get; set; }

        public bool Imported { get; set; }

        public string Name { get; set; }

        public bool IsActive { get; set; }

        public string MatConcreteName { get; set; }

        public NumberGroups FoundationBlockOffset { get; set; }

        public double FoundationBlockHeight { get; set; }

        public ShearForceTransferMethods ShearForceTransfer { get; set; }

        public string ShearIronCssName { get; set; }

        public double ShearIronLength { get; set; }

        public Point ShearIronPosition { get; set; }

        public double ShearIronRotation { get; set; }

        public BasePlateContactType BasePlateContact { get; set; }

        public double BasePlateContactThickness { get; set; }
    }
}
