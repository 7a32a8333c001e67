/*
 * Turns each release element under a flow into a ReleaseHelper lookup keyed by that element's
 * local name.
 */
using AlneDex.BatchInput.Common;
using AlneDex.BatchInput.Common.Process;
using System.Linq;
using System.Xml.Linq;

namespace AlneDex.BatchInputFactory
{
    public class BatchInputParser : BatchInputParserBase
    {
        protected override void ProcessFlow(XElement flowElem, BatchInputProcessInfo info)
        {
            // Only the first child of the flow is read; if the flow has no child elements, First
            // throws.
            var releases = flowElem.Elements().First().Elements();
            foreach (var releaseElem in releases)
            {
                ReleaseHelper.GetReleaseByName(releaseElem.Name.LocalName, releaseElem, null, info);
            }
        }
    }
}
