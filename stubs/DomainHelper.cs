// Stand-in for the data server's base library, which is not in the repo.
using System;
using System.Collections.Generic;
using System.Xml;

namespace GenTool_CsDataServerBase.Impl
{
    ///<summary>Error of the data server</summary>
    public class DataServerException : Exception
    {
        public DataServerException(string message) : base(message)
        {
        }
    }

    ///<summary>Writes and checks the version attributes of saved domains</summary>
    public static class DomainHelper
    {
        public static void SaveVersion(XmlNode node, Version appVersion, int persistencyVersion, int persistencyLCVersion)
        {
            XmlElement elem = (XmlElement)node;
            elem.SetAttribute("AppVersion", appVersion.ToString());
            elem.SetAttribute("PersistencyVersion", persistencyVersion.ToString());
            elem.SetAttribute("PersistencyLCVersion", persistencyLCVersion.ToString());
        }

        ///<summary>Throws when node is not of the given type or older than the oldest readable version</summary>
        public static void LoadCheckVersion(XmlElement node, int persistencyLCVersion, string type, out int appVersion, out int persistencyVersion)
        {
            string nodeType = node.GetAttribute("type");
            if (nodeType != type)
            {
                throw new DataServerException("Data of type '" + nodeType + "' cannot be loaded as '" + type + "'.");
            }
            persistencyVersion = int.Parse(node.GetAttribute("PersistencyVersion"));
            if (persistencyVersion < persistencyLCVersion)
            {
                throw new DataServerException("Persistency version " + persistencyVersion + " is older than " + persistencyLCVersion + ", the oldest that can be loaded.");
            }
            appVersion = new Version(node.GetAttribute("AppVersion")).Major;
        }
    }

    ///<summary>Tag name to value</summary>
    public class Tags : ITags
    {
        private Dictionary<string, string> mTags = new Dictionary<string, string>();

        public string this[string name]
        {
            get
            {
                return mTags[name];
            }
            set
            {
                mTags[name] = value;
            }
        }

        ///<summary>Appends a Tags element holding one Tag element per tag</summary>
        public void Save(XmlNode parent)
        {
            XmlElement tags = parent.OwnerDocument.CreateElement("Tags", parent.NamespaceURI);
            foreach (KeyValuePair<string, string> tag in mTags)
            {
                XmlElement elem = parent.OwnerDocument.CreateElement("Tag", parent.NamespaceURI);
                elem.SetAttribute("name", tag.Key);
                elem.InnerText = tag.Value;
                tags.AppendChild(elem);
            }
            parent.AppendChild(tags);
        }

        ///<summary>Adds the tags found in node's Tags element</summary>
        public void Load(XmlNode node)
        {
            XmlElement tags = node["Tags", node.NamespaceURI];
            if (tags != null)
            {
                foreach (XmlElement elem in tags.GetElementsByTagName("Tag", node.NamespaceURI))
                {
                    mTags[elem.GetAttribute("name")] = elem.InnerText;
                }
            }
        }
    }
}
