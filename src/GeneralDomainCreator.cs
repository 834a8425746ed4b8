using System;
using GenTool_CsDataServerBase;
using GenTool_CsDataServerBase.Impl;
using GenTool_CsDataServerBase.Events;
using System.Runtime.InteropServices;

namespace GenTool_CsDataServerDomGeneral
{
    [Serializable, ComVisible(false)]
    public class GeneralDomainCreator : IDomainCreator
	{
        private GeneralDomainManager  mDomainManager;
        private IDomain     mParentDomain;

        #region Events
        ///<summary>Notification of changed parent</summary>
        public event PropertyChanged    ParentChanged;
		#endregion

		public GeneralDomainCreator(GeneralDomainManager mgr)
		{
			mDomainManager = mgr;
            mParentDomain = null;
		}
            
        #region IDomainCreator Members
        ///<summary>Set or returns parent domain</summary>
        public IDomain Parent
        {
            get
            {
                return mParentDomain;
            }
            set
            {
                // Only a Project parent that differs from the current one is accepted; any other
                // type is silently ignored, and a null value clears the parent.
                if (value == null && mParentDomain != null)
                {
                    IDomain oldDom = mParentDomain;
                    mParentDomain = null;
                    Events.OnPropertyChanged(ParentChanged, this, oldDom);
                }
                else if (mParentDomain != value && value.GetType() == typeof(Project))
                {//only one general domain per project allowed
                    // The exact type is compared, not the manager type, so a subclass of
                    // GeneralDomain would not count as a general domain.
                    if (value.Domains.Find(
                        delegate(IDomain domain)
                        {
                            return (domain.GetType() == typeof(GeneralDomain));
                        })
                        == null)
                    {
                        // This test always passes, because value has already been dereferenced
                        // above.
                        if (value != null)
                        {
                            IDomain oldDom = mParentDomain;
                            mParentDomain = value;
                            Events.OnPropertyChanged(ParentChanged, this, oldDom);
                        }
                    }
                    else //there is already a general domain
                    {
                        throw new GenTool_CsDataServerBase.Impl.DataServerException("Project has already a general domain");
                    }
                }
            }
        }

        ///<summary>Creates IDomain</summary>
        public IDomain Create()
        {
            if (mParentDomain == null)
            {
                // Create needs a parent, and the Parent setter accepts only a Project, so Parent
                // must be set to a Project first.
                throw new DataServerException("Parent is null");
            }
            return new GeneralDomain(mDomainManager, mParentDomain);
        }
        #endregion
	}
}
