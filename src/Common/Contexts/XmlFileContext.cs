/*
 * Pairs a parsed document with an XPath and the field map from the declaration's Field children.
 * GetXPathElement returns the first element the XPath selects, or null.
 */
using AlneDex.BatchInput.Common.Interfaces;
using System.Xml.Linq;
using System.Xml.XPath;

namespace AlneDex.BatchInput.Common.Contexts
{
    public class XmlFileContext : IContext
    {
        private readonly XDocument document;
        private readonly string xPath;

        public XmlFileContext(string name, XDocument document, string xPath, XmlFieldCollection fields)
        {
            Name = name;
            this.document = document;
            this.xPath = xPath;
            Fields = fields;
        }

        public string Name { get; private set; }

        public XmlFieldCollection Fields { get; private set; }

        public XElement GetXPathElement()
        {
            // With the XPath /Customers, this returns the document's root element.
            return document.XPathSelectElement(xPath);
        }
    }
}
