/*
 * Represents one domain node in a tree of domains, holding its subordinate domains, file
 * references, tags and four text settings: hardware platform, derivative, compiler and target root
 * folder. The constructor links the new node into its parent's domain list and refuses a second
 * subdomain of the same manager type. Each setter raises its change event, passing the previous
 * value, but only when the value actually differs. Save writes the node and, recursively, its
 * subdomains as an XML string. Reload checks the version of such a string and then reads back only
 * the four settings and the tags.
 */
using System;
using GenTool_CsDataServerBase;
using GenTool_CsDataServerBase.Impl;
using GenTool_CsDataServerBase.Events;
using System.Xml;
using System.IO;
using System.Runtime.InteropServices;

namespace GenTool_CsDataServerDomGeneral
{
    [Serializable, ComVisible(false)]
    public class GeneralDomain : IGeneralDomain
	{
        ///<summary>Subordinate Domains</summary>
        private  DomainList          mDomainList;
        ///<summary>Associated manager</summary>
        private  GeneralDomainManager  mDomainManager;
        ///<summary>The parent domain</summary>
        private  IDomain     mParentDomain;
        ///<summary>File reference list</summary>
        private  FileReferenceList   mFileReferenceList;
        
        ///<summary>Read only</summary>
        private  bool        mReadOnly;

		#region Events
        ///<summary>Notification about a changed domain list</summary>
        public event ListPropertyChanged    DomainListChanged;
        ///<summary>Notification about a changed file reference list</summary>
        public event ListPropertyChanged    FileReferenceListChanged;
        ///<summary>Notification about a changed domain manager</summary>
        public event PropertyChanged        DomainManagerChanged;
        ///<summary>Notification about a changed parent</summary>
        public event PropertyChanged        ParentChanged;
        ///<summary>Notification about a changed read only state</summary>
        public event BoolPropertyChanged    ReadOnlyChanged;
        
        // custom properties
        ///<summary>Notification about a changed hardware platform</summary>
        public event StringPropertyChanged  HwPlatformChanged;
        ///<summary>Notification about a changed derivative</summary>
        public event StringPropertyChanged  DerivativeChanged;
        ///<summary>Notification about a compiler change</summary>
        public event StringPropertyChanged  CompilerChanged;
        ///<summary>Notification about a changed target folder</summary>
        public event StringPropertyChanged  TargetRootFolderChanged;
        // custom properties END
		#endregion

		#region CON/DESTRUCTOR
        public GeneralDomain(GeneralDomainManager mgr, IDomain parentDomain)
		{
            // The manager must be stored before the duplicate check below, because
            // Manager.ManagerType reads this field through the Manager property.
            mDomainManager = mgr;
            mParentDomain = parentDomain;

            // Both lists receive a delegate that returns the event field rather than its current
            // value; the event fields are still null here, and reading them through the delegate
            // gives the lists the handlers that are subscribed at the moment of the call.
            mDomainList = new DomainList(delegate() { return DomainListChanged; }, this);
            mFileReferenceList = new FileReferenceList(delegate(){return FileReferenceListChanged;}, this);
        	mReadOnly = false;

            // custom initialization
            mHwPlatform = "";
            mDerivative = "";
            mCompiler = "";
            mTargetRootFolder = "";
            // custom initialization END
            
            if (mParentDomain != null)
            {
                // ManagerType is the namespace name of the manager class, so if the parent's list
                // already finds a domain for that type, construction fails here before anything is
                // added to the parent.
                if (mParentDomain.Domains.FindByManagerType(Manager.ManagerType) != null)
                {
                    throw new DataServerException("Domain '" + mParentDomain.Manager.ManagerType +
                                                  "' already contains a subdomain of type '" + Manager.ManagerType + "'. Only one of this type is allowed.");
                }
                // The node registers itself in the parent's list; with a null parent the domain is
                // created detached and no list holds it.
                mParentDomain.Domains.Add(this);
            }
		}
		#endregion
		#region IDomain Members
        ///<summary>Returns the subordinate domains</summary>
        public IDomainList  Domains
        {
            get
            {
                return mDomainList;
            }
        }

        ///<summary>Returns the associated file references</summary>
        public IFileReferenceList   Files
        {
            get
            {
                return mFileReferenceList;
            }
        }
        
        ///<summary>Returns the associated manager</summary>
        public IDomainManager       Manager
        {
            get
            {
                return mDomainManager;
            }
        }

        ///<summary>Returns the parent domain</summary>
        public IDomain              Parent
        {
            get
            {
                return mParentDomain;
            }
        }

        ///<summary>Sets the read only state of the domain</summary>
        public bool                 ReadOnly
        {
            get
            {
                return mReadOnly;
            }
            set
            {
                // Assigning the current value again does nothing, so handlers run only on real
                // changes.
                if (mReadOnly != value)
                {
                    mReadOnly = value;
                    // The handler receives the old state, which is the negation of the newly
                    // stored one: switching from false to true passes false.
                    Events.OnBoolPropertyChanged(ReadOnlyChanged, this, (!mReadOnly));
                }
            }
        }

		#endregion

        // custom properties
        #region private members
        ///<summary>Hardware platform</summary>
        private string  mHwPlatform;
        ///<summary>Derivative</summary>
        private string  mDerivative;
        ///<summary>Compiler</summary>
        private string  mCompiler;
        ///<summary>Target root folder</summary>
        private string  mTargetRootFolder;


        #endregion
        #region IGeneralDomain Members
        ///<summary>Returns or sets hardware platform</summary>
        public string HwPlatform
        {
            get
            {
                return mHwPlatform;
            }
            set
            {
                // Strings are compared by value: setting "" to "A" stores "A" and passes "" as the
                // old value, while setting "A" again raises nothing; Derivative, Compiler and
                // TargetRootFolder follow the same pattern.
                if (mHwPlatform != value)
                {
                    string oldVal = mHwPlatform;
                    mHwPlatform = value; 
                    Events.OnStringPropertyChanged(HwPlatformChanged, this, oldVal);
                }
            }
        }

        ///<summary>Returns or sets derivative</summary>
        public string Derivative
        {
            get
            {
                return mDerivative;
            }
            set
            {
                if (mDerivative != value)
                {
                    string oldVal = mDerivative;
                    mDerivative = value;
                    Events.OnStringPropertyChanged(DerivativeChanged, this, oldVal);
                }
            }
        }

        ///<summary>Returns or sets CM compiler</summary>
        public string Compiler
        {
            get
            {
                return mCompiler;
            }
            set
            {
                if (mCompiler != value)
                {
                    string oldVal = mCompiler;
                    mCompiler = value;
                    Events.OnStringPropertyChanged(CompilerChanged, this, oldVal);
                }
            }
        }

        ///<summary>Returns or sets target root folder</summary>
        public string TargetRootFolder
        {
            get
            {
                return mTargetRootFolder;
            }
            set
            {
                if (mTargetRootFolder != value)
                {
                    string oldVal = mTargetRootFolder;
                    mTargetRootFolder = value;
                    Events.OnStringPropertyChanged(TargetRootFolderChanged, this, oldVal);
                }                
            }
        }
        #endregion
        // custom properties END

        #region Domain Persistency
        ///<summary>Domain persistency version</summary>
		private static int     sPersistencyVersion = 1;
        ///<summary>Domain persistency last compatible version</summary>
		private static int     sPersistencyLCVersion = 1;

        ///<summary>Saves domain content into string</summary>
        public string Save()
        {
            XmlDocument xmlDoc;
            XmlNode     xmlParent;
            XmlNode     xmlSubNode;
            XmlNode     xmlNode;

            xmlDoc = new XmlDocument();
            // The root element is created in the domain's XML namespace, the same one Reload binds
            // to the prefix g; it is never attached to xmlDoc, which only serves as node factory,
            // and its OuterXml is the result.
            xmlParent = xmlDoc.CreateElement("GeneralDomain", "http://www.toolvendor.example/GenTool_CsDataServerDomGeneral");

            // set domain manager type
            XmlAttribute    attr = xmlDoc.CreateAttribute("type");
            // The manager's full type name is written so that Reload can pass the same name to the
            // version check and match the data to this manager type.
            attr.Value = this.mDomainManager.GetType().FullName;
            xmlParent.Attributes.Append(attr);
            
            // add version information
            DomainHelper.SaveVersion(xmlParent, mDomainManager.GetType().Assembly.GetName().Version, sPersistencyVersion, sPersistencyLCVersion);

            // The Domains element is written only when there is at least one subdomain, so a leaf
            // domain carries no empty Domains element.
            if (mDomainList.Count > 0)
            {// save domains
                xmlSubNode = xmlDoc.CreateElement("Domains", "http://www.toolvendor.example/GenTool_CsDataServerDomGeneral");
                for (int i=0; i<mDomainList.Count; i++)
                {
                    // Each subdomain serializes itself to a complete XML string that is appended
                    // to the InnerXml of Domains; every append reparses the element's whole
                    // content, and children keep their list order.
                    string  xmlStr = mDomainList[i].Save(); 
                    xmlSubNode.InnerXml += xmlStr;
                }
                xmlParent.AppendChild(xmlSubNode);
            }

            // Start custom save            
            XmlNode   xmlGeneralDomainInfo;
            XmlNode   xmlController;
            // Layout written here: GeneralDomainInfo holds Controller (with HwPlatform and
            // Derivative) followed by Compiler and TargetRootFolder; the XPath queries in Reload
            // depend on exactly this nesting.
            xmlGeneralDomainInfo = xmlDoc.CreateElement("GeneralDomainInfo", "http://www.toolvendor.example/GenTool_CsDataServerDomGeneral");
            xmlController = xmlDoc.CreateElement("Controller", "http://www.toolvendor.example/GenTool_CsDataServerDomGeneral");
            xmlNode = xmlDoc.CreateElement("HwPlatform", "http://www.toolvendor.example/GenTool_CsDataServerDomGeneral");
            xmlNode.InnerText = mHwPlatform;
            xmlController.AppendChild(xmlNode);
            xmlNode = xmlDoc.CreateElement("Derivative", "http://www.toolvendor.example/GenTool_CsDataServerDomGeneral");
            xmlNode.InnerText = mDerivative;
            xmlController.AppendChild(xmlNode);
            xmlGeneralDomainInfo.AppendChild(xmlController);
            xmlNode = xmlDoc.CreateElement("Compiler", "http://www.toolvendor.example/GenTool_CsDataServerDomGeneral");
            xmlNode.InnerText = mCompiler;
            xmlGeneralDomainInfo.AppendChild(xmlNode);
            xmlNode = xmlDoc.CreateElement("TargetRootFolder", "http://www.toolvendor.example/GenTool_CsDataServerDomGeneral");
            xmlNode.InnerText = mTargetRootFolder;
            xmlGeneralDomainInfo.AppendChild(xmlNode);
            xmlParent.AppendChild(xmlGeneralDomainInfo);
            // End custom save

            // add tags
            mTags.Save(xmlParent);
		    
			// Tags were saved as children of the root before OuterXml is taken, so they are part
			// of the returned string.
			return xmlParent.OuterXml;
		}
        
        #region IPathResolver Members
        ///<summary>Resolves the given path into an absolute path</summary>
        public string ResolvePath(string path)
        {
            // Resolution is delegated to the parent domain, which has to implement IPathResolver
            // for the cast to succeed; path resolution therefore requires a parent.
            return ((IPathResolver)mParentDomain).ResolvePath(path);
        }
        #endregion

		///<summary>Loads the domain content from the given XML string</summary>
		public void Reload(string projectData)
		{
			// The string is parsed into its root element; malformed XML raises an XmlException
			// during the parse.
			XmlElement        xmlNode = (XmlElement)StringToXmlNode(projectData);
			int               appVersion;
            int               persistencyVersion;

            // The version check runs before any field is touched, using the last compatible
            // version and the manager's full type name that Save wrote into the type attribute.
            DomainHelper.LoadCheckVersion(xmlNode, sPersistencyLCVersion, mDomainManager.GetType().FullName, out appVersion, out persistencyVersion);

            // This document only supplies the name table for the namespace manager.
            XmlDocument     doc = new XmlDocument();
            XmlNamespaceManager nsMgr = new XmlNamespaceManager(doc.NameTable);
            // XPath needs a prefix to match elements that live in a namespace, so the namespace
            // Save used is bound to g.
            nsMgr.AddNamespace("g", "http://www.toolvendor.example/GenTool_CsDataServerDomGeneral");
            
            // Start custom load
			XmlNode      elem;
            elem = xmlNode.SelectSingleNode("g:GeneralDomainInfo/g:Controller/g:HwPlatform", nsMgr);
            // Fields are assigned directly rather than through the setters, so loading raises no
            // change events.
            mHwPlatform = elem.InnerText;
            elem = xmlNode.SelectSingleNode("g:GeneralDomainInfo/g:Controller/g:Derivative", nsMgr);
            mDerivative = elem.InnerText;
            elem = xmlNode.SelectSingleNode("g:GeneralDomainInfo/g:Compiler", nsMgr);
            mCompiler = elem.InnerText;
            elem = xmlNode.SelectSingleNode("g:GeneralDomainInfo/g:TargetRootFolder", nsMgr);
            mTargetRootFolder = elem.InnerText;
            // End custom load
            
			// load tags
			mTags.Load(xmlNode);
		}
        #endregion

        #region ITags Members
        /// <summary>
        /// Created by the field initializer and never reassigned, so Save and Reload always have a
        /// tag container.
        /// </summary>
        private Tags mTags = new Tags();

        public ITags Tags
        {
            get
            {
                return mTags;
            }
        }
	    #endregion
    
        #region private methods
        ///<summary>Parses the xmlstring</summary>
        private XmlNode StringToXmlNode(string str)
		{
			// Load XML from string
			XmlDocument	xmlDoc = new XmlDocument();
			// Setting InnerXml parses the whole string; DocumentElement is its root element.
			xmlDoc.InnerXml = str;
			return xmlDoc.DocumentElement;
		}
        #endregion
    }
}
