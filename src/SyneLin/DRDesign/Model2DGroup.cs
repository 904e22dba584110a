using System;
using System.Collections.Generic;

namespace SyneLin.DRDesign
{
    public class Model2DGroup : ModelBase
    {
        public int ID => Id;

        public int Kind { get; set; }

        private readonly List<ModelBase> elements = new List<ModelBase>();

        public IList<ModelBase> Elements => elements;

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

        /// <summary>The group's own element list (clearing it empties the group).</summary>
        public List<ModelBase> GetElementAsArrayList()
        {
            return elements;
        }
    }
}
