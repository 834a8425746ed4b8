/*
 * Domain manager for GeneralDomain: it hands out creators and loaders bound to itself, reports its
 * type as its namespace name and reports its version from its own assembly. The constructor keeps
 * the parent manager and lets the supplied DomainManagerCreator build the child manager list,
 * passing this manager to it.
 */
using System;
using GenTool_CsDataServerBase;
using GenTool_CsDataServerBase.Impl;
using GenTool_CsDataServerBase.Events;
using System.Reflection;
using System.Runtime.InteropServices;

namespace GenTool_CsDataServerDomGeneral
{
    [Serializable, ComVisible(false)]
    public class GeneralDomainManager : IDomainManager, IVersionInfo
	{
        ///<summary>Parent manager</summary>
        private IDomainManager      mParentManager;
        ///<summary>Manager list</summary>
        private IDomainManagerList  mDomainManagerList;

        #region CON/DESTRUCTOR
        ///<summary>Constructor</summary>
		public GeneralDomainManager(IDomainManager mgr,  DomainManagerCreator creator)
		{
            this.mParentManager  = mgr;
            // The creator receives this before the field is assigned, so Managers still returns
            // null while the child managers are being built.
            this.mDomainManagerList = creator.CreateChildManagers(this);
		}
		#endregion

        #region IDomainManager Members
        ///<summary>Returns available child managers</summary>
        public IDomainManagerList Managers
        {
            get
            {
                return mDomainManagerList;
            }
        }

        ///<summary>Returns parent manager</summary>
        public IDomainManager   Parent
        {
            get
            {
                return mParentManager;
            }
        }

        ///<summary>Returns manager type</summary>
        public string   ManagerType
        {
            get
            {
                // Returns the namespace name, GenTool_CsDataServerDomGeneral; the GeneralDomain
                // constructor uses this string to refuse a second subdomain of the same type under
                // one parent.
                return this.GetType().Namespace;
            }
        }

        ///<summary>Creating a domain cloner is not supported</summary>
        public IDomainCloner   CreateDomainCloner()
        {
            // No cloner is handed out; callers always get NotSupportedException.
            throw new NotSupportedException();
        }

        ///<summary>Creates a domain creator</summary>
        public IDomainCreator  CreateDomainCreator()
        {
            return new GeneralDomainCreator(this);
        }

        ///<summary>Creates a domain loader</summary>
        public IDomainLoader   CreateDomainLoader()
        {
            return new GeneralDomainLoader(this);
        }
        #endregion
        #region IVersionInfo Members
        ///<summary>Returns version as string</summary>
        public string VersionAsString
        {
            get
            {
                // GetExecutingAssembly is the assembly containing this code, the same assembly
                // whose version GeneralDomain.Save writes for this manager.
                return Assembly.GetExecutingAssembly().GetName().Version.ToString();
            }
        }
        #endregion
	}
}
