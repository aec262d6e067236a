// Stand-in for the Windows registry off Windows: only the MIME database that Mime.cs reads,
// HKEY_CLASSES_ROOT\MIME\Database\Content Type, served from Debian's /etc/mime.types.
using System;
using System.IO;
using System.Linq;

namespace Microsoft.Win32 {
internal static class Registry {
    public static readonly RegistryKey ClassesRoot = new RegistryKey();
}

internal class RegistryKey : IDisposable {
    // The lines of /etc/mime.types, read once a process: each a type, then its extensions.
    static readonly String[][] types = File.ReadLines("/etc/mime.types")
        .Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
        .Where(f => f.Length > 0 && !f[0].StartsWith("#")).ToArray();
    // null for ClassesRoot, empty for the database, and a type's line for that type's key.
    String[] type;

    public RegistryKey OpenSubKey(String name) {
        if (type == null) { return name == @"MIME\Database\Content Type" ? new RegistryKey { type = new String[0] } : null; }
        String[] t = types.FirstOrDefault(f => f[0] == name);
        return t == null ? null : new RegistryKey { type = t };
    }

    public String[] GetSubKeyNames() => types.Select(f => f[0]).ToArray();

    public void Dispose() { }

    public Object GetValue(String name) => name == "Extension" && type?.Length > 1 ? "." + type[1] : null;
}}
