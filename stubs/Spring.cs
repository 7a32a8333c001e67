// Stand-in for the Spring.NET object container (Spring.Core), which no package registry serves here.
// It reads an objects file of <object id="Name" type="Ns.Type, Assembly" /> entries and creates
// each named object with its parameterless constructor on first request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Spring.Context
{
    public interface IApplicationContext
    {
        Object GetObject(string name);
    }
}

namespace Spring.Context.Support
{
    public class XmlApplicationContext : IApplicationContext
    {
        private readonly Dictionary<string, string> typeNames;
        private readonly Dictionary<string, Object> objects = new Dictionary<string, Object>();

        /// <summary>
        /// location is relative to the application's base directory; a missing or malformed
        /// objects file throws here.
        /// </summary>
        public XmlApplicationContext(string location)
        {
            XDocument document = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, location));
            typeNames = document.Root.Elements("object").ToDictionary(o => o.Attribute("id").Value, o => o.Attribute("type").Value);
        }

        public Object GetObject(string name)
        {
            Object result;
            if (!objects.TryGetValue(name, out result))
            {
                string typeName;
                if (!typeNames.TryGetValue(name, out typeName))
                {
                    throw new ArgumentException(string.Format("No object named '{0}' is defined.", name));
                }

                result = Activator.CreateInstance(Type.GetType(typeName, true));
                objects[name] = result;
            }

            return result;
        }
    }
}
