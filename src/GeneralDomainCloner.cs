/*
 * Domain cloner that inherits parent selection and domain creation from GeneralDomainCreator but
 * supports no cloning source: both accessors of Source throw NotSupportedException, and
 * SourceChanged is declared but never raised in this class.
 */
using System;
using GenTool_CsDataServerBase;
using GenTool_CsDataServerBase.Impl;
using GenTool_CsDataServerBase.Events;
using System.Runtime.InteropServices;

namespace GenTool_CsDataServerDomGeneral
{
    [Serializable, ComVisible(false)]
    public class GeneralDomainCloner : GeneralDomainCreator, IDomainCloner
    {
        #region Events
        ///<summary>Notification about a changed domain cloner property</summary>
        public event PropertyChanged            SourceChanged;
        #endregion

        #region CON/DESTRUCTOR
        /// <summary>
        /// All construction is delegated to the creator base, which stores the manager and starts
        /// with no parent.
        /// </summary>
        public GeneralDomainCloner(GeneralDomainManager mgr) : base(mgr)
        {
        }
        #endregion

        #region IDomainCloner Members
        ///<summary>Source domain for duplication process; not supported</summary>
        public IDomain Source
        {
            get
            {
                throw new NotSupportedException(); 
            }
            set
            {
                throw new NotSupportedException(); 
            }
        }
        #endregion
    }
}
