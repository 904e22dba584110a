using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
    /// <summary>Reference of a library item to a material of the material and profile library.</summary>
    [DataContract]
    public class MaterialMprlData
    {
        /// <summary>Id of the material in the project.</summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>Name of the material in the library.</summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>The same name as <see cref="Name"/>.</summary>
        public string MprlName { get => Name; set => Name = value; }

        /// <summary>Id of the library table the material comes from.</summary>
        [DataMember]
        public Guid TableId { get; set; }

        [DataMember]
        public MaterialType MaterialType { get; set; }

        /// <summary>The same kind as <see cref="MaterialType"/>.</summary>
        public MaterialType Type { get => MaterialType; set => MaterialType = value; }

        /// <summary>Design code the material belongs to.</summary>
        [DataMember]
        public CodeType CountryCode { get; set; }

        /// <summary>True when the user changed the material's values.</summary>
        [DataMember]
        public bool UserEdit { get; set; }

        /// <summary>
        /// True when both refer to the same library material (name, table and kind); the project ids
        /// are compared too when <paramref name="compareId"/> is set.
        /// </summary>
        public static bool IsEqual(MaterialMprlData a, MaterialMprlData b, bool compareId)
        {
            if (a == null || b == null)
            {
                return a == b;
            }

            return a.Name == b.Name && a.TableId == b.TableId && a.MaterialType == b.MaterialType && (!compareId || a.Id == b.Id);
        }

        /// <summary>Sets the kind of material and returns this reference.</summary>
        public MaterialMprlData Set_(MaterialType materialType)
        {
            MaterialType = materialType;
            return this;
        }
    }
}
