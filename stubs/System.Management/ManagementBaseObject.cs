// Stand-in for Windows' WMI client (System.Management): one answer's properties, as the searcher read them.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// Read-only in this stub, unlike System.Management, whose indexer can also set a property.
        /// </summary>
        public object this[string propertyName]
        {
            get { return GetPropertyValue(propertyName); }
        }

        public object GetPropertyValue(string propertyName)
        {
            if (!properties.TryGetValue(propertyName, out var value))
                throw new ManagementException("Not found");
            return value;
        }
    }
}
