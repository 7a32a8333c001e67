/*
 * A named parameter; CurrentParameters files each one under this Name.
 */
namespace AlneDex.BatchInput.Common.Interfaces
{
    public interface IBatchInputParameter
    {
        string Name { get; }
    }
}
