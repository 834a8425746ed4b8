using System;
using System.IO;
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

        private Project NewProject()
        {
            return new Project(mProjectManager, Path.GetTempPath());
        }

        private GeneralDomain Create(Project project)
        {
            IDomainCreator creator = mManager.CreateDomainCreator();
            creator.Parent = project;
            return (GeneralDomain)creator.Create();
        }

        [Fact]
        public void CreatorMakesGeneralDomainInProject()
        {
            Project project = NewProject();
            GeneralDomain domain = Create(project);
            Assert.Same(domain, project.Domains.FindByManagerType("GenTool_CsDataServerDomGeneral"));
            Assert.Same(project, domain.Parent);
        }
    }
}
