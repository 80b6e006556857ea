// Stands in for the Exchange management shell (its snap-in's cmdlets) and the Exchange organization
// it manages, kept in $EXCHANGE_STATE_DIR/Exchange.xml: <Exchange> holding <Server> and
// <TransportAgent> elements whose attributes are the objects' properties.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Management.Automation
{
    /// <summary>
    /// Runs one command line or command: the Exchange cmdlets ER.Attendant.Service's script and AgentInstaller use, and
    /// Out-String, which turns the output so far into one text in list form.
    /// </summary>
    internal static class ExchangeShell
    {
        /// <summary>
        /// Each Exchange command loads the state file, reads or changes its elements, and saves the
        /// file again only when it reported no error; Out-String instead replaces the output list
        /// with its formatted text.
        /// </summary>
        private static readonly string[] m_snapIns =
        {
            "Microsoft.Exchange.Management.PowerShell.E2010",
            "Microsoft.Exchange.Management.PowerShell.SnapIn"
        };

        public static bool IsSnapIn(string name)
        {
            return m_snapIns.Contains(name, StringComparer.OrdinalIgnoreCase);
        }

        public static bool IsInstalled
        {
            get { return StatePath != null && File.Exists(StatePath); }
        }

        private static string StatePath
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("EXCHANGE_STATE_DIR");
                return folder == null ? null : Path.Combine(folder, "Exchange.xml");
            }
        }

        /// <summary>
        /// A line is a command and its parameters: -Name value, -Name "a value", -Switch or -Name:value.
        /// Blank lines and # comments do nothing.
        /// </summary>
        public static void RunLine(string line, bool exchange, List<object> output, IList<ErrorRecord> errors)
        {
            List<string> tokens = Regex.Matches(line, "\"[^\"]*\"|'[^']*'|\\S+").Cast<Match>().Select(m => m.Value).ToList();
            if (tokens.Count == 0 || tokens[0].StartsWith("#"))
                return;

            var parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 1; i < tokens.Count; i++)
            {
                string name = tokens[i].TrimStart('-');
                string value = "True";
                int colon = name.IndexOf(':');
                if (colon >= 0)
                {
                    value = name.Substring(colon + 1);
                    name = name.Substring(0, colon);
                }
                else if (i + 1 < tokens.Count && !tokens[i + 1].StartsWith("-"))
                {
                    value = tokens[++i];
                }
                // Quotes and a leading '$' are stripped, so -Enabled:$true gives "true" and a
                // variable such as $path stays the text "path"; unlike PowerShell, no variable is
                // expanded.
                parameters[name] = value.Trim('"', '\'').TrimStart('$');
            }
            Run(tokens[0], parameters, exchange, output, errors);
        }

        public static void Run(string command, IDictionary<string, string> parameters, bool exchange, List<object> output, IList<ErrorRecord> errors)
        {
            if (String.Equals(command, "Out-String", StringComparison.OrdinalIgnoreCase))
            {
                string text = FormatList(output);
                output.Clear();
                output.Add(text);
                return;
            }

            XDocument state = exchange ? XDocument.Load(StatePath) : null;
            string error;
            switch (exchange ? command.ToLowerInvariant() : null)
            {
                case "get-exchangeserver":
                    output.AddRange(state.Root.Elements("Server"));
                    return;
                case "get-transportagent":
                    output.AddRange(state.Root.Elements("TransportAgent"));
                    return;
                case "install-transportagent":
                    error = InstallTransportAgent(state, parameters, output);
                    break;
                case "enable-transportagent":
                    // A missing Identity or other needed parameter throws KeyNotFoundException
                    // here, where the shell would report the unbound mandatory parameter.
                    error = ChangeTransportAgent(state, parameters["Identity"], a => a.SetAttributeValue("Enabled", "True"));
                    break;
                case "uninstall-transportagent":
                    error = ChangeTransportAgent(state, parameters["Identity"], a => a.Remove());
                    break;
                default:
                    throw new RuntimeException(String.Format(
                        "The term '{0}' is not recognized as the name of a cmdlet, function, script file, or operable program.", command));
            }
            if (error != null)
                errors.Add(new ErrorRecord(new RuntimeException(error)));
            else
                state.Save(StatePath);
        }

        private static string InstallTransportAgent(XDocument state, IDictionary<string, string> parameters, List<object> output)
        {
            if (FindTransportAgent(state, parameters["Name"]) != null)
                return String.Format("Transport agent \"{0}\" already exists.", parameters["Name"]);
            if (!File.Exists(parameters["AssemblyPath"]))
                return String.Format("The assembly file \"{0}\" was not found.", parameters["AssemblyPath"]);

            var agent = new XElement("TransportAgent",
                new XAttribute("Identity", parameters["Name"]),
                new XAttribute("Enabled", "False"),
                new XAttribute("Priority", state.Root.Elements("TransportAgent").Count() + 1),
                new XAttribute("TransportAgentFactory", parameters["TransportAgentFactory"]),
                new XAttribute("AssemblyPath", parameters["AssemblyPath"]));
            state.Root.Add(agent);
            output.Add(agent);
            return null;
        }

        private static string ChangeTransportAgent(XDocument state, string identity, Action<XElement> change)
        {
            XElement agent = FindTransportAgent(state, identity);
            if (agent == null)
                return String.Format("Failed to find the transport agent \"{0}\".", identity);
            change(agent);
            return null;
        }

        private static XElement FindTransportAgent(XDocument state, string identity)
        {
            return state.Root.Elements("TransportAgent").FirstOrDefault(
                a => String.Equals((string)a.Attribute("Identity"), identity, StringComparison.OrdinalIgnoreCase));
        }

        private static string FormatList(IEnumerable<object> objects)
        {
            var text = new StringBuilder();
            foreach (object obj in objects)
            {
                var element = obj as XElement;
                if (element == null)
                {
                    text.AppendLine(obj.ToString());
                    continue;
                }
                int width = element.Attributes().Max(a => a.Name.LocalName.Length);
                text.AppendLine();
                foreach (XAttribute attribute in element.Attributes())
                    text.AppendLine(attribute.Name.LocalName.PadRight(width) + " : " + attribute.Value);
            }
            return text.ToString();
        }
    }
}
