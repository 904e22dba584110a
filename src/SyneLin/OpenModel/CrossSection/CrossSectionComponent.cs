using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.OpenModel.Geometry2D;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A cross-section made of components.</summary>
    [DataContract]
    [Serializable]
    public class CrossSectionComponent : CrossSection
    {
        [DataMember]
        public List<CssComponent> Components { get; set; } = new List<CssComponent>();
    }
}
