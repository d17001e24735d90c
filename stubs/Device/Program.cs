// Stand-in for the Android device: `Device [--app <Velvivex.Android.dll>] [--data <dir>] [script]` starts the app on
// the phone stand-in, reads commands from the script or stdin (one a line, README) and prints the screen after
// each one.
using System;
using System.IO;
using System.Reflection;

namespace Device
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string appPath = Path.Combine(AppContext.BaseDirectory, "Velvivex.Android.dll"), data = null, script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--app" && i + 1 < args.Length)
                    appPath = args[++i];
                else if (args[i] == "--data" && i + 1 < args.Length)
                    data = args[++i];
                else
                    script = args[i];
            }
            Environment.SetEnvironmentVariable("DEVICE_DATA_DIR", Path.GetFullPath(data ?? Path.Combine(".device", "data")));
            var input = script != null ? new StreamReader(script) : Console.In;
            bool echo = script != null || Console.IsInputRedirected;
            var phone = new Phone(Assembly.LoadFrom(Path.GetFullPath(appPath)));
            Console.Write(phone.Boot());
            string line;
            while ((line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                    continue;
                if (line.Trim() == "quit")
                    break;
                if (echo)
                    Console.WriteLine("> " + line.Trim());
                Console.Write(phone.Execute(line));
            }
            phone.Dispose();
            return 0;
        }
    }
}
