/*
 * Prints the declared parameter names of a batch definition file, which is the first argument or
 * batch.xml. It then runs the CustomerImport release on that file with Country preset and prints
 * the report the release wrote.
 */
using AlneDex.BatchInput.Common.Interfaces;
using AlneDex.BatchInputFactory;
using Fenlalio.CommonLibrary.BusinessTransactions;
using System;
using System.Collections.Generic;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string fileId = args.Length > 0 ? args[0] : "batch.xml";

            Console.WriteLine("Parameters of " + fileId + ":");
            foreach (IBatchInputParameter parameter in BatchInputFactory.GetParameters(fileId, null, null))
            {
                Console.WriteLine("  " + parameter.Name);
            }

            // Only Country is given a value here; the key must match a Parameter name in the
            // definition.
            var parameters = new Dictionary<string, Object> { { "Country", "Norway" } };
            Console.WriteLine("Report:");
            Console.Write(BatchInputFactory.RunBatchInput("CustomerImport", fileId, null, null, "jdoe", "ACME", parameters, new ProcessInfo(), new ApplicationInfo()));
        }
    }
}
