// Stand-in for the host payroll program's script modules: the functions the reports call through
// the script machine.
using System.Xml.Linq;
using XMachineLib;

namespace KZHost
{
    public static class HostScripts
    {
        public static void Register(XMachine machine, XElement hostData)
        {
        }
    }
}
