// Stand-in for the host program's script machine XMachineLib: the interface the reports call.
namespace XMachineLib
{
    public interface IXMachine
    {
        bool IsModuleLoaded(string module);
        void LoadModule(string module);
        void UnloadModule(string module);
        object Call(string function, params object[] args);
    }
}
