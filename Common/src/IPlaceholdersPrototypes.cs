using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// A named group of placeholder prototypes offered by the editor, with nested groups.
    /// </summary>
    public interface IPlaceholdersPrototypes : IEnumerable<IPlaceholderDesc>
    {
        string Name { get; }

        IEnumerable<IPlaceholdersPrototypes> SubContainers { get; }

        IPlaceholderDesc FindPlaceholderByName(string strName);
    }
}
