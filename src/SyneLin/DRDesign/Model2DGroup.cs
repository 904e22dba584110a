using System;
using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    public class Model2DGroup : ModelBase
    {
        public int ID => Id;

        public int Kind { get; set; }

        public IList<ModelBase> Elements { get; } = new List<ModelBase>();

        public IList<ModelBase> Members => Elements;

        public IList<ModelBase> Models => Elements;

        public IList<ModelBase> Items => Elements;

        /// <summary>Id of the beam model the group was made from; null for other groups.</summary>
        public int? BeamModelId { get; set; }

        /// <summary>Guid of the group; a tendon names its group by it.</summary>
        public Guid Guid { get; set; }

        /// <summary>Id of the member part the group refers to.</summary>
        public int ReferenceID { get; set; }

        public void AddElement(ModelBase element)
        {
            Elements.Add(element);
        }

        public List<ModelBase> GetElementAsArrayList()
        {
            return new List<ModelBase>(Elements);
        }
    }
}
