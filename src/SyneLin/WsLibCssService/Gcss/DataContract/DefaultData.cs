/*
 * Carries a design code's default steel, concrete and bolt-grade data as serialized byte arrays.
 * Initialize fetches each default set for the given code and converts all three with the same
 * converter.
 */
using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Gcss.DataContract
{
	[DataContract]
	public class DefaultData : ICloneable
	{
		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public byte[] DefaultSteel { get; set; }

		[DataMember]
		public byte[] DefaultConcrete { get; set; }

		[DataMember]
		public byte[] DefaultBoltGrade { get; set; }
        
		public void Initialize(CodeType designCode)
		{
			MaterialMprlData steels = DefaultsMaterialDataProvider.GetDefaultSteel(designCode);
			MaterialMprlData concretes = DefaultsMaterialDataProvider.GetDefaultConcrete(designCode);
			MaterialMprlData boltGrades = DefaultsMaterialDataProvider.GetDefaultBoltGrades(designCode);

			DefaultSteel = MprlConvertorsCssService.ConvertDefaultMaterial(steels);
			DefaultConcrete = MprlConvertorsCssService.ConvertDefaultMaterial(concretes);
			DefaultBoltGrade = MprlConvertorsCssService.ConvertDefaultMaterial(boltGrades);
		}

		#region ICloneable Members

		/// <summary>
		/// Shallow copy: the clone shares the original's byte arrays, so changing an array's
		/// contents affects both objects.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}

		#endregion
	}
}
