using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using PrideZa.License.Seat;

namespace PrideZa.License.Tools
{
	/// <summary>
	/// The user's licence options as stored in the seat configuration file. It writes its own XML, since
	/// XML serialization cannot write a dictionary.
	/// </summary>
	public class SeatConfigurationV2 : IConfigurationOptionsV2, IXmlSerializable
	{
		public bool KeepUserSignedIn { get; set; }

		public bool KeepSeatReserved { get; set; }

		/// <summary>Requested state of each feature, by feature name.</summary>
		public Dictionary<string, bool> ActiveFeatures { get; set; } = new Dictionary<string, bool>();

		public bool GetFeatureRequestedStatus(FeatureId featureId)
		{
			return ActiveFeatures != null && ActiveFeatures.TryGetValue(featureId.ToString(), out var active) && active;
		}

		public XmlSchema GetSchema() => null;

		public void ReadXml(XmlReader reader)
		{
			KeepUserSignedIn = XmlConvert.ToBoolean(reader.GetAttribute(nameof(KeepUserSignedIn)) ?? "false");
			KeepSeatReserved = XmlConvert.ToBoolean(reader.GetAttribute(nameof(KeepSeatReserved)) ?? "false");
			ActiveFeatures = new Dictionary<string, bool>();
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}

			reader.Read();
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				ActiveFeatures[reader.GetAttribute("Name")] = XmlConvert.ToBoolean(reader.GetAttribute("Active") ?? "false");
				reader.Skip();
			}

			reader.ReadEndElement();
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteAttributeString(nameof(KeepUserSignedIn), XmlConvert.ToString(KeepUserSignedIn));
			writer.WriteAttributeString(nameof(KeepSeatReserved), XmlConvert.ToString(KeepSeatReserved));
			foreach (var feature in ActiveFeatures ?? new Dictionary<string, bool>())
			{
				writer.WriteStartElement("Feature");
				writer.WriteAttributeString("Name", feature.Key);
				writer.WriteAttributeString("Active", XmlConvert.ToString(feature.Value));
				writer.WriteEndElement();
			}
		}
	}
}
