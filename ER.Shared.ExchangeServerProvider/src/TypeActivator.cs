/*
 * Finds an Exchange type library file in a given folder and creates its classes through the shared
 * interfaces. The constructor probes three file names in a fixed order and keeps the first that
 * exists; Activate loads that assembly, maps the requested interface to a concrete type name and
 * constructs it with the caller's arguments.
 */
namespace ER.Shared.ExchangeServerProvider
{
    public class TypeActivator
    {
        private string m_assemblyPath;
        /// <summary>
        /// Setting this after construction redirects later Activate calls to another file, with no
        /// existence check.
        /// </summary>
        public string AssemblyPath
        {
            get
            {
                return m_assemblyPath;
            }
            set
            {
                m_assemblyPath = value;
            }
        }

        public TypeActivator(string strAssemblyFolder)
        {
            if (!System.IO.Directory.Exists(strAssemblyFolder))
            {
                throw new System.Exception(string.Format("Directory {0} doesn't exist", strAssemblyFolder));
            }

            // Probe order decides the winner: if both the 2007 and 2013 files exist, the 2007 one
            // is used.
            string file = System.IO.Path.Combine(strAssemblyFolder, "ER.Shared.TypeLib2007.dll");
            if (System.IO.File.Exists(file))
            {
                m_assemblyPath = file;
                return;
            }

            file = System.IO.Path.Combine(strAssemblyFolder, "ER.Shared.TypeLib2013.dll");
            if (System.IO.File.Exists(file))
            {
                m_assemblyPath = file;
                return;
            }

            file = System.IO.Path.Combine(strAssemblyFolder, "ER.Shared.TypeLibDesktop.dll");
            if (System.IO.File.Exists(file))
            {
                m_assemblyPath = file;
                return;
            }

            // Reached only when none of the three files exists, so construction never finishes
            // without a path.
            throw new System.Exception("Exchange type library not found");
        }

        public T Activate<T>(params object[] constructorParams) where T : class
        {
            System.Type type = typeof(T);
            if (!ValidateParams(type, constructorParams))
            {
                throw new System.Exception("Invalid params");
            }
            string strTypeName = GetTypeName(type);
            System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(m_assemblyPath);
            System.Type typeToActivate = assembly.GetType(strTypeName);
            // The arguments must match a constructor of the library type; the as cast yields null
            // if that type does not implement T.
            return System.Activator.CreateInstance(typeToActivate, constructorParams) as T;
        }

        /// <summary>
        /// Only the two shared interfaces are mapped; any other type argument makes Activate throw
        /// before the assembly is loaded.
        /// </summary>
        private string GetTypeName(System.Type interfaceType)
        {
            if (interfaceType == typeof(Interfaces.IAgentAsyncContextWrapper))
            {
                return "ER.Shared.TypeLib.AgentAsyncContextWrapper";
            }
            if (interfaceType == typeof(Interfaces.IMessageBlocker))
            {
                return "ER.Shared.TypeLib.MessageBlocker";
            }

            throw new System.Exception(string.Format("Type name not found for interface: {0}", interfaceType.FullName));
        }

        private bool ValidateParams(System.Type type, object[] constructorParams)
        {
            return true;
        }
    }
}
