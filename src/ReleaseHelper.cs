/*
 * Looks up a release parser by name from BatchInputFactory and initializes it with the batch input
 * XML, context and process info before returning it.
 */
using System.Xml.Linq;
using AlneDex.BatchInput.Common.Interfaces;
using AlneDex.BatchInput.Common.Process;

namespace AlneDex.BatchInputFactory
{
    public class ReleaseHelper
    {
        public static IReleaseBase GetReleaseByName(string name, XElement batchInputElement, IContext context, BatchInputProcessInfo info)
        {
            var releaseBase = BatchInputFactory.GetReleaseParser(name);
            // Initialize runs before returning, so callers receive an instance already bound to
            // these inputs.
            releaseBase.Initialize(batchInputElement, context, info);
            return releaseBase;
        }
    }
}
