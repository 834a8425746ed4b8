using System;
using GenTool_CsDataServerBase.Events;
using GenTool_CsDataServerBase;
using System.Runtime.InteropServices;

namespace GenTool_CsDataServerDomGeneral
{
    /// <summary>
    /// This GUID is the COM identity of the interface, so it must stay fixed for existing COM
    /// clients to bind.
    /// </summary>
    [Guid("85b91052-7771-4967-bcde-5094cb485236"), ComVisible(true)]
    public interface IGeneralDomain : IDomain, IPathResolver
    {
        // Custom Properties Start
        ///<summary>Notification about a changed hardware platform</summary>
        event StringPropertyChanged HwPlatformChanged;
        ///<summary>Notification about a changed derivative platform</summary>
        event StringPropertyChanged DerivativeChanged;
        ///<summary>Notification about a changed CM compiler</summary>
        event StringPropertyChanged CompilerChanged;
        ///<summary>Notification about a changed target root folder</summary>
        event StringPropertyChanged TargetRootFolderChanged;
        
        ///<summary>Returns or sets hardware platform</summary>
        string HwPlatform { get; set; }
        ///<summary>Returns or sets derivative</summary>
        string Derivative { get; set; }
        ///<summary>Returns or sets CM compiler</summary>
        string Compiler { get; set; }
        ///<summary>Returns or sets target root folder</summary>
        string TargetRootFolder { get; set; }
        // Custom Properties End
    }
}
