/*
 * A named data source; CurrentContexts files each one under this Name.
 */
namespace AlneDex.BatchInput.Common.Interfaces
{
    public interface IContext
    {
        string Name { get; }
    }
}
