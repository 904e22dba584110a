using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;

namespace SyneLin.OpenModel
{
    /// <summary>Where the model comes from: the design code, the project and the conversion settings.</summary>
    [DataContract]
    [Serializable]
    public class OriginSettings
    {
        [DataMember]
        public CountryCode CountryCode { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        [DataMember]
        public string ProjectDescription { get; set; }

        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public bool ImportRecommendedWelds { get; set; }

        [DataMember]
        public CrossSectionConversionTable CrossSectionConversionTable { get; set; }

        [DataMember]
        public bool CheckEquilibrium { get; set; }

        [DataMember]
        public DateTime DateOfCreate { get; set; }
    }
}
