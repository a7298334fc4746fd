// Stand-in for the host program's script machine (XMachineLib): it runs the functions the host
// registers as delegates per module; a function of a module that is not loaded cannot be called.
using System;
using System.Collections.Generic;
using System.Linq;

namespace XMachineLib
{
    public class XMachine : IXMachine
    {
        private readonly Dictionary<string, Dictionary<string, Func<object[], object>>> _modules =
            new Dictionary<string, Dictionary<string, Func<object[], object>>>();
        private readonly HashSet<string> _loaded = new HashSet<string>();

        public void Register(string module, string function, Func<object[], object> body)
        {
            if (!_modules.ContainsKey(module))
                _modules[module] = new Dictionary<string, Func<object[], object>>();
            _modules[module][function] = body;
        }

        public bool IsModuleLoaded(string module)
        {
            return _loaded.Contains(module);
        }

        public void LoadModule(string module)
        {
            if (!_modules.ContainsKey(module))
                throw new InvalidOperationException("Модуль не найден: " + module);
            _loaded.Add(module);
        }

        public void UnloadModule(string module)
        {
            _loaded.Remove(module);
        }

        public object Call(string function, params object[] args)
        {
            var body = _loaded.Select(m => _modules[m]).Where(f => f.ContainsKey(function)).Select(f => f[function]).FirstOrDefault();
            if (body == null)
                throw new InvalidOperationException("Функция не найдена в загруженных модулях: " + function);
            return body(args);
        }
    }
}
