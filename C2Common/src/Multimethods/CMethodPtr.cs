using System;

namespace C2Common.Multimethods
{
    /// <summary>
    /// Binds a method taking TDerived to the dispatch on TBase: it is called for arguments whose
    /// runtime type is TDerived or derives from it.
    /// </summary>
    public class CMethodPtr<TDerived, TBase> : IMethodPtr<TBase> where TDerived : TBase
    {
        private readonly Action<TDerived> m_method;

        public CMethodPtr(Action<TDerived> method)
        {
            m_method = method;
        }

        public Type ArgumentType
        {
            get { return typeof(TDerived); }
        }

        public void Invoke(TBase argument)
        {
            m_method((TDerived)argument);
        }
    }
}
