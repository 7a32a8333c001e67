using System.Collections.Generic;

namespace AlneDex.BatchInput.Common
{
    /// <summary>
    /// Field name to path, from the Field children of a context declaration.
    /// </summary>
    public class XmlFieldCollection : Dictionary<string, string>
    {
    }
}
