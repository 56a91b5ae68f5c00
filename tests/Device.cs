using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Web.Script.Serialization;

namespace Garvozo.Tests
{
    /// <summary>
    /// What the device stand-in (stubs/device.py, started by stubs/run) holds, and what it is told.
    /// </summary>
    public static class Device
    {
        public static readonly string Port = Environment.GetEnvironmentVariable("DEVICE_PORT");
        static readonly string Folder = Environment.GetEnvironmentVariable("DEVICE_DIR")
            ?? throw new InvalidOperationException("run the tests under stubs/run");

        public static Dictionary<string, object> State()
        {
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(File.ReadAllText(Path.Combine(Folder, "state.json")));
        }

        public static string State(string key)
        {
            return Convert.ToString(State()[key]);
        }

        /// <summary>
        /// Waits until the device holds the value and has been left alone: the program reads one
        /// answer per 200 ms window and drops what comes with it, and an answer may make it send
        /// once more, so the next command waits for that.
        /// </summary>
        public static void Reached(string key, string value)
        {
            App.Wait(() => State(key) == value);
            Quiet();
        }

        /// <summary>Waits until the device has taken no frame for 700 ms.</summary>
        public static void Quiet()
        {
            string frames;
            do
            {
                frames = State("frames");
                Thread.Sleep(700);
            }
            while (State("frames") != frames);
        }

        /// <summary>control.json: which inputs carry a signal, how many answers a Read gets, or none at all.</summary>
        public static void Control(string json)
        {
            File.WriteAllText(Path.Combine(Folder, "control.json"), json);
        }

        /// <summary>An EDID or firmware file the device keeps, or null before it has one.</summary>
        public static byte[] Stored(string name)
        {
            string file = Path.Combine(Folder, name);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public static void Forget(string name)
        {
            File.Delete(Path.Combine(Folder, name));
        }
    }
}
