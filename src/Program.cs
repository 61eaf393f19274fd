/*
 * Checks a two-argument command line, finds RegAsm.exe in the current runtime's directory and runs
 * it as a child process to register the given assembly with its codebase or unregister it. Any
 * validation or launch failure returns -1. Otherwise it returns RegAsm's exit code and prints
 * RegAsm's captured output prefixed with that code.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace RegAsmWrapper
{
  class Program
  {
    static int Main(string[] args)
    {
      int result = -1;

      if (args.Length != 2)
      {
        Console.WriteLine("usage: RegAsmWrapper ( /r | /u ) AssemblyFile");
        return result;
      }

      // The path comes from the runtime this program runs on, so the RegAsm used matches that
      // runtime.
      string regAsmPath = Path.Combine(RuntimeEnvironment.GetRuntimeDirectory(), "RegAsm.exe");
      if (!File.Exists(regAsmPath))
      {
        Console.WriteLine("{0} not found.", regAsmPath);
        return result;
      }

      string assemblyFilePath = args[1];
      if (!File.Exists(assemblyFilePath))
      {
        Console.WriteLine("{0} not found.", assemblyFilePath);
        return result;
      }

      string arguments = string.Empty;

      // Equals is ordinal and case-sensitive, so "/R" gets the usage message.
      if (args[0].Equals("/r"))
      {
        // The quotes keep a path with spaces as one argument.
        arguments = "\"" + assemblyFilePath + "\" /codebase /nologo";
      }
      else if (args[0].Equals("/u"))
      {
        arguments = "\"" + assemblyFilePath + "\" /unregister /nologo";
      }
      else
      {
        Console.WriteLine("usage: RegAsmWrapper ( /r | /u ) AssemblyFile");
        return result;
      }

      // setup child process
      Process childProcess = new Process();
      childProcess.StartInfo.FileName = regAsmPath;
      childProcess.StartInfo.Arguments = arguments;
      childProcess.StartInfo.UseShellExecute = false;
      // Redirecting output needs UseShellExecute set to false.
      childProcess.StartInfo.RedirectStandardOutput = true;
      childProcess.StartInfo.RedirectStandardInput = false;
      childProcess.StartInfo.CreateNoWindow = false;

      try
      {
        // run regasm.exe
        childProcess.Start();
        // Reading all output before WaitForExit keeps a full pipe buffer from deadlocking both
        // processes.
        string output = childProcess.StandardOutput.ReadToEnd();
        childProcess.WaitForExit();
        result = childProcess.ExitCode;
        childProcess.Close();

        Console.WriteLine("[{0}] {1}", result, output);
      }
      catch (Win32Exception)
      {
        // Start throws this when RegAsm cannot be launched, and result stays -1.
        Console.WriteLine("Run RegAsm.exe failed.");
      }

      return result;
    }
  }
}
