/*
 * Maps each type name read from a serialized template library to the type to build. Old disclaimer
 * template names are redirected to their shared types, and any generic list of library items
 * becomes List<CLibraryItem>. Every other name is loaded by its assembly-qualified name and
 * accepted only from the assemblies holding items and templates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace C2HtmlEditor.Settings
{
    internal class CSerializationLegacyBinder : SerializationBinder
    {
        #region Methods

        //Prepare custom rules in order to bind outdated classes correctly
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = null;
            // Exact match on the full type name, so the assembly name plays no part in these
            // cases.
            switch (typeName)
            {
                case "Settings.Actions.CDisclaimerTemplatesHtml" : type = typeof(ER.Shared.Settings.CDisclaimerTemplatesHtml);
                    break;

                case "Settings.Actions.CDisclaimerTemplatesPureText" : type = typeof(ER.Shared.Settings.CDisclaimerTemplatesPureText);
                    break;

                case "Settings.Actions.CDisclaimerTemplatesRTF" : type = typeof(ER.Shared.Settings.CDisclaimerTemplatesRTF);
                    break;

                case "C2HtmlEditor.Settings.CLibraryItem" : type = typeof(CLibraryItem);
                    break;

                case "Settings.Actions.CDisclaimerTemplateDescHtml" : type = typeof(ER.Shared.Settings.CDisclaimerTemplateDescHtml);
                    break;

                case "Settings.Actions.CDisclaimerTemplateDescText" : type = typeof(ER.Shared.Settings.CDisclaimerTemplateDescText);
                    break;

                case "Settings.Actions.CDisclaimerTemplateDescRtf" : type = typeof(ER.Shared.Settings.CDisclaimerTemplateDescRtf);
                    break;
            }

            // A substring test, because the generic name embeds the element's assembly-qualified
            // name; a match overrides any switch result.
            if (typeName.IndexOf("System.Collections.Generic.List`1[[C2HtmlEditor.Settings.CLibraryItem") != -1)
            {
                type = typeof(List<CLibraryItem>);
            }

            if (type == null)
            {
                // Joins name and assembly as "Name, Assembly".
                type = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));

                // A library holds only its items and their templates: a type of any other assembly is refused
                if (type == null || (type.Assembly != typeof(CLibraryItem).Assembly && type.Assembly != typeof(ER.Shared.Settings.CDisclaimerTemplatesHtml).Assembly))
                {
                    // An exception is used, since returning null would let the formatter load the
                    // type by its own rules.
                    throw new SerializationException(String.Format("A template library cannot hold a {0}.", typeName));
                }
            }

            // Never null here.
            return type;
        }

        #endregion
    }
}
