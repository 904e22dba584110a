using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    public interface IDRCalcCase3D : IDRCalcCase
    {
        CalcCaseType CalcCaseType { get; set; }

        CombinationType CombinationType { get; set; }

        LoadInputType InputType { get; set; }

        /// <summary>The loads of the case.</summary>
        IList<LoadImpulse3D> Impulses { get; }

        /// <summary>Sets the name of the load case or combination document the case is made from.</summary>
        void setDocument(string documentName);

        /// <summary>Sets the id of the load input (load case or combination) the case takes its loads from.</summary>
        void setInternalLoadInputType(int loadInputId);

        /// <summary>The case's own internal id, used as its load input when it has no load case data.</summary>
        int getInternalName();

        /// <summary>Deactivates the prestressing of the member (tendon) in the case, with the given factor.</summary>
        void addDeaktivierteMemberVorspannung(ModelBase member, int factor);
    }
}
