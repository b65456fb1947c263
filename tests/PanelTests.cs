/*
 * Tests of the Control07 parameter panel, BarsParameters serialization and BarsConnection.Open,
 * sharing the WindowFixture used by WindowTests. Panel work goes through w.Ui so it runs on the
 * main window's thread. Where the panel offers no public way in, the tests reach private members
 * by reflection.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using GPRSSetupV2.Extension;
using Xunit;

namespace GPRSSetupV2.Tests
{
    // Control07 runs on the main window's thread: Mono's WindowsFormsSynchronizationContext posts to the first UI thread
    [Collection("window")]
    public class PanelTests
    {
        private readonly WindowFixture w;

        public PanelTests(WindowFixture w)
        {
            this.w = w;
        }

        // Mono's MessageBox is a form of type MessageBoxForm that keeps its text in msgbox_text
        internal static string MessageText(Form box)
        {
            // Forms without the field, such as the main window or a file dialog, give null, which
            // callers use to tell message boxes apart from other forms.
            FieldInfo f = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return f == null ? null : (string)f.GetValue(box);
        }

        private static BarsParameters Sample()
        {
            // Only DInput[7] is set, as three tab-separated fields; every other input is left
            // empty.
            var p = new BarsParameters { DataPointName = "Барс", ServerAddr1 = "127.0.0.1", Speed = "99", Summator = "1",
                CON_OFF = "10", Bsn = "77", BPP = 1, TelefonDisp1 = "+79001234567" };
            p.DInput[7] = "5\t1\tАвария";
            return p;
        }

        [Fact]
        public void Control07_ShowsParametersAndTakesThemBack()
        {
            var q = new BarsParameters();
            // False means the panel accepted every value.
            Assert.False((bool)w.Ui(() =>
            {
                using (var panel = new Control07())
                {
                    panel.SetData(8, Sample());
                    return panel.GetData(8, q);
                }
            }));
            // DInput[6] was never set but comes back as 0\t0\t, so the panel writes zeros for an
            // empty input.
            Assert.Equal(new[] { "Барс", "127.0.0.1", "99", "1", "10", "77", "5\t1\tАвария", "0\t0\t" },
                new[] { q.DataPointName, q.ServerAddr1, q.Speed, q.Summator, q.CON_OFF, q.Bsn, q.DInput[7], q.DInput[6] });
            Assert.Equal(1, q.BPP);
        }

        [Fact]
        public void Control07_WarnsAndRefusesWrongValue()
        {
            var texts = new List<string>();
            BarsParameters p = Sample();
            // Outside the 0 to 1440 range the panel accepts for this value.
            p.CON_OFF = "2000";
            Assert.True((bool)w.Ui(() =>
            {
                using (var timer = new Timer { Interval = 100 })
                using (var panel = new Control07())
                {
                    // The WinForms timer keeps ticking inside the message box's modal loop on the
                    // same thread, so it can record and close the box that would otherwise hold
                    // GetData open.
                    timer.Tick += (s, e) =>
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => MessageText(f) != null).ToList())
                        {
                            texts.Add(MessageText(f));
                            f.Close();
                        }
                    };
                    timer.Start();
                    panel.SetData(7, p);
                    // True means a value was refused; the assertion below requires exactly one
                    // warning.
                    return panel.GetData(7, new BarsParameters());
                }
            }));
            Assert.Equal(new[] { "Введите целое число минут 0 - 1440 в параметре СМС уведомления \"Нет соединения\"! 0 - отключить" }, texts);
        }

        [Fact]
        public void Control07_MarksLetterInSerialNumber()
        {
            Assert.Equal("Должно быть число.", w.Ui(() =>
            {
                using (var panel = new Control07())
                {
                    var box = (TextBox)panel.Controls.Find("SerNumtexBox", true)[0];
                    box.Text = "12a";
                    // OnKeyPress is protected, so it is invoked by reflection to raise KeyPress
                    // the way a typed letter would.
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(box, new object[] { new KeyPressEventArgs('a') });
                    // errorProvider1 is a private field of the panel, so it is read by reflection.
                    var errors = (ErrorProvider)typeof(Control07).GetField("errorProvider1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
                    return errors.GetError(box);
                }
            }));
        }

        [Fact]
        public void Serialize_WritesParametersAsXml()
        {
            BarsParameters p = Sample();
            p.IMEI = "3569";
            var back = (BarsParameters)new XmlSerializer(typeof(BarsParameters)).Deserialize(new StringReader(p.Serialize()));
            Assert.Equal(new[] { "Барс", "3569", "5\t1\tАвария" }, new[] { back.DataPointName, back.IMEI, back.DInput[7] });
            // Serialize called on a null reference gives an empty string instead of throwing,
            // which works because it is an extension method.
            Assert.Equal("", ((BarsParameters)null).Serialize());
        }

        [Fact]
        public void Open_MissingPortGivesItsError()
        {
            // A path that does not exist must give a non-empty error text rather than OK.
            string res = new BarsConnection().Open("/nonexistent/ttyS9", 9999, Parity.None, 115200);
            Assert.NotEqual("OK", res);
            Assert.NotEmpty(res);
        }
    }
}
