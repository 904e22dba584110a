/*
 * Identifies a cross-section by an id paired with a material id, so one section id used with two
 * materials gives two distinct identifiers. Equality and hashing both combine the base result with
 * the two ids.
 */
using PrideZa.BimApi;
using PrideZa.BimApiLink.Identifiers;
using System;

namespace IdeaMidasCivilNXPlugin.Identifiers
{
	class CrossSectionIdentifier : Identifier<IIdeaCrossSection>
	{
		public string Id { get; }
		public string MaterialId { get; }

		public CrossSectionIdentifier(string id, string materialId)
		{
			Id = id;
			MaterialId = materialId;
		}

		public override object GetId()
		{
			return GetStringId();
		}

		public override string GetStringId()
		{
			// Joins the ids with a hyphen, e.g. id "5" and material "2" give "5-2"; GetId returns
			// this same string.
			return $"{Id}-{MaterialId}";
		}

		public override bool Equals(IIdentifier? other)
		{
			if (!base.Equals(other))
				return false;

			if (other is not CrossSectionIdentifier csId)
				return false;

			return Id == csId.Id && MaterialId == csId.MaterialId;
		}

		public override int GetHashCode()
		{
			return HashCode.Combine(base.GetHashCode(), Id, MaterialId);
		}
	}
}
