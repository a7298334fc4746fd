/*
 * Wraps a host id string in a value type that compares and hashes by that string.
 */
using System;

namespace TelnoVik.KZ.Core
{
    /// <summary>The host's id of a personal account.</summary>
    public struct PersonId : IEquatable<PersonId>
    {
        private readonly string _id;

        public PersonId(string id)
        {
            _id = id;
        }

        public bool Equals(PersonId other)
        {
            return _id == other._id;
        }

        public override bool Equals(object obj)
        {
            return obj is PersonId && Equals((PersonId)obj);
        }

        public override int GetHashCode()
        {
            // A default PersonId has a null id, so it hashes to 0 and equals any other default
            // one.
            return _id != null ? _id.GetHashCode() : 0;
        }

        public override string ToString()
        {
            return _id;
        }
    }
}
