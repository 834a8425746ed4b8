// Stand-in for the data server's base library, which is not in the repo.
using System;

namespace GenTool_CsDataServerBase
{
    ///<summary>Resolves paths</summary>
    public interface IPathResolver
    {
        string ResolvePath(string path);
    }

    ///<summary>Version information</summary>
    public interface IVersionInfo
    {
        string VersionAsString { get; }
    }

    ///<summary>Tag name to value</summary>
    public interface ITags
    {
        string this[string name] { get; set; }
    }

    ///<summary>A domain of a project</summary>
    public interface IDomain
    {
        IDomainList Domains { get; }
        IFileReferenceList Files { get; }
        IDomainManager Manager { get; }
        IDomain Parent { get; }
        bool ReadOnly { get; set; }
        ITags Tags { get; }
        string Save();
    }

    ///<summary>Subordinate domains</summary>
    public interface IDomainList
    {
        void Add(IDomain domain);
        IDomain Find(Predicate<IDomain> match);
        IDomain FindByManagerType(string managerType);
    }

    ///<summary>File references</summary>
    public interface IFileReferenceList
    {
        void Add(string path);
    }

    ///<summary>Domain managers</summary>
    public interface IDomainManagerList
    {
        int Count { get; }
        IDomainManager this[int index] { get; }
    }

    ///<summary>Manager of one domain type</summary>
    public interface IDomainManager
    {
        IDomainManagerList Managers { get; }
        IDomainManager Parent { get; }
        string ManagerType { get; }
        IDomainCloner CreateDomainCloner();
        IDomainCreator CreateDomainCreator();
        IDomainLoader CreateDomainLoader();
    }

    ///<summary>Creates a domain under a parent</summary>
    public interface IDomainCreator
    {
        IDomain Parent { get; set; }
        IDomain Create();
    }

    ///<summary>Creates a domain from saved data</summary>
    public interface IDomainLoader : IDomainCreator
    {
        string DomainData { get; set; }
    }

    ///<summary>Creates a domain as copy of a source</summary>
    public interface IDomainCloner : IDomainCreator
    {
        IDomain Source { get; set; }
    }
}
