/*
 * Identifies a load case or a load combination by its id together with its kind, so a case and a
 * combination sharing an id stay distinct. The string id puts a tag for the kind in front of the
 * id. Equality and hashing use the base result, the id and the kind.
 */
using PrideZa.BimApi;
using PrideZa.BimApiLink.Identifiers;
using System;

namespace IdeaMidasCivilNXPlugin.Identifiers
{
    class LoadIdentifier : Identifier<IIdeaLoadCase>
    {
        public string Id { get; }
        public LoadCaseIdentifierType LoadCaseType { get; }


        public LoadIdentifier(string id, LoadCaseIdentifierType loadCaseType)
        {
            Id = id;
            LoadCaseType = loadCaseType;
        }

        public override object GetId()
        {
            return GetStringId();
        }

        public override string GetStringId()
        {
            // Example: id "3" of kind EnvelopeCombination gives "envelopecombi-3". Any enum value
            // other than the three handled ones throws ArgumentException, and GetId throws with
            // it.
            return LoadCaseType switch
            {
                LoadCaseIdentifierType.LoadCase => $"loadcase-{Id}",
                LoadCaseIdentifierType.EnvelopeCombination => $"envelopecombi-{Id}",
                LoadCaseIdentifierType.CombinationInCombination => $"combiincombi-{Id}",
                _ => throw new ArgumentException("Invalid type of load case is detected."),
            };
        }

        public override bool Equals(IIdentifier? other)
        {
            if (!base.Equals(other))
                return false;

            if (other is not LoadIdentifier loadIdentifier)
                return false;

            return Id == loadIdentifier.Id && LoadCaseType == loadIdentifier.LoadCaseType;
        }

        public override int GetHashCode()
        {
            // Hashes the same fields that Equals compares, so identifiers that are equal also hash
            // alike.
            return HashCode.Combine(base.GetHashCode(), Id, LoadCaseType);
        }
    }
}
