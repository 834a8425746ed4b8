// Stand-in for the data server's base library and the host's project and root manager, which are not in the repo.
using System;
using System.Collections.Generic;
using System.IO;
using GenTool_CsDataServerBase.Events;

namespace GenTool_CsDataServerBase.Impl
{
    ///<summary>Creates the managers that plug in under a parent manager type</summary>
    public class DomainManagerCreator
    {
        ///<summary>Registered (parent manager type, manager type) pairs</summary>
        private List<KeyValuePair<string, Type>> mRegistered = new List<KeyValuePair<string, Type>>();

        public void Register(string parentManagerType, Type managerType)
        {
            mRegistered.Add(new KeyValuePair<string, Type>(parentManagerType, managerType));
        }

        ///<summary>Creates one manager of each type registered under parent's type</summary>
        public DomainManagerList CreateChildManagers(IDomainManager parent)
        {
            DomainManagerList list = new DomainManagerList();
            foreach (KeyValuePair<string, Type> entry in mRegistered)
            {
                if (entry.Key == parent.ManagerType)
                {
                    list.Add((IDomainManager)Activator.CreateInstance(entry.Value, parent, this));
                }
            }
            return list;
        }
    }

    ///<summary>The host's root manager; creating and loading projects is the host's</summary>
    public class ProjectManager : IDomainManager
    {
        private IDomainManagerList mManagers;

        public ProjectManager(DomainManagerCreator creator)
        {
            mManagers = creator.CreateChildManagers(this);
        }

        public IDomainManagerList Managers
        {
            get
            {
                return mManagers;
            }
        }

        public IDomainManager Parent
        {
            get
            {
                return null;
            }
        }

        public string ManagerType
        {
            get
            {
                return GetType().Namespace;
            }
        }

        public IDomainCloner CreateDomainCloner()
        {
            throw new NotSupportedException();
        }

        public IDomainCreator CreateDomainCreator()
        {
            throw new NotSupportedException();
        }

        public IDomainLoader CreateDomainLoader()
        {
            throw new NotSupportedException();
        }
    }

    ///<summary>The host's project on a folder</summary>
    public class Project : IDomain, IPathResolver
    {
        private IDomainManager mManager;
        private string mFolder;
        private DomainList mDomainList;
        private FileReferenceList mFileReferenceList;
        private Tags mTags = new Tags();

        ///<summary>Notification about a changed domain list</summary>
        public event ListPropertyChanged DomainListChanged;
        ///<summary>Notification about a changed file reference list</summary>
        public event ListPropertyChanged FileReferenceListChanged;

        public Project(IDomainManager mgr, string folder)
        {
            mManager = mgr;
            mFolder = folder;
            mDomainList = new DomainList(delegate() { return DomainListChanged; }, this);
            mFileReferenceList = new FileReferenceList(delegate() { return FileReferenceListChanged; }, this);
        }

        public IDomainList Domains
        {
            get
            {
                return mDomainList;
            }
        }

        public IFileReferenceList Files
        {
            get
            {
                return mFileReferenceList;
            }
        }

        public IDomainManager Manager
        {
            get
            {
                return mManager;
            }
        }

        public IDomain Parent
        {
            get
            {
                return null;
            }
        }

        public bool ReadOnly { get; set; }

        public ITags Tags
        {
            get
            {
                return mTags;
            }
        }

        ///<summary>Returns a Project element holding each domain's XML</summary>
        public string Save()
        {
            string xml = "<Project>";
            for (int i = 0; i < mDomainList.Count; i++)
            {
                xml += mDomainList[i].Save();
            }
            return xml + "</Project>";
        }

        ///<summary>Keeps a rooted path, joins a relative one to the project's folder</summary>
        public string ResolvePath(string path)
        {
            return Path.IsPathRooted(path) ? path : Path.GetFullPath(Path.Combine(mFolder, path));
        }
    }
}
