namespace IXVEVO.Valvara.AutoOverclockingModule.Tests
{
    using System;
    using Microsoft.Win32;

    /// <summary>
    /// Sets a registry value for the length of a test and puts back what was there. Each write
    /// opens the key anew, as the program's own code does.
    /// </summary>
    internal sealed class RegistryValueScope : IDisposable
    {
        private readonly RegistryKey _hive;
        private readonly string _path;
        private readonly string _name;
        private readonly object _before;
        private readonly RegistryValueKind _beforeKind;

        public RegistryValueScope(RegistryKey hive, string path, string name, object value, RegistryValueKind kind)
        {
            _hive = hive;
            _path = path;
            _name = name;
            using (var key = hive.CreateSubKey(path))
            {
                _before = key.GetValue(name);
                _beforeKind = _before == null ? kind : key.GetValueKind(name);
            }
            Set(value, kind);
        }

        /// <summary>
        /// Writes <paramref name="value"/>, or deletes the value when it is null.
        /// </summary>
        public void Set(object value, RegistryValueKind kind)
        {
            using (var key = _hive.CreateSubKey(_path))
            {
                if (value == null)
                    key.DeleteValue(_name, false);
                else
                    key.SetValue(_name, value, kind);
            }
        }

        public void Dispose()
        {
            Set(_before, _beforeKind);
        }
    }
}
