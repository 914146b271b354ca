// What the host's COM runtime does for it: Mono has no COM activation, so a class is created by
// its ProgId from the loaded assemblies and the *.dll beside this program.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace VelviViaHost
{
    static class Host
    {
        public static object CreateByProgId(string progId)
        {
            string folder = Path.GetDirectoryName(typeof(Host).Assembly.Location);
            Type type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .Concat(Directory.GetFiles(folder, "*.dll").Select(Assembly.LoadFrom))
                .SelectMany(a => a.GetExportedTypes())
                .First(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == progId);
            return Activator.CreateInstance(type);
        }
    }
}
