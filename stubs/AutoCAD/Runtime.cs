// Plain stand-in for the AutoCAD API (Autodesk.AutoCAD.Runtime): it is not AutoCAD.
namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>What the host calls on an add-in it loads.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}
