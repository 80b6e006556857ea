using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SettingsConverter.Common
{
    /// <summary>
    /// What a conversion did, step by step.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com", ItemName = "Item")]
    public class CConversionTrace : List<CConversionTraceItem>
    {
    }
}
