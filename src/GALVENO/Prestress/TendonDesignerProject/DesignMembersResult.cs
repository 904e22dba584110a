/*
 * Keeps one DesignMemberResult per design member in a dictionary, creating entries on first access
 * and clearing them all together.
 */
namespace GALVENO.Prestress.TendonDesignerProject
{
    using CI.Common.CheckMember;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class DesignMembersResult
    {
        private IDictionary<IDesignMember, DesignMemberResult> designMembers;

        public DesignMembersResult()
        {
            this.designMembers = new Dictionary<IDesignMember, DesignMemberResult>();
        }

        /// <summary>
        /// Each stored result gets its own Clear before the map is emptied, so results handed out
        /// earlier by the indexer are also reset.
        /// </summary>
        public void Clear()
        {
            foreach (DesignMemberResult result in this.designMembers.Values)
            {
                result.Clear();
            }
            this.designMembers.Clear();
        }

        /// <summary>
        /// Reading never returns null: a missing member gets a new empty result, which is stored,
        /// so even a lookup grows the dictionary. A null key makes Dictionary throw
        /// ArgumentNullException.
        /// </summary>
        public DesignMemberResult this[IDesignMember designMember]
        {
            get
            {
                DesignMemberResult result = null;
                if (!this.designMembers.TryGetValue(designMember, out result))
                {
                    result = new DesignMemberResult();
                    this.designMembers.Add(designMember, result);
                }
                return result;
            }
        }
    }
}
