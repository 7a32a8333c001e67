using AlneDex.BatchInput.Common.Interfaces;
using System;

namespace AlneDex.BatchInput.Common.Contexts
{
    public class ObjectContext : IContext
    {
        private readonly Object data;

        public ObjectContext(string name, Object data)
        {
            Name = name;
            this.data = data;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Follows the '.'-separated public property names of path from the data; "." is the data
        /// itself.
        /// </summary>
        public Object GetData(string path)
        {
            Object result = data;
            foreach (string propertyName in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
            {
                result = result.GetType().GetProperty(propertyName).GetValue(result);
            }

            return result;
        }
    }
}
