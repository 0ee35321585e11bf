// Test helper: one of the host's scenes started on the console device, with StoreServer running in
// the test's process and the settings pointing the app at it.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Tests
{
    public sealed class Session : IDisposable
    {
        readonly StoreServer.Server server;
        readonly string dataPath;
        readonly CultureInfo culture = CultureInfo.CurrentCulture;   // restored at the end, so a test may set the device's

        public Session(int scene = 0, params string[] serverOptions)
        {
            server = StoreServer.Server.Start(0, serverOptions);
            dataPath = Directory.CreateTempSubdirectory("shop-test").FullName;
            Environment.SetEnvironmentVariable("STUB_SERVER", server.Url);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
            Scenes.Register();
            StartOutput = Start(scene);
        }

        // What the scene printed while it started.
        public string StartOutput { get; }

        // Loads a scene again on the same server and data (a restart of the app).
        public string Start(int scene)
        {
            ConsoleDevice.Start(scene);
            return ConsoleDevice.Output;
        }

        // Runs the device's commands in order and returns what they printed.
        public string Do(params string[] commands) => string.Concat(commands.Select(ConsoleDevice.Execute));

        public static T Get<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();

        public static string Text(string path) => Get<UnityEngine.UI.Text>(path).text;

        public static bool Exists(string path) => GameObject.Find(path) != null;

        // The connection lost (a port where nothing answers) and back.
        public void Disconnect() => Environment.SetEnvironmentVariable("STUB_SERVER", "http://127.0.0.1:1");
        public void Reconnect() => Environment.SetEnvironmentVariable("STUB_SERVER", server.Url);

        // The names of the children of the object at that path, in order.
        public static string[] Rows(string container)
        {
            Transform t = GameObject.Find(container).transform;
            return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToArray();
        }

        public void Dispose()
        {
            server.Dispose();
            Environment.SetEnvironmentVariable("STUB_SERVER", null);
            Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", null);
            CultureInfo.CurrentCulture = culture;
            try { Directory.Delete(dataPath, true); } catch (IOException) { }
        }
    }
}
