/*
 * Tests the factory end to end against the release registered as Release1 and the batch.xml
 * definition. They cover release lookup, a full run's report, an archive file that is absent,
 * parameter listing and typing, and building single objects through release, package and entity.
 */
using AlneDex.BatchInput.Common;
using AlneDex.BatchInput.Common.Contexts;
using AlneDex.BatchInput.Common.Parameters;
using AlneDex.BatchInput.Common.Process;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace AlneDex.BatchInputFactory.Tests
{
    public class FactoryTests
    {
        [Fact]
        public void GetReleaseParserResolvesTheRegisteredReleaseOnceAndReleaseHelperInitializesIt()
        {
            var release = BatchInputFactory.GetReleaseParser("Release1");
            Assert.IsType<TestRelease>(release);
            // A second lookup must return the very same instance, not a new one.
            Assert.Same(release, BatchInputFactory.GetReleaseParser("Release1"));

            var element = new XElement("Release1");
            var info = new BatchInputProcessInfo();
            // GetReleaseByName returns that instance after calling Initialize with this element
            // and info, which LastElement and LastInfo record.
            Assert.Same(release, ReleaseHelper.GetReleaseByName("Release1", element, null, info));
            Assert.Same(element, ((TestRelease)release).LastElement);
            Assert.Same(info, ((TestRelease)release).LastInfo);
        }

        [Fact]
        public void RunBatchInputHandsTheReleaseItsParametersSessionAndContexts()
        {
            var parameters = new Dictionary<string, Object> { { "Country", "Norway" } };
            string report = BatchInputFactory.RunBatchInput("Release1", "batch.xml", null, null, "jdoe", "ACME", parameters, null, null);

            // The expected text traces TestRelease.Initialize: Country from the given parameter,
            // User from the session user, two Amount lines and two Customer lines from the
            // definition's contexts. Line endings are normalised because AppendLine writes
            // Environment.NewLine.
            Assert.Equal("Country: Norway\nUser: jdoe\nAmount: 120\nAmount: 75\nCustomer: Ada Lovelace\nCustomer: Alan Turing\n", report.Replace("\r\n", "\n"));
        }

        [Fact]
        public void RunBatchInputFailsWhenAContextFileIsNotInTheArchive()
        {
            // The exception from reading the archive file is not wrapped, so its message still
            // names absent.csv.
            var ex = Assert.Throws<FileNotFoundException>(() => BatchInputFactory.RunBatchInput("Release1", "missing.xml", null, null, "jdoe", "ACME", null, null, null));
            Assert.Contains("absent.csv", ex.Message);
        }

        [Fact]
        public void GetParametersListsTheDeclaredParametersInOrderWithTheirKinds()
        {
            var parameters = BatchInputFactory.GetParameters("batch.xml", null, null);

            // Order follows the Parameter elements; UserCode and CompanyCode give their own
            // subclasses, and other type names give BatchInputParameter<T> closed over the named
            // type.
            Assert.Equal(new[] { "Country", "Limit", "User", "Company" }, parameters.Select(p => p.Name));
            Assert.IsType<BatchInputParameter<string>>(parameters[0]);
            Assert.IsType<BatchInputParameter<long>>(parameters[1]);
            Assert.IsType<UserCodeBatchInputParameter>(parameters[2]);
            Assert.IsType<CompanyCodeBatchInputParameter>(parameters[3]);
        }

        [Fact]
        public void GetParametersSetsGivenValuesAndRejectsAnUnknownType()
        {
            var parser = new BatchInputParser();
            string xml = "<BatchInput><Parameters><Parameter Name=\"Limit\" Type=\"System.Int64\" /></Parameters></BatchInput>";
            // The value is assigned by reflection: 12L fits a long Value, but the string "12"
            // makes PropertyInfo.SetValue throw ArgumentException instead of being converted.
            var limit = (BatchInputParameter<long>)parser.GetParameters(xml, new Dictionary<string, Object> { { "Limit", 12L } }).Single();
            Assert.Equal(12L, limit.Value);
            Assert.Throws<ArgumentException>(() => parser.GetParameters(xml, new Dictionary<string, Object> { { "Limit", "12" } }));

            byte[] unknown = Encoding.UTF8.GetBytes("<BatchInput><Parameters><Parameter Name=\"X\" Type=\"No.Such.Type\" /></Parameters></BatchInput>");
            // This overload takes the definition as bytes; Type.GetType with throwOnError set
            // raises TypeLoadException for an unknown type name.
            Assert.Throws<TypeLoadException>(() => BatchInputFactory.GetParameters(unknown));
        }

        [Fact]
        public void BuildObjectGoesThroughTheReleasePackageAndEntity()
        {
            // Name maps to the FullName child, so BuildFromXml reads that element's text.
            var fields = new XmlFieldCollection { { "Name", "FullName" } };
            var element = XElement.Parse("<Customer><FullName>Grace Hopper</FullName></Customer>");
            var fromXml = (Customer)BatchInputFactory.BuildObjectFromXmlElement("Release1", "Main", "Customer", element, fields);
            Assert.Equal("Grace Hopper", fromXml.Name);

            // The header here is Amount,Name, so the lookup by header, not by position, is what
            // yields the name.
            var line = new CsvFileContext("Orders", "Amount,Name\n5,Edsger Dijkstra\n").CsvLines.Single();
            var fromCsv = (Customer)BatchInputFactory.BuildObjectFromCsvElement("Release1", "Main", "Customer", line);
            Assert.Equal("Edsger Dijkstra", fromCsv.Name);
        }
    }
}
