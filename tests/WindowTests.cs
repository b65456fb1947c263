/*
 * Runs the real program end to end and drives the live window from the test thread. The fixture
 * starts the device and the entry point, and the tests then act through Ui, Press, Dialog and
 * WaitDone, all of which poll with Wait. The window collection shares one fixture, window and
 * device among every class marked with it, PanelTests included.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GPRSSetupV2.Tests
{
    // The main window as Program starts it, on the device stand-in (stubs/bars-device.py) over a fresh link path.
    public class WindowFixture : IDisposable
    {
        public readonly string Root, Port;
        public readonly Form Window;
        private readonly Process device;
        private readonly Thread ui;

        public WindowFixture()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)); // Mono's file dialog opens there
            Root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(Root, "stubs", "bars-device.py"))) Root = Path.GetDirectoryName(Root);
            Port = Path.Combine(Path.GetTempPath(), "bars-" + Guid.NewGuid().ToString("N"));
            // The device process gets the link path and the JSON file; its stdout is copied to the
            // test output.
            device = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" \"{1}\" \"{2}\"",
                Path.Combine(Root, "stubs", "bars-device.py"), Port, Path.Combine(Root, "stubs", "bars-device.json")))
                { UseShellExecute = false, RedirectStandardOutput = true });
            device.OutputDataReceived += (s, e) => Console.WriteLine(e.Data);
            device.BeginOutputReadLine();
            // The assembly's entry point is Program.Main, so Application.Run blocks this thread
            // until the window closes.
            ui = new Thread(() => typeof(MainForm).Assembly.EntryPoint.Invoke(null, null));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // A form is listed in OpenForms before its handle exists, and Invoke needs the handle.
            Window = Wait(() => Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.IsHandleCreated));
            // Once the device has created the link path, the port can be opened.
            Wait(() => File.Exists(Port) ? Port : null);
        }

        public static T Wait<T>(Func<T> found) where T : class
        {
            // 600 tries 100 ms apart allow about a minute before TimeoutException; Sleep runs only
            // after a failed try.
            for (int i = 0; i < 600; i++, Thread.Sleep(100))
            {
                T t = found();
                if (t != null) return t;
            }
            throw new TimeoutException();
        }

        public object Ui(Func<object> f)
        {
            // Control.Invoke runs f on the window thread and waits for its result.
            return Window.Invoke(f);
        }

        public T Find<T>(string name) where T : Control
        {
            // Searches all nested controls by Name; a missing name throws at [0].
            return (T)Window.Controls.Find(name, true)[0];
        }

        // chooses the port and the type and presses the button, without waiting for it
        public void Press(int type, string button)
        {
            Ui(() =>
            {
                Find<ComboBox>("comboPort").Text = Port;
                Find<ComboBox>("comboType").SelectedIndex = type;
                // Clearing the status keeps WaitDone from seeing a ГОТОВО left over from an
                // earlier job.
                Find<Label>("labelStatus").Text = "";
                return null;
            });
            // BeginInvoke posts the click, so a modal dialog it opens does not block this thread.
            Window.BeginInvoke(new Action(() => Find<Button>(button).PerformClick()));
        }

        public Form Dialog(Func<Form, bool> match)
        {
            // Only visible forms other than the main window count.
            return Wait(() => (Form)Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Window && f.Visible && match(f))));
        }

        public string CloseMessage()
        {
            Form box = Dialog(f => PanelTests.MessageText(f) != null);
            return (string)Ui(() => { box.Close(); return PanelTests.MessageText(box); });
        }

        public void WaitDone()
        {
            // Stops on ГОТОВО or on any open message box; the empty string only ends the wait.
            string status = Wait(() => (string)Ui(() => Find<Label>("labelStatus").Text == "ГОТОВО" ? "ГОТОВО"
                : Application.OpenForms.Cast<Form>().Any(f => PanelTests.MessageText(f) != null) ? "" : null));
            // Without ГОТОВО the open box holds the error, which becomes the exception's text.
            if (status != "ГОТОВО") throw new Exception(CloseMessage());
        }

        public void Dispose()
        {
            // Closing the main window ends Application.Run on the UI thread, so Join can return.
            Ui(() => { Window.Close(); return null; });
            ui.Join(10000);
            if (!device.HasExited) device.Kill();
        }
    }

    [CollectionDefinition("window")]
    public class WindowCollection : ICollectionFixture<WindowFixture>
    {
    }

    [Collection("window")]
    public class WindowTests
    {
        private readonly WindowFixture w;

        public WindowTests(WindowFixture w)
        {
            this.w = w;
        }

        private string Name()
        {
            return (string)w.Ui(() => w.Find<TextBox>("txtBarsName").Text);
        }

        [Fact]
        public void Read_ShowsDeviceValues()
        {
            w.Press(7, "btnRead");
            w.WaitDone();
            Assert.Equal("Барс-1", Name());
            Assert.Equal("2781", w.Ui(() => w.Find<TextBox>("txtPortServ2").Text));
        }

        [Fact]
        public void Write_ThenReadGivesNewValue()
        {
            w.Press(1, "btnRead");
            w.WaitDone();
            w.Ui(() => w.Find<TextBox>("txtConOff").Text = "0"); // Барс.01 has no such value: the user fills it in
            w.Ui(() => w.Find<TextBox>("txtBarsName").Text = "Новый");
            w.Press(1, "btnWrite");
            w.WaitDone();
            // Clearing the name first means only the final read can bring the new value back.
            w.Ui(() => w.Find<TextBox>("txtBarsName").Text = "");
            w.Press(1, "btnRead");
            w.WaitDone();
            Assert.Equal("Новый", Name());
        }

        private string LoadFirmware(string file)
        {
            w.Press(10, "btnOS");
            // The file dialog is the visible form that is neither the password prompt nor a
            // message box.
            Form open = w.Dialog(f => !(f is SMSForm) && PanelTests.MessageText(f) == null);
            w.Ui(() =>
            {
                List<Control> all = new List<Control>();
                // Breadth-first walk that collects every nested control of the dialog.
                for (var next = new List<Control> { open }; next.Count > 0; next = next.SelectMany(c => c.Controls.Cast<Control>()).ToList())
                    all.AddRange(next);
                // The exact type check skips ComboBox subclasses; the editable plain one takes the
                // file path.
                all.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                all.OfType<Button>().First(b => b.Text.Contains("Open")).PerformClick();
                return null;
            });
            var password = (SMSForm)w.Dialog(f => f is SMSForm);
            // The password is left empty.
            w.Ui(() => { password.Controls.OfType<Button>().First(b => b.Text == "Да").PerformClick(); return null; });
            return w.CloseMessage();
        }

        [Fact]
        public void Firmware_LoadsThenSameImageHasNoChanges()
        {
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, Enumerable.Range(0, 300).Select(i => (byte)(i * 3)).ToArray());
            // Each read refreshes strCRC16, which btnOS passes on as oldCRC, so the second load is
            // compared against the CRC read after the first load.
            w.Press(10, "btnRead");
            w.WaitDone();
            Assert.Equal("ПО загружено", LoadFirmware(file));
            w.Press(10, "btnRead");
            w.WaitDone();
            Assert.Equal("Нет изменений", LoadFirmware(file));
        }

        [Fact]
        public void Time_ShowsDeviceClockOnBars10()
        {
            // Type 10 enables btnTime; the clock arrives in a message box.
            w.Press(10, "btnTime");
            Assert.Matches(@"^\d\d\.\d\d\.\d{4} \d\d:\d\d:\d\d$", w.CloseMessage());
        }
    }
}
