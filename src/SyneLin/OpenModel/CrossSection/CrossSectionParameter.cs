using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.CrossSection
{
    /// <summary>A cross-section given by its type and parameters.</summary>
    [DataContract]
    [Serializable]
    public class CrossSectionParameter : CrossSection
    {
        [DataMember]
        public CrossSectionType CrossSectionType { get; set; }

        [DataMember]
        public List<Parameter> Parameters { get; set; } = new List<Parameter>();

        [DataMember]
        public ReferenceElement Material { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public bool Active { get; set; }

        [DataMember]
        public bool IsSymmetricY { get; set; }

        [DataMember]
        public bool IsSymmetricZ { get; set; }

        /// <summary>Partial safety factor of the material of the section.</summary>
        [DataMember]
        public double Gamma { get; set; }

        [DataMember]
        public int MaterialId { get; set; }

        [DataMember]
        public ReferenceElement SteelProject { get; set; }

        // the type, name, material and parameters under the other names and forms callers use
        [System.Xml.Serialization.XmlIgnore]
        public CrossSectionType Type { get => CrossSectionType; set => CrossSectionType = value; }

        [System.Xml.Serialization.XmlIgnore]
        public CrossSectionType CrossSectionCSType { get => CrossSectionType; set => CrossSectionType = value; }

        [System.Xml.Serialization.XmlIgnore]
        public CrossSectionType OriginalSectionId { get => CrossSectionType; set => CrossSectionType = value; }

        [System.Xml.Serialization.XmlIgnore]
        public string NameId => Name;

        public void SetType(CrossSectionType type) => CrossSectionType = type;

        public void SetName(string name) => Name = name;

        public void SetDescription(string description) => Description = description;

        public void SetMaterialId(ReferenceElement material) => Material = material;

        public List<Parameter> GetParameters() => Parameters;

        /// <summary>A flag parameter: a text parameter holding true/false, or a double parameter other than zero; None when the section has none.</summary>
        public LanguageExt.Option<bool> GetBoolParameter(string name)
        {
            object value = GetParameter(name);
            return value == null ? LanguageExt.Option<bool>.None : LanguageExt.Option<bool>.Some(value is string text ? bool.Parse(text) : (double)value != 0.0);
        }

        public LanguageExt.Option<bool> GetParameterBool(string name) => GetBoolParameter(name);

        /// <summary>The value of the double parameter of the given name; None when the section has none.</summary>
        public LanguageExt.Option<double> GetParameterDoubleOption(string name)
        {
            ParameterDouble parameter = Parameters.OfType<ParameterDouble>().FirstOrDefault(p => p.Name == name);
            return parameter != null ? LanguageExt.Option<double>.Some(parameter.Value) : LanguageExt.Option<double>.None;
        }

        /// <summary>The value of the double parameter of the given name; throws when the section has none.</summary>
        public double GetDoubleParameter(string name)
        {
            return GetParameterDoubleOption(name).IfNone(() => throw new ArgumentException($"Cross-section '{Name}' has no parameter '{name}'.", nameof(name)));
        }

        /// <summary>The value of the parameter of the given name (double, text or reference); null when there is none.</summary>
        public object GetParameter(string name)
        {
            switch (Parameters.FirstOrDefault(p => p.Name == name))
            {
                case ParameterDouble d: return d.Value;
                case ParameterString s: return s.Value;
                case ParameterReferenceElement r: return r.Value;
                default: return null;
            }
        }

        /// <summary>A flag parameter; false when the section has none.</summary>
        public bool GetParamBool(Enum key) => GetBoolParameter(key.ToString()).IfNone(false);

        /// <summary>A text parameter holding the name of a member of the enum T.</summary>
        public T GetParamStringEnum<T>(Enum key) where T : struct
        {
            return (T)System.Enum.Parse(typeof(T), (string)GetParameter(key.ToString()));
        }

        /// <summary>The reference parameter of the given name; null when there is none.</summary>
        public ReferenceElement GetReferenceElementParameter(string name)
        {
            return GetParameter(name) as ReferenceElement;
        }

        /// <summary>A design parameter, named by the enum member in upper case with an underscore between words (OuterRadius: OUTER_RADIUS).</summary>
        public LanguageExt.Option<double> GetDoubleCss(CrossSectionDesignParameters parameter)
        {
            return GetParameterDoubleOption(string.Concat(parameter.ToString().Select((c, i) => i > 0 && char.IsUpper(c) ? "_" + c : c.ToString())).ToUpperInvariant());
        }

        // the same double lookup under the names its callers use
        public double GetParamDouble(Enum key) => GetDoubleParameter(key.ToString());

        public double GetDoubleValueParameter(string name) => GetDoubleParameter(name);

        public double GetDoubleCss(string name) => GetDoubleParameter(name);

        public double GetParameterDouble(string name) => GetDoubleParameter(name);
    }
}
