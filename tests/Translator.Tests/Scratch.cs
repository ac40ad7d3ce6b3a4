/*
 * Scratch snapshots every file under the program's folders, plus some single files, when built,
 * and on Dispose writes the saved bytes back and deletes files and folders that appeared since; UI
 * lets a test act on a modal window from a timer on the same thread. Parallel runs are off because
 * the tests share these folders and static settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Translator.Tests
{
    // Puts back the program's folders and files as they were before a test.
    public sealed class Scratch : IDisposable
    {
        /// <summary>
        /// An entry may be a file or a folder; for the first two the parent folder is watched, so
        /// its sibling folders are covered too.
        /// </summary>
        readonly string[] roots =
        {
            Path.GetDirectoryName(csSpecialF.ConfigsFolderCommon),
            Path.GetDirectoryName(csSpecialF.MiscFolder_UserAppDataPath),
            csSpecialF.MyDocuments_Clue_Folder,
            csSpecialF.Clue_Error_Desktop_txt,
            csSpecialF.Clue_Error_MyDesktop_txt,
            csSpecialF.ProxyUI_txt_File3,
            csSpecialF.AutomaticUpdates_txt_File3,
            csSpecialF.PreferredServer_txt_File3,
            Path.Combine(csSpecialF.Application_ExecutableDirectory, "Languages"),
        };
        readonly Dictionary<string, byte[]> files;
        readonly HashSet<string> folders;

        public Scratch()
        {
            files = Files().ToDictionary(f => f, File.ReadAllBytes);
            folders = new HashSet<string>(Folders());
        }

        IEnumerable<string> Files()
        {
            return roots.SelectMany(r => File.Exists(r) ? new[] { r }
                : Directory.Exists(r) ? Directory.GetFiles(r, "*", SearchOption.AllDirectories) : new string[0]);
        }

        IEnumerable<string> Folders()
        {
            // A root folder counts along with all its sub-folders.
            return roots.Where(Directory.Exists).SelectMany(r => Directory.GetDirectories(r, "*", SearchOption.AllDirectories).Concat(new[] { r }));
        }

        public static string Read(string file)
        {
            return File.Exists(file) ? File.ReadAllText(file) : string.Empty;
        }

        public void Dispose()
        {
            foreach (string f in Files().ToList())
                if (files.ContainsKey(f)) File.WriteAllBytes(f, files[f]);
                else File.Delete(f);
            // Longest paths first, so a new nested folder is deleted before a new parent's
            // recursive delete removes it and makes its own delete throw.
            foreach (string d in Folders().Where(d => !folders.Contains(d)).OrderByDescending(d => d.Length).ToList())
                Directory.Delete(d, true);
        }
    }

    public static class UI
    {
        // Once a window of type T that is ready shows up (inside a modal loop on this thread), acts on it;
        // disposing the returned timer stops the watch.
        public static Timer WhenShown<T>(Func<T, bool> ready, Action<T> act) where T : Form
        {
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // The timer is disposed before act runs, so a dialog opened by act cannot be
                // caught by the same watch.
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && ready(x));
                if (f == null) return;
                t.Dispose();
                act(f);
            };
            t.Start();
            return t;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches nested controls too; throws if no control has that name.
            return (T)parent.Controls.Find(name, true)[0];
        }
    }
}
