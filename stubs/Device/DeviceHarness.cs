// Part of the device stand-in, for tests: runs the app on the phone in-process, on its own UI thread, as if in
// its own process: the device, the app and every stand-in are loaded into a fresh AssemblyLoadContext, so a
// restart begins with clean static state (MvvmCross setup and IoC, the Android Application, DeviceHost...) and
// only the data folder survives. Commands and screens cross as strings.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using System.Threading.Tasks;

namespace Device
{
    public sealed class DeviceHarness : IDisposable
    {
        readonly string dataDir, appPath;
        AssemblyLoadContext context;
        Func<string, string> send;
        Action stop;

        // Starts the app with DEVICE_DATA_DIR = dataDir (the app next to this assembly unless appPath is given).
        public DeviceHarness(string dataDir, string appPath = null)
        {
            this.dataDir = Path.GetFullPath(dataDir);
            this.appPath = Path.GetFullPath(appPath ?? Path.Combine(AppContext.BaseDirectory, "Velvivex.Android.dll"));
            Start();
        }

        // The screen after the last command (after the start at first).
        public string Screen { get; private set; }

        // Carries out one device command (README) and gives the screen after it.
        public string Send(string command) => Screen = send(command);

        // Ends the app's "process" and starts it again on the same data folder.
        public void Restart()
        {
            Stop();
            Start();
        }

        public void Dispose() => Stop();

        void Start()
        {
            Environment.SetEnvironmentVariable("DEVICE_DATA_DIR", dataDir);
            context = new AppProcess(AppContext.BaseDirectory, Path.GetDirectoryName(appPath));
            using (context.EnterContextualReflection())
            {
                var device = context.LoadFromAssemblyName(typeof(DeviceHarness).Assembly.GetName());
                var open = device.GetType(typeof(DeviceHarness).FullName).GetMethod(nameof(Open), BindingFlags.NonPublic | BindingFlags.Static);
                var (screen, s, t) = ((string, Func<string, string>, Action))open.Invoke(null, new object[] { appPath });
                Screen = screen;
                send = s;
                stop = t;
            }
        }

        void Stop()
        {
            stop?.Invoke();
            stop = null;
            send = null;
            context?.Unload();
            context = null;
        }

        // Inside the fresh context: the phone on its own UI thread, fed commands one at a time.
        static (string, Func<string, string>, Action) Open(string appPath)
        {
            var commands = new BlockingCollection<(string Line, TaskCompletionSource<string> Screen)>();
            var booted = new TaskCompletionSource<string>();
            var thread = new Thread(() =>
            {
                var phone = new Phone(AssemblyLoadContext.GetLoadContext(typeof(Phone).Assembly).LoadFromAssemblyPath(appPath));
                try
                {
                    booted.SetResult(phone.Boot());
                    foreach (var (line, screen) in commands.GetConsumingEnumerable())
                        try
                        {
                            screen.SetResult(phone.Execute(line));
                        }
                        catch (Exception e)
                        {
                            screen.SetException(e);
                        }
                }
                catch (Exception e)
                {
                    booted.TrySetException(e);
                }
                finally
                {
                    phone.Dispose();
                }
            }) { IsBackground = true, Name = "device UI thread" };
            thread.Start();
            return (booted.Task.GetAwaiter().GetResult(), line =>
            {
                var screen = new TaskCompletionSource<string>();
                commands.Add((line, screen));
                return screen.Task.GetAwaiter().GetResult();
            }, () =>
            {
                commands.CompleteAdding();
                thread.Join();
            });
        }

        // The app's assemblies, each loaded anew from the device's or the app's folder; the framework is shared.
        sealed class AppProcess : AssemblyLoadContext
        {
            readonly string[] folders;

            public AppProcess(params string[] folders) : base("device", isCollectible: true)
            {
                this.folders = folders;
            }

            protected override Assembly Load(AssemblyName name)
            {
                foreach (var folder in folders)
                {
                    var path = Path.Combine(folder, name.Name + ".dll");
                    if (File.Exists(path))
                        return LoadFromAssemblyPath(path);
                }
                return null;
            }
        }
    }
}
