/*
 * Declares eleven subclasses of the generic DiGridView, one for each check-result view-model type.
 * Each adds only an empty public parameterless constructor, so all behavior comes from DiGridView
 * and these classes just fix its type argument under their own non-generic names.
 */
using DRDModeler.DRDPlugIn.Check.VM;
using SyneLin.WsBase.Controls;

namespace DRDModeler.DRDPlugIn.Check.View.EN
{
    public class SummaryGridEditor : DiGridView<SummaryCheckResDataVM>
    {
        /// <summary>
        /// The empty body runs only the base DiGridView constructor.
        /// </summary>
        public SummaryGridEditor()
        {
        }
    }

    public class SummaryGroupGridEditor : DiGridView<SummaryCheckGroupResDataVM>
    {
        public SummaryGroupGridEditor()
        {
        }
    }

    public class UlsStrengthGridEditor : DiGridView<UlsStrengthCheckResDataVM>
    {
        public UlsStrengthGridEditor()
        {
        }
    }

    /// <summary>
    /// Closes over a collection view-model type rather than a single-result one, as
    /// CrackWidthCheckEditor does.
    /// </summary>
    public class BondModelGridEditor : DiGridView<BondModelCheckResDataCollectionVM>
    {
        public BondModelGridEditor()
        {

        }
    }

    public class DeflectionGridEditor : DiGridView<DeflectionResDataVM>
    {
        public DeflectionGridEditor()
        {

        }
    }

    public class ReactionGridEditor : DiGridView<ReactionResDataVM>
    {
        public ReactionGridEditor()
        {

        }
    }

    public class TensileStrainGridEditor : DiGridView<TensileStrainResDataVM>
    {
        public TensileStrainGridEditor()
        {

        }
    }

    public class ReinforcementRatioGridEditor : DiGridView<ReinforcementRatioResDataVM>
    {
        public ReinforcementRatioGridEditor()
        {

        }
    }

    public class StressCheckEditor : DiGridView<StressCheckResDataVM>
    {
        public StressCheckEditor()
        {

        }
    }

    public class CrackWidthCheckEditor : DiGridView<CrackWithResDataCollectionVM>
    {
        public CrackWidthCheckEditor()
        {

        }
    }

    /// <summary>
    /// Distinct from DeflectionGridEditor, which closes over DeflectionResDataVM instead of
    /// DeflectionCheckResDataVM.
    /// </summary>
    public class DeflectionCheckEditor : DiGridView<DeflectionCheckResDataVM>
    {
        public DeflectionCheckEditor()
        {

        }
    }
}
