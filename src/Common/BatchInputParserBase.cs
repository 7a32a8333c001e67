using AlneDex.Archive.Client;
using AlneDex.BatchInput.Common.Contexts;
using AlneDex.BatchInput.Common.Interfaces;
using AlneDex.BatchInput.Common.Parameters;
using AlneDex.BatchInput.Common.Process;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Common;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;

namespace AlneDex.BatchInput.Common
{
    /// <summary>
    /// Reads a batch input definition: its Parameters, its Contexts and each Flow element, which
    /// the derived parser processes.
    /// </summary>
    public abstract class BatchInputParserBase
    {
        protected abstract void ProcessFlow(XElement flowElem, BatchInputProcessInfo info);

        /// <summary>
        /// One parameter per Parameter element, in document order. Type UserCode and CompanyCode
        /// give the session-bound kinds; any other Type names the parameter's value type. Where
        /// values holds the name, that object becomes the Value and must already be of that type.
        /// </summary>
        public List<IBatchInputParameter> GetParameters(string xml, Dictionary<string, Object> values)
        {
            var result = new List<IBatchInputParameter>();
            XElement parametersElem = XDocument.Parse(xml).Root.Element("Parameters");
            if (parametersElem == null)
            {
                return result;
            }

            foreach (XElement parameterElem in parametersElem.Elements("Parameter"))
            {
                string name = parameterElem.Attribute("Name").Value;
                string typeName = parameterElem.Attribute("Type").Value;
                IBatchInputParameter parameter;
                if (typeName == "UserCode")
                {
                    parameter = new UserCodeBatchInputParameter(name);
                }
                else if (typeName == "CompanyCode")
                {
                    parameter = new CompanyCodeBatchInputParameter(name);
                }
                else
                {
                    Type parameterType = typeof(BatchInputParameter<>).MakeGenericType(Type.GetType(typeName, true));
                    parameter = (IBatchInputParameter)Activator.CreateInstance(parameterType, name);
                }

                if (values != null && values.ContainsKey(name))
                {
                    parameter.GetType().GetProperty("Value").SetValue(parameter, values[name]);
                }

                result.Add(parameter);
            }

            return result;
        }

        /// <summary>
        /// Builds the process info (session, parameters, the declared XmlFile and CsvFile contexts
        /// read from the archive, and context under its own name), processes each Flow element and
        /// returns the report that the releases wrote.
        /// </summary>
        public string ExecuteXmlString(string xml, Dictionary<string, Object> parameters, string userCode, string companyCode, IContext context, string[] owners, string[] ownerTypes, ProcessInfo pInfo, ApplicationInfo aInfo)
        {
            XElement root = XDocument.Parse(xml).Root;
            var info = new BatchInputProcessInfo();
            info.SessionInfo = new SessionInfo { ResponsibleUser = userCode, LoggedCompanyCode = companyCode };
            info.ProcessInfo = pInfo;
            info.ApplicationInfo = aInfo;

            foreach (IBatchInputParameter parameter in GetParameters(xml, parameters))
            {
                info.CurrentParameters[parameter.Name] = parameter;
            }

            XElement contextsElem = root.Element("Contexts");
            if (contextsElem != null)
            {
                var archiveClient = new ClientArchive();
                foreach (XElement contextElem in contextsElem.Elements())
                {
                    string name = contextElem.Attribute("Name").Value;
                    byte[] contents = archiveClient.RetrieveFileData(contextElem.Attribute("FileId").Value, owners, ownerTypes);
                    string text = Encoding.UTF8.GetString(contents);
                    if (contextElem.Name.LocalName == "XmlFile")
                    {
                        var fields = new XmlFieldCollection();
                        foreach (XElement fieldElem in contextElem.Elements("Field"))
                        {
                            fields.Add(fieldElem.Attribute("Name").Value, fieldElem.Attribute("Path").Value);
                        }

                        info.CurrentContexts[name] = new XmlFileContext(name, XDocument.Parse(text), contextElem.Attribute("XPath").Value, fields);
                    }
                    else if (contextElem.Name.LocalName == "CsvFile")
                    {
                        info.CurrentContexts[name] = new CsvFileContext(name, text);
                    }
                }
            }

            if (context != null)
            {
                info.CurrentContexts[context.Name] = context;
            }

            foreach (XElement flowElem in root.Elements("Flow"))
            {
                ProcessFlow(flowElem, info);
            }

            return info.Result.ToString();
        }
    }
}
