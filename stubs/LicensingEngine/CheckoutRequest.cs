// Stand-in for the licensing engine's checkout request: a feature name and version, equal when both are equal.
using System;

namespace NationalInstruments.LicenseManagement.ClientInteraction
{
    public sealed class CheckoutRequest : IEquatable<CheckoutRequest>
    {
        public CheckoutRequest(string featureName, Version version)
        {
            FeatureName = featureName;
            Version = version;
        }

        public string FeatureName { get; }

        public Version Version { get; }

        public bool Equals(CheckoutRequest other) => other != null && FeatureName == other.FeatureName && Equals(Version, other.Version);

        public override bool Equals(object obj) => Equals(obj as CheckoutRequest);

        public override int GetHashCode() => (FeatureName?.GetHashCode() ?? 0) * 31 + (Version?.GetHashCode() ?? 0);
    }
}
