/*
 * xUnit tests of the General domain plug-in. The constructor builds a fresh project manager with
 * the General manager registered under it, and xUnit runs it again for each test. The helpers
 * create projects on the temp folder, then create or load domains through the creator and loader
 * interfaces a host would use. The tests cover registration, parent and uniqueness rules, change
 * events, the save and load round trip, rejection of bad data on load, nesting of child domains,
 * and path resolution.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using GenTool_CsDataServerBase;
using GenTool_CsDataServerBase.Impl;
using GenTool_CsDataServerDomGeneral;
using Xunit;

namespace GenTool_CsDataServerDomGeneral.Tests
{
    public class GeneralDomainTests
    {
        ///<summary>The host's part: the General manager plugged in under the project manager</summary>
        private ProjectManager mProjectManager;
        private GeneralDomainManager mManager;

        public GeneralDomainTests()
        {
            DomainManagerCreator creator = new DomainManagerCreator();
            creator.Register(typeof(ProjectManager).Namespace, typeof(GeneralDomainManager));
            mProjectManager = new ProjectManager(creator);
            mManager = (GeneralDomainManager)mProjectManager.Managers[0];
        }

        #region helpers
        private Project NewProject()
        {
            // The temp folder is the project folder, so the path test can predict resolved paths.
            return new Project(mProjectManager, Path.GetTempPath());
        }

        private GeneralDomain Create(Project project)
        {
            IDomainCreator creator = mManager.CreateDomainCreator();
            creator.Parent = project;
            return (GeneralDomain)creator.Create();
        }

        ///<summary>Loads through the loader's IDomainCreator, as a host holding a creator would</summary>
        private GeneralDomain Load(string xml, Project project)
        {
            IDomainLoader loader = mManager.CreateDomainLoader();
            loader.DomainData = xml;
            loader.Parent = project;
            // The loader is called through its IDomainCreator base, so loading must work by that
            // route too.
            return (GeneralDomain)((IDomainCreator)loader).Create();
        }
        #endregion

        [Fact]
        public void ManagerPlugsInUnderProjectManager()
        {
            Assert.Equal(1, mProjectManager.Managers.Count);
            Assert.Same(mProjectManager, mManager.Parent);
            // Nothing is registered under the General manager's type, so it has no child managers.
            Assert.Equal(0, mManager.Managers.Count);
            // The manager type is the manager's namespace, the same value used to find its domain
            // in a project.
            Assert.Equal("GenTool_CsDataServerDomGeneral", mManager.ManagerType);
            Assert.Equal(typeof(GeneralDomainManager).Assembly.GetName().Version.ToString(), mManager.VersionAsString);
        }

        [Fact]
        public void CreatorMakesOneGeneralDomainPerProject()
        {
            Project project = NewProject();
            GeneralDomain domain = Create(project);
            Assert.Same(domain, project.Domains.FindByManagerType("GenTool_CsDataServerDomGeneral"));
            Assert.Same(project, domain.Parent);
            // The project already holds a General domain, so the test expects the refusal when
            // Parent is set, not later in Create.
            Assert.Throws<DataServerException>(() => mManager.CreateDomainCreator().Parent = project);
        }

        [Fact]
        public void CreatorRefusesMissingOrNonProjectParent()
        {
            Assert.Throws<DataServerException>(() => mManager.CreateDomainCreator().Create());
            IDomainCreator creator = mManager.CreateDomainCreator();
            // A GeneralDomain is not a Project. The test expects it to be ignored without an
            // exception, which leaves Parent null.
            creator.Parent = Create(NewProject());
            Assert.Null(creator.Parent);
            creator.Parent = NewProject();
            // Setting null clears the project set just before, so Create fails again.
            creator.Parent = null;
            Assert.Null(creator.Parent);
            Assert.Throws<DataServerException>(() => creator.Create());
        }

        [Fact]
        public void SettingsRaiseChangesWithOldValue()
        {
            GeneralDomain domain = Create(NewProject());
            List<string> oldValues = new List<string>();
            domain.HwPlatform = "TC2xx";
            // The handler is added after "TC2xx" is set, so that change is not recorded. The
            // repeated "TC3xx" raises nothing, which leaves the single entry "TC2xx>TC3xx".
            domain.HwPlatformChanged += delegate(object sender, string oldValue) { oldValues.Add(oldValue + ">" + ((GeneralDomain)sender).HwPlatform); };
            domain.HwPlatform = "TC3xx";
            domain.HwPlatform = "TC3xx";
            Assert.Equal(new[] { "TC2xx>TC3xx" }, oldValues);

            List<bool> readOnly = new List<bool>();
            domain.ReadOnlyChanged += delegate(object sender, bool oldValue) { readOnly.Add(oldValue); };
            domain.ReadOnly = true;
            // ReadOnly starts false, so setting it to true reports false as the old value.
            Assert.Equal(new[] { false }, readOnly);
        }

        [Fact]
        public void SavedDomainLoadsBack()
        {
            GeneralDomain domain = Create(NewProject());
            domain.HwPlatform = "TC3xx";
            domain.Derivative = "TC397";
            domain.Compiler = "Tasking";
            domain.TargetRootFolder = "out/gen";
            domain.Tags["owner"] = "team";

            // A second project is needed because the first already holds a General domain.
            Project project = NewProject();
            GeneralDomain loaded = Load(domain.Save(), project);
            Assert.Same(loaded, project.Domains.FindByManagerType(mManager.ManagerType));
            Assert.Equal(new[] { "TC3xx", "TC397", "Tasking", "out/gen", "team" },
                new[] { loaded.HwPlatform, loaded.Derivative, loaded.Compiler, loaded.TargetRootFolder, loaded.Tags["owner"] });
        }

        [Fact]
        public void LoaderRefusesForeignOldAndMalformedData()
        {
            string xml = Create(NewProject()).Save();
            // Rewriting the manager type name in the saved XML makes the type check on load fail.
            Assert.Throws<DataServerException>(() => Load(xml.Replace("GenTool_CsDataServerDomGeneral.GeneralDomainManager\"", "Other.Manager\""), NewProject()));
            // Lowering PersistencyVersion from 1 to 0 is expected to fall below the oldest version
            // that can be loaded.
            Assert.Throws<DataServerException>(() => Load(xml.Replace("PersistencyVersion=\"1\"", "PersistencyVersion=\"0\""), NewProject()));
            // Truncated XML fails in the XML parser, so the error is an XmlException rather than a
            // DataServerException.
            Assert.Throws<XmlException>(() => Load("<GeneralDomain", NewProject()));
        }

        [Fact]
        public void ChildDomainsAreSavedInsideParentAndUniquePerManagerType()
        {
            GeneralDomain parent = Create(NewProject());
            // Constructing a domain with a GeneralDomain parent nests it, so its settings appear
            // inside the parent's Domains element.
            GeneralDomain child = new GeneralDomain(mManager, parent);
            child.Compiler = "Tasking";

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(parent.Save());
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            // XPath matches namespaced elements only through a prefix, so g is bound to the
            // namespace of the saved XML.
            ns.AddNamespace("g", "http://www.toolvendor.example/GenTool_CsDataServerDomGeneral");
            Assert.Equal("Tasking", doc.SelectSingleNode("/g:GeneralDomain/g:Domains/g:GeneralDomain/g:GeneralDomainInfo/g:Compiler", ns).InnerText);
            // A second General child under the same parent is refused.
            Assert.Throws<DataServerException>(() => new GeneralDomain(mManager, parent));
        }

        [Fact]
        public void ResolvePathJoinsRelativeToProjectFolderAndKeepsRooted()
        {
            GeneralDomain domain = Create(NewProject());
            // A relative path is joined to the project folder and normalised by GetFullPath, while
            // a rooted path is returned unchanged.
            Assert.Equal(Path.GetFullPath(Path.Combine(Path.GetTempPath(), "out/gen")), domain.ResolvePath("out/gen"));
            string rooted = Path.Combine(Path.GetTempPath(), "abs");
            Assert.Equal(rooted, domain.ResolvePath(rooted));
        }
    }
}
