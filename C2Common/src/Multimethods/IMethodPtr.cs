using System;

namespace C2Common.Multimethods
{
    /// <summary>
    /// A handler held by CMethodsContainer: the argument type it accepts and the call.
    /// </summary>
    public interface IMethodPtr<TBase>
    {
        Type ArgumentType { get; }

        void Invoke(TBase argument);
    }
}
