/*
 * Tests the reader extensions that turn a child of a definition element into a value. A value can
 * come from a literal Value, a Parameter reference (including the session user and company), or a
 * ContextValue that names one of the contexts Info builds. Scalar, enum, list and entity
 * collection reads are covered, with their absent and empty cases. Each test builds a fresh Info,
 * so no state is shared between tests.
 */
using AlneDex.BatchInput.Common;
using AlneDex.BatchInput.Common.Contexts;
using AlneDex.BatchInput.Common.Parameters;
using AlneDex.BatchInput.Common.Process;
using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace AlneDex.BatchInputFactory.Tests
{
    public class ReaderTests
    {
        /// <summary>
        /// Builds the fixtures: a long parameter Max set to 5, session-bound User and Company
        /// parameters, a two-row CSV context, that context's second row on its own, an element
        /// context, an XML file context whose XPath selects the Customers root, and an object
        /// context.
        /// </summary>
        private static BatchInputProcessInfo Info()
        {
            var info = new BatchInputProcessInfo();
            info.SessionInfo = new SessionInfo { ResponsibleUser = "jdoe", LoggedCompanyCode = "ACME" };
            info.CurrentParameters["Max"] = new BatchInputParameter<long>("Max") { Value = 5 };
            info.CurrentParameters["User"] = new UserCodeBatchInputParameter("User");
            info.CurrentParameters["Company"] = new CompanyCodeBatchInputParameter("Company");
            var orders = new CsvFileContext("Orders", "Name,Amount\r\nAda Lovelace,120\r\nAlan Turing,75\r\n");
            info.CurrentContexts["Orders"] = orders;
            // Index 1 is the second data row, with amount 75, because the header line is not a
            // row.
            info.CurrentContexts["Line"] = orders.CsvLines[1];
            info.CurrentContexts["Row"] = new XmlElementContext("Row", XElement.Parse("<Row><Qty>7</Qty></Row>"), null);
            var customers = XDocument.Parse("<Customers><Customer><FullName>Ada Lovelace</FullName></Customer><Customer><FullName>Alan Turing</FullName></Customer></Customers>");
            info.CurrentContexts["Customers"] = new XmlFileContext("Customers", customers, "/Customers", new XmlFieldCollection { { "Name", "FullName" } });
            // Ids holds boxed longs, which the id list reader returns as 1 and 2.
            info.CurrentContexts["Order"] = new ObjectContext("Order", new { Customer = new { Name = "Ada" }, Ids = new List<Object> { 1L, 2L } });
            return info;
        }

        private static XElement Release(string inner)
        {
            // Wraps the given children in a Release1 root, the shape of a definition element.
            return XElement.Parse("<Release1>" + inner + "</Release1>");
        }

        [Fact]
        public void ScalarReadersTakeALiteralAParameterOrTheSessionCodes()
        {
            var elem = Release("<Limit><Value>12</Value></Limit><Max><Parameter Name=\"Max\" /></Max><U><Parameter Name=\"User\" /></U><C><Parameter Name=\"Company\" /></C>");
            var info = Info();

            // Limit gives the literal 12 and Max gives the parameter's value 5. U and C give the
            // session user and company, although those parameters have no Value.
            Assert.Equal(12L, default(long?).GetValueFromXElement(elem, null, info, "Limit"));
            Assert.Equal(5L, default(long).GetDataContractValueFromXElement(elem, null, info, "Max"));
            Assert.Equal("jdoe", default(string).GetValueFromXElement(elem, null, info, "U"));
            Assert.Equal("ACME", default(string).GetDataContractValueFromXElement(elem, null, info, "C"));
        }

        [Fact]
        public void ScalarReadersReadAContextValueFromAnElementOrAnObjectContextOnly()
        {
            var elem = Release("<Q><ContextValue ContextName=\"Row\" Path=\"Qty\" /></Q><N><ContextValue ContextName=\"Order\" Path=\"Customer.Name\" /></N><Csv><ContextValue ContextName=\"Orders\" /></Csv>");
            var info = Info();

            // The Qty element's text becomes 7, and the path Customer.Name on Order gives Ada. A
            // ContextValue naming the whole CSV file makes a scalar reader throw
            // ArgumentException.
            Assert.Equal(7, default(int).GetValueFromXElement(elem, null, info, "Q"));
            Assert.Equal("Ada", default(string).GetValueFromXElement(elem, null, info, "N"));
            Assert.Throws<ArgumentException>(() => default(short?).GetValueFromXElement(elem, null, info, "Csv"));
        }

        [Fact]
        public void AnAbsentElementGivesNullToANullableReaderAndTheDefaultToAPlainOne()
        {
            var elem = Release("");
            var info = Info();

            // When the child is absent, nullable readers return null and a plain int reader
            // returns 0.
            Assert.Null(default(bool?).GetValueFromXElement(elem, null, info, "Flag"));
            Assert.Null(default(Guid?).GetValueFromXElement(elem, null, info, "Id"));
            Assert.Equal(0, default(int).GetValueFromXElement(elem, null, info, "Count"));
        }

        [Fact]
        public void TheEnumReaderTakesANameAndRejectsAnUndefinedNumber()
        {
            var info = Info();

            // Friday is parsed by name. 99 is not a defined DayOfWeek, and the reader throws
            // exactly Exception, since Assert.Throws does not accept subclasses.
            Assert.Equal(DayOfWeek.Friday, DayOfWeek.Sunday.GetValueFromXElement(Release("<Day>Friday</Day>"), null, info, "Day"));
            Assert.Throws<Exception>(() => DayOfWeek.Sunday.GetValueFromXElement(Release("<Day>99</Day>"), null, info, "Day"));
        }

        [Fact]
        public void ListReadersReadEveryContextKind()
        {
            var elem = Release("<Qty><ContextValue ContextName=\"Row\" Path=\"Qty\" /></Qty>"
                + "<Names><ContextValue ContextName=\"Customers\" Path=\"FullName\" /></Names>"
                + "<Ids><ContextValue ContextName=\"Order\" Path=\"Ids\" /></Ids>"
                + "<Amount><ContextValue ContextName=\"Line\" /></Amount>"
                + "<Name><ContextValue ContextName=\"Orders\" /></Name>");
            var info = Info();

            // With no Path, a CSV context is read by the list element's own name as column: Amount
            // on the single row gives 75, and Name on the file gives the name of each row.
            // Customers with FullName gives the name of each element under the root, and Ids gives
            // the object's list.
            Assert.Equal(new[] { 7 }, new CustomList<int>().GetValueFromXElement(elem, null, info, "Qty"));
            Assert.Equal(new[] { "Ada Lovelace", "Alan Turing" }, new StringListDataRecord().GetDataContractValueFromXElement(elem, null, info, "Names"));
            Assert.Equal(new[] { 1L, 2L }, new EntityIdListDataRecord().GetDataContractValueFromXElement(elem, null, info, "Ids"));
            Assert.Equal(new[] { 75L }, new CustomList<long>().GetValueFromXElement(elem, null, info, "Amount"));
            Assert.Equal(new[] { "Ada Lovelace", "Alan Turing" }, new CustomList<string>().GetValueFromXElement(elem, null, info, "Name"));
        }

        [Fact]
        public void ListReadersTakeTheWrapperFormRejectOtherChildrenAndGiveNullWhenAbsentOrEmpty()
        {
            var info = Info();

            var wrapped = Release("<Amount><Amount><ContextValue ContextName=\"Orders\" /></Amount></Amount>");
            // An Amount element wrapped in another Amount is accepted and reads the Amount column
            // of every row: 120 and 75.
            Assert.Equal(new[] { "120", "75" }, new StringListDataRecord().GetValueFromXElement(wrapped, null, info, "Amount"));
            var other = Release("<Amount><Value>1</Value></Amount>");
            // A Value child inside a list element throws ArgumentException, while an absent
            // element or one without children gives null.
            Assert.Throws<ArgumentException>(() => new CustomList<long>().GetValueFromXElement(other, null, info, "Amount"));
            Assert.Null(new StringListDataRecord().GetValueFromXElement(Release(""), null, info, "Amount"));
            Assert.Null(new CustomList<int>().GetValueFromXElement(Release("<Amount />"), null, info, "Amount"));
        }

        [Fact]
        public void EntityCollectionsAreBuiltThroughTheRegisteredEntity()
        {
            var elem = Release("<FromXml><ContextValue ContextName=\"Customers\" Path=\".\" /></FromXml><FromCsv><ContextValue ContextName=\"Orders\" /></FromCsv><None />");
            var info = Info();

            // Path . on the file context hands each Customer element to
            // CustomerEntity.BuildFromXml with the context's Fields, and the CSV context hands
            // each row to BuildFromCsvLine. An element without children gives an empty list; an
            // absent one gives null.
            var fromXml = new CustomList<Customer>().GetNIECollectionValueFromXElement(elem, null, info, "FromXml", "Release1", "Main", "Customer");
            Assert.Equal(new[] { "Ada Lovelace", "Alan Turing" }, fromXml.Select(c => c.Name));
            var fromCsv = new CustomList<Customer>().GetNIECollectionValueFromXElement(elem, null, info, "FromCsv", "Release1", "Main", "Customer");
            Assert.Equal(new[] { "Ada Lovelace", "Alan Turing" }, fromCsv.Select(c => c.Name));
            Assert.Empty(new CustomList<Customer>().GetNIECollectionValueFromXElement(elem, null, info, "None", "Release1", "Main", "Customer"));
            Assert.Null(new CustomList<Customer>().GetNIECollectionValueFromXElement(elem, null, info, "Absent", "Release1", "Main", "Customer"));
        }
    }
}
