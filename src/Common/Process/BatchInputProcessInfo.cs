/*
 * Carries one run's state: contexts and parameters keyed by name, the session, process and
 * application info, and the Result report. ExecuteXmlString fills it once and passes the same
 * instance to every Flow element, so text written to Result by an earlier flow stays in place for
 * later ones.
 */
using AlneDex.BatchInput.Common.Interfaces;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Common;
using System.Collections.Generic;
using System.Text;

namespace AlneDex.BatchInput.Common.Process
{
    public class BatchInputProcessInfo
    {
        public Dictionary<string, IContext> CurrentContexts { get; } = new Dictionary<string, IContext>();

        public Dictionary<string, IBatchInputParameter> CurrentParameters { get; } = new Dictionary<string, IBatchInputParameter>();

        public SessionInfo SessionInfo { get; set; }

        public ProcessInfo ProcessInfo { get; set; }

        public ApplicationInfo ApplicationInfo { get; set; }

        /// <summary>
        /// The report that the releases write; ExecuteXmlString returns its text.
        /// </summary>
        public StringBuilder Result { get; } = new StringBuilder();
    }
}
