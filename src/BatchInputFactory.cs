/*
 * Exposes static entry points for batch input: release objects come from a Spring XML application
 * context, and file-based calls go through one shared parser. GetReleaseParser creates the context
 * on its first call from the BatchInputResources app setting, then reuses it. RunBatchInput and
 * the fileId overload of GetParameters fetch the file's bytes from the archive client and decode
 * them as UTF-8 before handing the text to the parser. The two Build methods resolve a release by
 * name, then its package, then its entity, and let the entity build the object from XML or from a
 * CSV line.
 */
using AlneDex.BatchInput.Common;
using AlneDex.BatchInput.Common.Contexts;
using AlneDex.BatchInput.Common.Interfaces;
using Spring.Context;
using Spring.Context.Support;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Xml.Linq;

namespace AlneDex.BatchInputFactory
{
    public static class BatchInputFactory
    {

        /// <summary>
        /// One parser instance is shared by every call of this class.
        /// </summary>
        private static BatchInputParser parser = new BatchInputParser();
        /// <summary>
        /// Stays null until the first GetReleaseParser call, then holds the context that all later
        /// calls reuse.
        /// </summary>
        private static IApplicationContext ctx = null;
        private static readonly object ctxLock = new object();

        public static IReleaseBase GetReleaseParser(string releaseName)
        {
            try
            {
                // The null check is locked, so concurrent first calls build one container.
                lock (ctxLock)
                {
                    if (ctx == null)
                    {
                        String resourcesUri = ConfigurationManager.AppSettings["BatchInputResources"];
                        ctx = new XmlApplicationContext(resourcesUri);
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged, and the bare throw rethrows it with its original stack
                // trace, so callers still see the failure.
                Fenlalio.CommonLibrary.Helpers.LogHelper.Instance.Error(ex);
                throw;
            }

            // The lookup runs outside the lock, using the context that was created above or on an
            // earlier call.
            return (IReleaseBase)ctx.GetObject(releaseName);
        }

        public static string RunBatchInput(string releaseName, string fileId, string[] owners, string[] ownerTypes, string userCode, string companyCode, Dictionary<string, Object> parameters, Fenlalio.CommonLibrary.BusinessTransactions.ProcessInfo pInfo, Fenlalio.CommonLibrary.BusinessTransactions.ApplicationInfo aInfo)
        {
            AlneDex.Archive.Client.ClientArchive archiveClient = new AlneDex.Archive.Client.ClientArchive();

            byte[] contents = archiveClient.RetrieveFileData(fileId, owners, ownerTypes);

            // The archive bytes are read as UTF-8 text, so files in other encodings come through
            // as different characters.
            string fileContents = Encoding.UTF8.GetString(contents);

            // The decoded text, the caller's parameters, user and company codes, owners and
            // process and application info go to the shared parser.
            return parser.ExecuteXmlString(fileContents, parameters, userCode, companyCode, null, owners, ownerTypes, pInfo, aInfo);
        }

        public static
            List<IBatchInputParameter> GetParameters(string fileId, string[] owners, string[] ownerTypes)
        {
            AlneDex.Archive.Client.ClientArchive archiveClient = new AlneDex.Archive.Client.ClientArchive();

            byte[] contents = archiveClient.RetrieveFileData(fileId, owners, ownerTypes);
            // Hands off to the byte overload, so both GetParameters paths decode the same way.
            return GetParameters(contents);
        }

        public static
            List<IBatchInputParameter> GetParameters(byte[] fileContents)
        {
            string fileAsString = Encoding.UTF8.GetString(fileContents);
            return parser.GetParameters(fileAsString, null);
        }

        public static
            Object BuildObjectFromXmlElement(string releaseName, string packageName, string entityName, XElement dataElem, XmlFieldCollection xmlFieldCollection)
        {
            // This may be the first call that creates the shared application context.
            IReleaseBase objRelease = GetReleaseParser(releaseName);

            IPackageBase objPackage = objRelease.GetPackageByName(packageName);
            IEntityBase objEntity = objPackage.GetEntityByName(entityName);

            return objEntity.BuildFromXml(dataElem, xmlFieldCollection);
        }

        public static
            Object BuildObjectFromCsvElement(string releaseName, string packageName, string entityName, CsvLineContext csv)
        {
            IReleaseBase objRelease = GetReleaseParser(releaseName);

            IPackageBase objPackage = objRelease.GetPackageByName(packageName);
            IEntityBase objEntity = objPackage.GetEntityByName(entityName);

            return objEntity.BuildFromCsvLine(csv);
        }
    }
}
