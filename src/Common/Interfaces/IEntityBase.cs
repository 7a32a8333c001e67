/*
 * Builds one entity object from an XML element with its field paths, or from one CSV row.
 */
using AlneDex.BatchInput.Common.Contexts;
using System;
using System.Xml.Linq;

namespace AlneDex.BatchInput.Common.Interfaces
{
    public interface IEntityBase
    {
        Object BuildFromXml(XElement dataElem, XmlFieldCollection fields);

        Object BuildFromCsvLine(CsvLineContext csv);
    }
}
