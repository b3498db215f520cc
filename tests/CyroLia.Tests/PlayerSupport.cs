using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using VideoLan;

namespace CyroLia.Tests
{
    /// <summary>
    /// The main form as Program creates it. Under the test host Application.StartupPath is the
    /// host's folder, so the files the program reads beside itself (skins, keymap.ini, Visuals)
    /// are copied there from the test output for the run and removed again.
    /// </summary>
    public sealed class PlayerSupport : IDisposable
    {
        private readonly List<string> created = new List<string>();
        public readonly Norvavio Form;

        public PlayerSupport(params string[] commandLine)
        {
            foreach (string name in new string[] { "skins", "Visuals", "keymap.ini" })
                copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name), Path.Combine(Application.StartupPath, name));
            Form = new Norvavio(new StartupEventArgs(new ReadOnlyCollection<string>(commandLine)));
            Form.Show();
            Pump(300);
        }

        private void copy(string from, string to)
        {
            if (File.Exists(to) || Directory.Exists(to))
                return;
            created.Add(to);
            if (File.Exists(from))
                File.Copy(from, to);
            else
            {
                Directory.CreateDirectory(to);
                foreach (string file in Directory.GetFiles(from))
                    File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            }
        }

        internal VlcMediaListPlayer Player
        {
            get { return Get<VlcMediaListPlayer>("player"); }
        }

        /// <summary>
        /// A private field of the form.
        /// </summary>
        internal T Get<T>(string field)
        {
            return (T)typeof(Norvavio).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        /// <summary>
        /// Calls one of the form's private members, as its wiring or a dialog's OK would.
        /// </summary>
        internal object Call(string method, params object[] args)
        {
            foreach (MethodInfo info in typeof(Norvavio).GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (info.Name == method && info.GetParameters().Length == args.Length)
                    return info.Invoke(info.IsStatic ? null : Form, args);
            }
            throw new MissingMethodException(method);
        }

        /// <summary>
        /// Runs a handler wired as (object sender, EventArgs e).
        /// </summary>
        internal void Click(string handler)
        {
            Call(handler, Form, EventArgs.Empty);
        }

        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Pumps the message loop until the condition holds, for at most the time given.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 8000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        public void Dispose()
        {
            // The player is released here: left to the finalizers of the test domain's unload,
            // libVLC aborted the test host after the run.
            if (Player != null)
            {
                Player.Stop();
                Player.Dispose();
            }
            Form.Dispose();
            foreach (string path in created)
            {
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
                else
                    File.Delete(path);
            }
        }
    }
}
