using AlneDex.BatchInput.Common.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlneDex.BatchInput.Common.Contexts
{
    /// <summary>
    /// The first line names the columns; every other non-empty line is one CsvLineContext.
    /// Fields are separated by ',' and are not quoted.
    /// </summary>
    public class CsvFileContext : IContext
    {
        public CsvFileContext(string name, string text)
        {
            Name = name;
            string[] lines = text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string[] columns = lines[0].Split(',');
            CsvLines = lines.Skip(1).Select(line => new CsvLineContext(name, columns, line.Split(','))).ToList();
        }

        public string Name { get; private set; }

        public List<CsvLineContext> CsvLines { get; private set; }
    }
}
