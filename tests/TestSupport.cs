using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AITB.Settings;
using OPT.Settings;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Every test starts from small budgets and a fresh temporary WorkingFolder, since the settings
    /// are static and shared.
    /// </summary>
    public abstract class AppTest : IDisposable
    {
        protected readonly string Folder;

        protected AppTest()
        {
            Folder = Path.Combine(Path.GetTempPath(), "aitb-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            GeneralSettings.WorkingFolder = Folder;
            GeneralSettings.StopTraining = false;
            GeneralSettings.MaxNeuronsH1 = 4;
            GeneralSettings.MaxNeuronsH2 = 0;
            OptimizerSettings.Generations = 2;
            OptimizerSettings.PopSize = 6;
            OptimizerSettings.MaximFes = 300;
            NeuralNetworkSettings.IsStackApplied = false;
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }

        /// <summary>A private field of a form, such as a designer control.</summary>
        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Acts on the next modal dialog of type T as soon as it is shown, from inside its own
        /// message loop.
        /// </summary>
        protected static void WhenShown<T>(Action<T> act, Func<T, bool> match = null) where T : Form
        {
            EventHandler handler = null;
            handler = (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (match == null || match(f)));
                if (form == null) return;
                Application.Idle -= handler;
                act(form);
            };
            Application.Idle += handler;
        }

        /// <summary>Closes the next message box; the function tells whether one was shown.</summary>
        protected static Func<bool> CloseNextMessageBox()
        {
            bool shown = false;
            WhenShown<Form>(box => { shown = true; box.Close(); }, f => f.GetType().Name.Contains("MessageBox"));
            return () => shown;
        }

        /// <summary>Answers the next file dialog of the owner's field with the path.</summary>
        protected static void ChooseFile(object owner, string dialogField, string path)
        {
            var dialog = Field<FileDialog>(owner, dialogField);
            dialog.FileName = path;
            var form = (Form)typeof(CommonDialog).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
            EventHandler handler = null;
            handler = (s, e) =>
            {
                if (!form.Visible) return;
                Application.Idle -= handler;
                form.AcceptButton.PerformClick();
            };
            Application.Idle += handler;
        }

        /// <summary>Writes a small raw dataset: y = x0 + x1 / 2 on a grid.</summary>
        protected string WriteRawDataset(string name = "data.nds")
        {
            var path = Path.Combine(Folder, name);
            using (var sw = new StreamWriter(path))
            {
                sw.WriteLine("TRAINING 2 1 12");
                for (int i = 0; i < 12; i++)
                    sw.WriteLine("{0} {1} {2}", i % 4, i / 4, i % 4 + (i / 4) / 2.0);
                sw.WriteLine("TESTING 3");
                for (int i = 0; i < 3; i++)
                    sw.WriteLine("{0} {1} {2}", i + 0.5, 1, i + 0.5 + 0.5);
                sw.WriteLine("PREDICTION 2");
                sw.WriteLine("1.5 0.5");
                sw.WriteLine("2.5 1.5");
            }
            return path;
        }
    }
}
