// Stand-in for RegAsm.exe, which Mono does not ship. It loads the assembly and counts its public,
// non-abstract classes that are visible to COM, then reports as RegAsm does. It writes nothing to
// any registry and takes no options but /unregister.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace RegAsm
{
  class Program
  {
    static int Main(string[] args)
    {
      string done = args.Contains("/unregister") ? "un-registered" : "registered";
      try
      {
        Assembly assembly = Assembly.LoadFrom(args[0]);
        ComVisibleAttribute assemblyVisible = assembly.GetCustomAttribute<ComVisibleAttribute>();
        int count = assembly.GetTypes().Count(type => type.IsClass && type.IsPublic && !type.IsAbstract
          && (type.GetCustomAttribute<ComVisibleAttribute>(false) ?? assemblyVisible)?.Value != false);
        Console.WriteLine(count > 0 ? "Types " + done + " successfully"
          : "RegAsm : warning RA0000 : No types were " + done);
        return 0;
      }
      catch (Exception e)
      {
        Console.WriteLine("RegAsm : error RA0000 : " + e.Message);
        return 100;
      }
    }
  }
}
