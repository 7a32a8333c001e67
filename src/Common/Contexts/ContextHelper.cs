/*
 * Casts what ObjectContext.GetData returns for a dotted property path to T.
 */
namespace AlneDex.BatchInput.Common.Contexts
{
    public static class ContextHelper
    {
        public static T GetObjectFromObject<T>(ObjectContext ctx, string path)
        {
            return (T)ctx.GetData(path);
        }
    }
}
