using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SharedSettings.Models
{
	/// <summary>
	/// Versioned key of one stored setting: the property path from the root (with the prefixes put
	/// in by AddPrefix) and the version of the value. Its string form is "A.B.C:version".
	/// </summary>
	public sealed class Key : IComparable<Key>, IEquatable<Key>
	{
		private const char PartSeparator = '.';
		private const char VersionSeparator = ':';

		private readonly string[] parts;

		public Key(IEnumerable<string> parts) : this(parts.ToArray(), 0)
		{
		}

		private Key(string[] parts, int version)
		{
			this.parts = parts;
			Version = version;
		}

		public IReadOnlyList<string> Parts => parts;

		public int Version { get; }

		public Key AddVersion(int version) => new Key(parts, version);

		public Key AppendKeyPart(params string[] keyParts) => new Key(parts.Concat(keyParts).ToArray(), Version);

		public int CompareTo(Key other)
		{
			if (other is null)
			{
				return 1;
			}

			int result = string.CompareOrdinal(string.Join(PartSeparator.ToString(), parts), string.Join(PartSeparator.ToString(), other.parts));
			return result != 0 ? result : Version.CompareTo(other.Version);
		}

		public bool Equals(Key other) => CompareTo(other) == 0;

		public override bool Equals(object obj) => obj is Key key && Equals(key);

		public override int GetHashCode() => ToString().GetHashCode();

		public override string ToString() => string.Join(PartSeparator.ToString(), parts) + VersionSeparator + Version;

		public static explicit operator Key(string key)
		{
			int index = key.LastIndexOf(VersionSeparator);
			string path = index < 0 ? key : key.Substring(0, index);
			int version = index < 0 ? 0 : int.Parse(key.Substring(index + 1));
			return new Key(path.Length == 0 ? new string[0] : path.Split(PartSeparator), version);
		}
	}
}
