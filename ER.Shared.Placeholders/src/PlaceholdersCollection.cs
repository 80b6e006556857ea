using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common;

namespace ER.Shared.Placeholders
{
    /// <summary>
    /// The placeholders a template uses. Every placeholder class of this library is a known type,
    /// so a collection serializes wherever it is stored.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    [KnownType("GetKnownTypes")]
    public class PlaceholdersCollection : List<IPlaceholderDesc>
    {
        public PlaceholdersCollection()
        {
        }

        public PlaceholdersCollection(PlaceholdersCollection source) : base(source)
        {
        }

        static IEnumerable<Type> GetKnownTypes()
        {
            return typeof(PlaceholderBase).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(IPlaceholderDesc).IsAssignableFrom(t));
        }
    }
}
