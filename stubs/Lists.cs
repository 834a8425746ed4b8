// Stand-in for the data server's base library, which is not in the repo.
using System;
using System.Collections.Generic;
using GenTool_CsDataServerBase.Events;

namespace GenTool_CsDataServerBase.Impl
{
    ///<summary>List that raises its owner's list event on Add</summary>
    public class ChangeList<T>
    {
        private List<T> mItems = new List<T>();
        ///<summary>Returns the owner's current handler</summary>
        private Func<ListPropertyChanged> mChanged;
        private IDomain mOwner;

        public ChangeList(Func<ListPropertyChanged> changed, IDomain owner)
        {
            mChanged = changed;
            mOwner = owner;
        }

        public int Count
        {
            get
            {
                return mItems.Count;
            }
        }

        public T this[int index]
        {
            get
            {
                return mItems[index];
            }
        }

        public void Add(T item)
        {
            mItems.Add(item);
            ListPropertyChanged handler = mChanged();
            if (handler != null)
            {
                handler(mOwner);
            }
        }

        public T Find(Predicate<T> match)
        {
            return mItems.Find(match);
        }
    }

    ///<summary>Subordinate domains</summary>
    public class DomainList : ChangeList<IDomain>, IDomainList
    {
        public DomainList(Func<ListPropertyChanged> changed, IDomain owner) : base(changed, owner)
        {
        }

        ///<summary>Returns the first domain of the given manager type, else null</summary>
        public IDomain FindByManagerType(string managerType)
        {
            return Find(delegate(IDomain domain) { return domain.Manager.ManagerType == managerType; });
        }
    }

    ///<summary>File references</summary>
    public class FileReferenceList : ChangeList<string>, IFileReferenceList
    {
        public FileReferenceList(Func<ListPropertyChanged> changed, IDomain owner) : base(changed, owner)
        {
        }
    }

    ///<summary>Domain managers</summary>
    public class DomainManagerList : List<IDomainManager>, IDomainManagerList
    {
    }
}
