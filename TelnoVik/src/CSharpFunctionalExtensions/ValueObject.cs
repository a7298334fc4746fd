/*
 * Base for value-typed equality, where T is the derived type itself. Equals, == and != all end in
 * the derived EqualsCore, and GetHashCode calls GetHashCodeCore. Those two must agree: objects
 * that are equal need the same hash.
 */
namespace CSharpFunctionalExtensions
{
    public abstract class ValueObject<T> where T : ValueObject<T>
    {
        protected abstract bool EqualsCore(T other);
        protected abstract int GetHashCodeCore();

        public override bool Equals(object obj)
        {
            // The as cast turns null, or an object of another type, into null, which gives false.
            // EqualsCore therefore always gets a non-null T.
            var valueObject = obj as T;
            if (ReferenceEquals(valueObject, null))
                return false;
            return EqualsCore(valueObject);
        }

        public override int GetHashCode()
        {
            return GetHashCodeCore();
        }

        public static bool operator ==(ValueObject<T> a, ValueObject<T> b)
        {
            // Two nulls are equal and a single null is unequal. Only when both are non-null is the
            // comparison handed to Equals, so == never throws on null.
            if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return a.Equals(b);
        }

        public static bool operator !=(ValueObject<T> a, ValueObject<T> b)
        {
            return !(a == b);
        }
    }
}
