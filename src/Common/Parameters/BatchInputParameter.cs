/*
 * Typed parameter; GetParameters creates it by reflection from the name alone and sets Value by
 * reflection, so a given value must already be of type T.
 */
using AlneDex.BatchInput.Common.Interfaces;

namespace AlneDex.BatchInput.Common.Parameters
{
    public class BatchInputParameter<T> : IBatchInputParameter
    {
        public BatchInputParameter(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public T Value { get; set; }
    }
}
