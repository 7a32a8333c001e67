/*
 * Supplies the release Release1 that the tests resolve. Initialize records its arguments and
 * writes Country, User, each Amount and each Customer to info.Result. It falls back to an empty
 * list when a list reader returns null. Only the package Main and the entity Customer resolve;
 * other names give null. CustomerEntity builds a Customer either from an XML element through the
 * Name field path or from a CSV row's Name column.
 */
using AlneDex.BatchInput.Common;
using AlneDex.BatchInput.Common.Contexts;
using AlneDex.BatchInput.Common.Interfaces;
using AlneDex.BatchInput.Common.Process;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Entities;
using System;
using System.Xml.Linq;
using System.Xml.XPath;

namespace AlneDex.BatchInputFactory.Tests
{
    // The caller's part: the release registered as Release1 in objects.xml, its package and entity.
    public class TestRelease : IReleaseBase
    {
        /// <summary>
        /// Set on every Initialize, so tests can check which element and info were passed in.
        /// </summary>
        public XElement LastElement { get; private set; }

        public BatchInputProcessInfo LastInfo { get; private set; }

        public void Initialize(XElement batchInputElement, IContext context, BatchInputProcessInfo info)
        {
            LastElement = batchInputElement;
            LastInfo = info;
            info.Result.AppendLine("Country: " + default(string).GetValueFromXElement(batchInputElement, context, info, "Country"));
            info.Result.AppendLine("User: " + default(string).GetValueFromXElement(batchInputElement, context, info, "User"));
            // The ?? covers the null a list reader returns when the element is absent or has no
            // children.
            foreach (var amount in new StringListDataRecord().GetValueFromXElement(batchInputElement, context, info, "Amount") ?? new StringListDataRecord())
            {
                info.Result.AppendLine("Amount: " + amount);
            }

            // Release1, Main and Customer are resolved through this release's GetPackageByName and
            // then TestPackage.GetEntityByName.
            foreach (var customer in new CustomList<Customer>().GetNIECollectionValueFromXElement(batchInputElement, context, info, "Customers", "Release1", "Main", "Customer") ?? new CustomList<Customer>())
            {
                info.Result.AppendLine("Customer: " + customer.Name);
            }
        }

        public IPackageBase GetPackageByName(string name)
        {
            // Returns a new package on each call; any name other than Main gives null.
            return name == "Main" ? new TestPackage() : null;
        }
    }

    public class TestPackage : IPackageBase
    {
        public IEntityBase GetEntityByName(string name)
        {
            // Returns a new entity on each call; any name other than Customer gives null.
            return name == "Customer" ? new CustomerEntity() : null;
        }
    }

    public class CustomerEntity : IEntityBase
    {
        public Object BuildFromXml(XElement dataElem, XmlFieldCollection fields)
        {
            // With Name mapped to FullName, <Customer><FullName>x</FullName></Customer> gives x.
            return new Customer { Name = dataElem.XPathSelectElement(fields["Name"]).Value };
        }

        public Object BuildFromCsvLine(CsvLineContext csv)
        {
            return new Customer { Name = csv.GetFieldByName("Name") };
        }
    }

    public class Customer : IBaseEntity
    {
        public string Name { get; set; }
    }
}
