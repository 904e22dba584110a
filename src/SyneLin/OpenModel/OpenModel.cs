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
    /// <summary>The open model: the objects of a structural model, kept in one list a type, and the lookups over them.</summary>
    [DataContract]
    [Serializable]
    public class OpenModel
    {
        [DataMember]
        public OriginSettings OriginSettings { get; set; }

        [DataMember]
        public List<Point3D> Point3D { get; set; } = new List<Point3D>();

        [DataMember]
        public List<LineSegment3D> LineSegment3D { get; set; } = new List<LineSegment3D>();

        [DataMember]
        public List<PolyLine3D> PolyLine3D { get; set; } = new List<PolyLine3D>();

        [DataMember]
        public List<MatSteel> MatSteel { get; set; } = new List<MatSteel>();

        [DataMember]
        public List<MatConcrete> MatConcrete { get; set; } = new List<MatConcrete>();

        [DataMember]
        public List<MatReinforcement> MatReinforcement { get; set; } = new List<MatReinforcement>();

        [DataMember]
        public List<CrossSection.CrossSection> CrossSection { get; set; } = new List<CrossSection.CrossSection>();

        [DataMember]
        public List<Element1D> Element1D { get; set; } = new List<Element1D>();

        [DataMember]
        public List<Member1D> Member1D { get; set; } = new List<Member1D>();

        [DataMember]
        public List<RebarShape> RebarShape { get; set; } = new List<RebarShape>();

        [DataMember]
        public List<RebarGeneral> RebarGeneral { get; set; } = new List<RebarGeneral>();

        [DataMember]
        public List<ConnectionPoint> ConnectionPoint { get; set; } = new List<ConnectionPoint>();

        [DataMember]
        public List<ConnectionData> Connections { get; set; } = new List<ConnectionData>();

        /// <summary>The concrete setup of the model.</summary>
        [DataMember]
        public Concrete.ConcreteSetupEc2 ConcreteSetup { get; set; }

        /// <summary>Whether the model was saved from a connection.</summary>
        [DataMember]
        public bool IsConnectionSave { get; set; }

        /// <summary>The version of the model's format.</summary>
        [DataMember]
        public int Version { get; set; }

        /// <summary>The setup of the connection calculation.</summary>
        [DataMember]
        [XmlIgnore]
        public global::ConModeler.ConnectionPlugIn.ConnectionSetup ConnectionSetup { get; set; }

        // the lists and lookups under the other names callers use
        [XmlIgnore]
        public List<CrossSection.CrossSection> CrossSections { get => CrossSection; set => CrossSection = value; }

        [XmlIgnore]
        public List<Point3D> Nodes { get => Point3D; set => Point3D = value; }

        [XmlIgnore]
        public List<Member1D> Members1D { get => Member1D; set => Member1D = value; }

        [XmlIgnore]
        public List<Member1D> Member { get => Member1D; set => Member1D = value; }

        public OpenElementId FindElementById(ReferenceElement reference) => GetObject(reference);

        public OpenElementId GetID(ReferenceElement reference) => GetObject(reference);

        public OpenElementId GetOpenId(ReferenceElement reference) => GetObject(reference);

        /// <summary>The member of the given id; null when there is none.</summary>
        public Member1D GetMember1D(int id) => Member1D.FirstOrDefault(m => m.Id == id);

        /// <summary>Adds the object to the list of its type.</summary>
        public void AddObject(OpenElementId obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(nameof(obj));
            }

            System.Collections.IList list = FindList(obj.GetType());
            if (list == null)
            {
                throw new ArgumentException("The open model holds no list for " + obj.GetType().Name);
            }

            list.Add(obj);
        }

        /// <summary>Adds a connection point.</summary>
        public void AddConnectionPoint(ConnectionPoint connectionPoint)
        {
            AddObject(connectionPoint);
        }

        /// <summary>The element a reference points to: the element it holds, else the element of its type name and id in the model; null when none.</summary>
        public OpenElementId GetObject(ReferenceElement reference)
        {
            if (reference == null)
            {
                return null;
            }

            if (reference.Element != null)
            {
                return reference.Element;
            }

            foreach (PropertyInfo property in ListProperties())
            {
                Type itemType = property.PropertyType.GetGenericArguments()[0];
                if (property.GetValue(this) is System.Collections.IEnumerable items)
                {
                    foreach (object item in items)
                    {
                        if (item is OpenElementId element && element.Id == reference.Id && element.GetType().Name == reference.TypeName)
                        {
                            return element;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>The element of the model with the type and id of the given one; null when none.</summary>
        public OpenElementId GetObject(OpenElementId element)
        {
            return element == null ? null : GetObject(new ReferenceElement { Id = element.Id, TypeName = element.GetType().Name });
        }

        /// <summary>The model as an XML document.</summary>
        public XmlDocument ToXmlDocument()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(OpenModel));
            XmlDocument document = new XmlDocument();
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                document.LoadXml(writer.ToString());
            }

            return document;
        }

        private IEnumerable<PropertyInfo> ListProperties()
        {
            return GetType().GetProperties().Where(p => p.IsDefined(typeof(DataMemberAttribute), false) && p.PropertyType.IsGenericType
                && p.PropertyType.GetGenericTypeDefinition() == typeof(List<>)
                && typeof(OpenElementId).IsAssignableFrom(p.PropertyType.GetGenericArguments()[0]));
        }

        // the list whose item type is the nearest base of the given type
        private System.Collections.IList FindList(Type type)
        {
            for (Type t = type; t != null && t != typeof(OpenElementId); t = t.BaseType)
            {
                PropertyInfo property = ListProperties().FirstOrDefault(p => p.PropertyType.GetGenericArguments()[0] == t);
                if (property != null)
                {
                    System.Collections.IList list = (System.Collections.IList)property.GetValue(this);
                    if (list == null)
                    {
                        list = (System.Collections.IList)Activator.CreateInstance(property.PropertyType);
                        property.SetValue(this, list);
                    }

                    return list;
                }
            }

            return null;
        }
    }
}
