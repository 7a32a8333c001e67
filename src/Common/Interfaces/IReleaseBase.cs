/*
 * A release reads its definition element in Initialize and resolves its packages by name.
 */
using AlneDex.BatchInput.Common.Process;
using System.Xml.Linq;

namespace AlneDex.BatchInput.Common.Interfaces
{
    public interface IReleaseBase
    {
        void Initialize(XElement batchInputElement, IContext context, BatchInputProcessInfo info);

        IPackageBase GetPackageByName(string name);
    }
}
