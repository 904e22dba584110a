/*
 * Holds the outcome of one check position for a design member: a check result, the section it
 * belongs to, and a list of tendons. All three start null, and Clear puts them back to null.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
    using GALVENO.Results.Checks;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.StructModel.Structure;
    using System.Collections.Generic;

    public class DesignMemberCheckPositionResult
    {
        /// <summary>
        /// The setter stores the caller's list reference, so Clear empties whatever list the caller
        /// assigned.
        /// </summary>
        private IList<ITendon> protectedTendonsInLpt;
        private IResultCheckBase subtractedResult;
        private ISingleCheckSection singleCheckSection;

        public DesignMemberCheckPositionResult()
        {
            this.Clear();
        }

        public void Clear()
        {
            this.subtractedResult = null;
            this.singleCheckSection = null;
            // The list is emptied before the field is dropped. A null list is skipped, so Clear
            // can run twice or straight after construction.
            if (this.protectedTendonsInLpt != null)
            {
                this.protectedTendonsInLpt.Clear();
                this.protectedTendonsInLpt = null;
            }
        }

        public IResultCheckBase Result
        {
            get
            {
                return this.subtractedResult;
            }
            set
            {
                this.subtractedResult = value;
            }
        }

        public ISingleCheckSection SingleCheckSection
        {
            get
            {
                return this.singleCheckSection;
            }
            set
            {
                this.singleCheckSection = value;
            }
        }

        public IList<ITendon> TendonsInLpt
        {
            get
            {
                return this.protectedTendonsInLpt;
            }
            set
            {
                this.protectedTendonsInLpt = value;
            }
        }
    }
}
