// Stand-in for the licensing engine's feature version: dotted numeric text (1 to 4 parts), equal when the parts are equal.
using System;
using System.Linq;

namespace NationalInstruments.LicenseManagement.ClientInteraction
{
    public sealed class Version : IEquatable<Version>
    {
        private readonly int[] parts = new int[4];

        public Version(string text)
        {
            string[] fields = text.Split('.');
            if (fields.Length > parts.Length)
            {
                throw new FormatException("A version has at most four parts: " + text);
            }
            for (int i = 0; i < fields.Length; i++)
            {
                parts[i] = int.Parse(fields[i].Trim());
            }
        }

        public bool Equals(Version other) => other != null && parts.SequenceEqual(other.parts);

        public override bool Equals(object obj) => Equals(obj as Version);

        public override int GetHashCode() => parts.Aggregate(17, (hash, part) => hash * 31 + part);

        public override string ToString() => string.Join(".", parts);
    }
}
