/*
 * Command-line host that plugs the General domain manager in under the project manager and builds
 * a project on the current directory. With four arguments it creates a domain, fills its settings
 * and prints the saved XML. With one argument it loads a domain from that XML file and prints the
 * manager and domain settings. Any other argument count prints the usage line and returns 1.
 */
using System;
using System.IO;
using GenTool_CsDataServerBase;
using GenTool_CsDataServerBase.Impl;
using GenTool_CsDataServerDomGeneral;

namespace Example
{
    ///<summary>Does the host's part: plugs the General domain manager in, then creates or loads a General domain</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            DomainManagerCreator managerCreator = new DomainManagerCreator();
            // The key is ProjectManager's namespace, the same value ProjectManager.ManagerType
            // returns, so CreateChildManagers matches it. Registration must come before the
            // ProjectManager constructor, because that constructor builds the manager list.
            managerCreator.Register(typeof(ProjectManager).Namespace, typeof(GeneralDomainManager));
            ProjectManager projectManager = new ProjectManager(managerCreator);
            // Index 0 is the General manager because it is the only type registered.
            GeneralDomainManager manager = (GeneralDomainManager)projectManager.Managers[0];
            Project project = new Project(projectManager, Directory.GetCurrentDirectory());

            if (args.Length == 4)
            {
                IDomainCreator creator = manager.CreateDomainCreator();
                // The parent must be set before Create; the tests expect Create without a parent
                // to throw.
                creator.Parent = project;
                IGeneralDomain domain = (IGeneralDomain)creator.Create();
                domain.HwPlatform = args[0];
                domain.Derivative = args[1];
                domain.Compiler = args[2];
                domain.TargetRootFolder = args[3];
                Console.WriteLine(domain.Save());
                return 0;
            }
            if (args.Length == 1)
            {
                IDomainLoader loader = manager.CreateDomainLoader();
                // The file's text becomes the loader's data before Create parses it.
                loader.DomainData = File.ReadAllText(args[0]);
                loader.Parent = project;
                IGeneralDomain domain = (IGeneralDomain)loader.Create();
                Console.WriteLine("ManagerType: " + manager.ManagerType);
                Console.WriteLine("Version: " + manager.VersionAsString);
                Console.WriteLine("HwPlatform: " + domain.HwPlatform);
                Console.WriteLine("Derivative: " + domain.Derivative);
                Console.WriteLine("Compiler: " + domain.Compiler);
                Console.WriteLine("TargetRootFolder: " + domain.TargetRootFolder);
                // Shows the stored value next to its resolved form. For example, a relative
                // "out/gen" run from /work resolves to /work/out/gen, while a rooted path stays as
                // it is.
                Console.WriteLine("Resolved TargetRootFolder: " + domain.ResolvePath(domain.TargetRootFolder));
                return 0;
            }
            Console.WriteLine("usage: Example HwPlatform Derivative Compiler TargetRootFolder | Example <general domain xml file>");
            return 1;
        }
    }
}
