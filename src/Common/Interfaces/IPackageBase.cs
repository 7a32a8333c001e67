/*
 * Resolves an entity builder by name within a release.
 */
namespace AlneDex.BatchInput.Common.Interfaces
{
    public interface IPackageBase
    {
        IEntityBase GetEntityByName(string name);
    }
}
