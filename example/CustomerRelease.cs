/*
 * Builds a text report for a batch run. Initialize reads Country and User, every Amount value and
 * a customer collection from the definition element, and appends one line each to info.Result. The
 * collection read names CustomerImport, Customers and Customer. Because both lookups return this,
 * the same object acts as release, package and entity, so its own BuildFromXml or BuildFromCsvLine
 * makes each Customer.
 */
using AlneDex.BatchInput.Common;
using AlneDex.BatchInput.Common.Contexts;
using AlneDex.BatchInput.Common.Interfaces;
using AlneDex.BatchInput.Common.Process;
using AlneDex.BatchInputFactory;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Entities;
using System;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Example
{
    /// <summary>
    /// The release registered as CustomerImport: it reads its definition element and writes one
    /// report line per value or customer.
    /// </summary>
    public class CustomerRelease : IReleaseBase, IPackageBase, IEntityBase
    {
        public void Initialize(XElement batchInputElement, IContext context, BatchInputProcessInfo info)
        {
            info.Result.AppendLine("Country: " + default(string).GetValueFromXElement(batchInputElement, context, info, "Country"));
            info.Result.AppendLine("Imported by: " + default(string).GetValueFromXElement(batchInputElement, context, info, "User"));
            foreach (string amount in new StringListDataRecord().GetValueFromXElement(batchInputElement, context, info, "Amount"))
            {
                info.Result.AppendLine("Order amount: " + amount);
            }

            foreach (Customer customer in new CustomList<Customer>().GetNIECollectionValueFromXElement(batchInputElement, context, info, "Customers", "CustomerImport", "Customers", "Customer"))
            {
                info.Result.AppendLine("Customer: " + customer.Name);
            }
        }

        /// <summary>
        /// Ignores name, so every package name resolves to this object.
        /// </summary>
        public IPackageBase GetPackageByName(string name)
        {
            return this;
        }

        /// <summary>
        /// Ignores name, so every entity name resolves to this object.
        /// </summary>
        public IEntityBase GetEntityByName(string name)
        {
            return this;
        }

        public Object BuildFromXml(XElement dataElem, XmlFieldCollection fields)
        {
            // fields["Name"] is an XPath relative to dataElem; with Name mapped to FullName,
            // <Customer><FullName>x</FullName></Customer> gives x.
            return new Customer { Name = dataElem.XPathSelectElement(fields["Name"]).Value };
        }

        public Object BuildFromCsvLine(CsvLineContext csv)
        {
            // The column is found by header name, so column order in the file does not matter.
            return new Customer { Name = csv.GetFieldByName("Name") };
        }
    }

    public class Customer : IBaseEntity
    {
        public string Name { get; set; }
    }
}
