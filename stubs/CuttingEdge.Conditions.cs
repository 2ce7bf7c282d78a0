// Stand-in for the CuttingEdge.Conditions library, which no package registry here serves. It holds
// only what the program calls: Condition.Requires(value).IsNotNull(), throwing
// ArgumentNullException for null.
using System;

namespace CuttingEdge.Conditions
{
    public static class Condition
    {
        public static RequiredValue<T> Requires<T>(T value)
        {
            return new RequiredValue<T>(value);
        }
    }

    public sealed class RequiredValue<T>
    {
        private readonly T _value;

        internal RequiredValue(T value)
        {
            _value = value;
        }

        public RequiredValue<T> IsNotNull()
        {
            if (_value == null)
            {
                throw new ArgumentNullException("value");
            }
            return this;
        }
    }
}
