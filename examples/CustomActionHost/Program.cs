using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Deployment.WindowsInstaller;

namespace CustomActionHost
{
    /// <summary>
    /// Does the installer's part: loads a custom action assembly, makes a session holding the
    /// properties given as NAME=value (as msiexec takes them) and calls the named actions in turn
    /// by their [CustomAction] names, the session's log going to the console. A failure ends the
    /// run with exit code 1603, as msiexec's; SkipRemainingActions ends it with success.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("Syntax: CustomActionHost.exe <custom action assembly> <action>... [PROPERTY=value]...");
                return 1;
            }

            var session = new Session(Console.Out);
            var actionNames = new List<string>();
            foreach (string arg in args.Skip(1))
            {
                int nEquals = arg.IndexOf('=');
                if (nEquals > 0)
                {
                    session[arg.Substring(0, nEquals)] = arg.Substring(nEquals + 1);
                }
                else
                {
                    actionNames.Add(arg);
                }
            }

            var actions = new Dictionary<string, MethodInfo>();
            foreach (MethodInfo method in Assembly.LoadFrom(args[0]).GetTypes().SelectMany(type => type.GetMethods(BindingFlags.Public | BindingFlags.Static)))
            {
                var attribute = (CustomActionAttribute)Attribute.GetCustomAttribute(method, typeof(CustomActionAttribute));
                if (attribute != null)
                {
                    actions[attribute.Name ?? method.Name] = method;
                }
            }

            foreach (string strName in actionNames)
            {
                MethodInfo method;
                if (!actions.TryGetValue(strName, out method))
                {
                    Console.WriteLine("No custom action {0} in {1}.", strName, args[0]);
                    return 1;
                }
                Console.WriteLine("Action start: {0}.", strName);
                var result = (ActionResult)method.Invoke(null, new object[] { session });
                Console.WriteLine("Action ended: {0}. Return value: {1}.", strName, result);
                if (result == ActionResult.Failure)
                {
                    return 1603;
                }
                if (result == ActionResult.SkipRemainingActions)
                {
                    break;
                }
            }
            return 0;
        }
    }
}
