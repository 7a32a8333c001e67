/*
 * Wraps one XML element under a name, with optional mapping fields. GetData evaluates an XPath
 * relative to that element and returns the first matching element, or null when nothing matches.
 */
using AlneDex.BatchInput.Common.Interfaces;
using System.Xml.Linq;
using System.Xml.XPath;

namespace AlneDex.BatchInput.Common.Contexts
{
    public class XmlElementContext : IContext
    {
        private readonly XElement element;

        public XmlElementContext(string name, XElement element, XmlFieldCollection mappingFields)
        {
            Name = name;
            this.element = element;
            MappingFields = mappingFields;
        }

        public string Name { get; private set; }

        public XmlFieldCollection MappingFields { get; private set; }

        /// <summary>
        /// Evaluates path relative to the element, so "." is the element itself.
        /// </summary>
        public XElement GetData(string path)
        {
            // On <Row><Qty>7</Qty></Row>, the path Qty gives the Qty element.
            return element.XPathSelectElement(path);
        }
    }
}
