/*
 * Holds one CSV row with the header's column names; GetFieldByName returns the field at the
 * column's position, so header Amount,Name with row 5,x gives x for Name.
 */
using AlneDex.BatchInput.Common.Interfaces;
using System;

namespace AlneDex.BatchInput.Common.Contexts
{
    public class CsvLineContext : IContext
    {
        private readonly string[] columns;
        private readonly string[] fields;

        public CsvLineContext(string name, string[] columns, string[] fields)
        {
            Name = name;
            this.columns = columns;
            this.fields = fields;
        }

        public string Name { get; private set; }

        public string GetFieldByName(string name)
        {
            // A name absent from the header gives index -1, which throws.
            return fields[Array.IndexOf(columns, name)];
        }
    }
}
