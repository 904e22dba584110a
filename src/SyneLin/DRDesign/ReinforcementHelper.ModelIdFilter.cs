namespace SyneLin.DRDesign
{
    public static partial class ReinforcementHelper
    {
        /// <summary>Matches the model items whose id is the target id.</summary>
        internal sealed class ModelIdFilter
        {
            public int TargetId;

            internal bool IsModelWithId(ModelBase model)
            {
                return model != null && model.Id == TargetId;
            }
        }
    }
}
