/*
 * Builds a GeneralDomain from saved XML: a caller sets Parent and DomainData, then calls Create.
 * Create lets the base creator check the parent and construct the domain, which attaches itself to
 * that parent, and afterwards applies the stored XML through Reload.
 */
using System;
using GenTool_CsDataServerBase;
using GenTool_CsDataServerBase.Impl;
using GenTool_CsDataServerBase.Events;
using System.IO;
using System.Runtime.InteropServices;

namespace GenTool_CsDataServerDomGeneral
{
    [Serializable, ComVisible(false)]
    public class GeneralDomainLoader : GeneralDomainCreator, IDomainLoader
	{
        ///<summary>The XML domain data</summary>
        private String                mDomainData;

		#region Events
        ///<summary>Notification about a changed domain data property</summary>
        public event StringPropertyChanged   DomainDataChanged;
		#endregion

		public GeneralDomainLoader(GeneralDomainManager mgr)
			: base(mgr)
		{
            // DomainData starts as an empty string, not null.
            mDomainData = "";
		}
            
		#region IDomainLoader Members

        ///<summary>Returns or sets domain data property</summary>
        public String DomainData
        {
            get
            {
                return mDomainData;
            }
            set
            {
                if (mDomainData != value)
                {
                    string oldVal = mDomainData;
                    mDomainData = value;
                    Events.OnStringPropertyChanged(DomainDataChanged, this, oldVal);
                }
            }
        }

        //!Creates IDomain
        public new IDomain Create()
        {
            // Create hides the base method with new, so a call through a GeneralDomainCreator
            // reference runs the base version and skips Reload.
            GeneralDomain domain = (GeneralDomain)base.Create();
			domain.Reload(mDomainData);
            return domain;
        }
        #endregion
	}
}
