// Stand-in for OpenNETCF.Win32.Registry and RegistryKey (the OpenNETCF library for the Compact
// Framework has no desktop build): hands on to Microsoft.Win32.Registry, with only the members the
// suite calls. Under Mono, HKEY_LOCAL_MACHINE lives under /etc/mono/registry/LocalMachine.
namespace OpenNETCF.Win32
{
    public class Registry
    {
        public static readonly RegistryKey LocalMachine = new RegistryKey(Microsoft.Win32.Registry.LocalMachine);
    }

    public class RegistryKey
    {
        private readonly Microsoft.Win32.RegistryKey key;

        internal RegistryKey(Microsoft.Win32.RegistryKey key)
        {
            this.key = key;
        }

        public RegistryKey OpenSubKey(string name)
        {
            return OpenSubKey(name, false);
        }

        public RegistryKey OpenSubKey(string name, bool writable)
        {
            Microsoft.Win32.RegistryKey sub = key.OpenSubKey(name, writable);
            return sub == null ? null : new RegistryKey(sub);
        }

        public RegistryKey CreateSubKey(string name)
        {
            return new RegistryKey(key.CreateSubKey(name));
        }

        public object GetValue(string name, object defaultValue)
        {
            return key.GetValue(name, defaultValue);
        }

        public void SetValue(string name, object value)
        {
            key.SetValue(name, value);
        }
    }
}
