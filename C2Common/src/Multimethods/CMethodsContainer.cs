using System;
using System.Collections.Generic;

namespace C2Common.Multimethods
{
    /// <summary>
    /// Multimethod dispatch: calls the registered method whose argument type best matches the
    /// runtime type of the argument, that is the registered type closest to it in the type
    /// hierarchy (an exact match first). A later registration for the same type replaces the earlier.
    /// </summary>
    public class CMethodsContainer<TBase>
    {
        private readonly List<IMethodPtr<TBase>> m_methods = new List<IMethodPtr<TBase>>();

        public void Add(IMethodPtr<TBase> method)
        {
            m_methods.RemoveAll(x => x.ArgumentType == method.ArgumentType);
            m_methods.Add(method);
        }

        /// <summary>
        /// Calls the best matching method; returns false, calling nothing, when the argument is
        /// null or no registered type accepts it.
        /// </summary>
        public bool Invoke(TBase argument)
        {
            if (argument == null)
            {
                return false;
            }

            Type type = argument.GetType();
            IMethodPtr<TBase> best = null;
            foreach (IMethodPtr<TBase> method in m_methods)
            {
                if (method.ArgumentType == type)
                {
                    best = method;
                    break;
                }

                if (method.ArgumentType.IsAssignableFrom(type)
                    && (best == null || best.ArgumentType.IsAssignableFrom(method.ArgumentType)))
                {
                    best = method;
                }
            }

            if (best == null)
            {
                return false;
            }

            best.Invoke(argument);
            return true;
        }
    }
}
