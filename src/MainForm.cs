/*
 * Main window that reads, writes and loads firmware into Bars controllers over a serial port. Each
 * button handler takes a controller object from bars by the type combo's index and hands Run two
 * delegates: a job for the worker thread and a done callback. Run opens the shared connection,
 * keeps both delegates in fields and starts backgroundWorker1. DoWork runs the job, and
 * RunWorkerCompleted closes the port and passes the result to done on the UI thread. pars is the
 * one parameter set behind every operation, so values a read fills are the ones a later write,
 * firmware load or save uses.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;
using GPRSSetupV2.Extension;

namespace GPRSSetupV2
{
    public partial class MainForm : Form
    {
        private BarsConnection connection = new BarsConnection();
        private BarsParameters pars = new BarsParameters();
        private BarsBase[] bars;
        private Func<BackgroundWorker, object> job;
        private Action<object> done;

        public MainForm()
        {
            InitializeComponent();
            // One object per combo item, in the same order, all sharing the one connection;
            // BarsType indexes straight into this array, so the two lists must stay aligned.
            bars = new BarsBase[] { new Bars00(connection), new Bars01(connection), new Bars02(connection),
                new Bars03(connection), new Bars04(connection), new Bars05(connection), new Bars06(connection),
                new Bars07(connection), new Bars08(connection), new Bars09(connection), new Bars10(connection),
                new Bars11(connection) };
            connection.SetBar(progressBar1);
            comboPort.Items.AddRange(SerialPort.GetPortNames());
            // Setting the index raises SelectedIndexChanged, so btnTime starts disabled for type
            // 0.
            comboType.SelectedIndex = 0;
        }

        private byte BarsType
        {
            get { return (byte)comboType.SelectedIndex; }
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only types 10 and up read the clock; the lower types leave the time string
            // unchanged.
            btnTime.Enabled = BarsType >= 10;
        }

        // Открывает порт и выполняет задание в фоне; done получает результат в окне
        private void Run(Func<BackgroundWorker, object> job, Action<object> done)
        {
            // A press while a job is running is ignored with no message, so job and done are never
            // replaced mid-run.
            if (backgroundWorker1.IsBusy) return;
            // 9999 goes in as the timeout argument and 115200 as the baud rate; any answer other
            // than OK is error text, and then nothing is started.
            string res = connection.Open(comboPort.Text, 9999, Parity.None, 115200);
            if (res != "OK")
            {
                MessageBox.Show(res, "Ошибка");
                return;
            }
            this.job = job;
            this.done = done;
            backgroundWorker1.RunWorkerAsync();
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The returned object reaches RunWorkerCompleted as e.Result; an exception thrown by
            // the job arrives there as e.Error instead.
            e.Result = job((BackgroundWorker)sender);
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar1.Value = e.ProgressPercentage;
            labelStatus.Text = e.UserState as string;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The port is closed on both the success and the error path, before any message is
            // shown.
            connection.Close();
            if (e.Error != null)
            {
                labelStatus.Text = "ОШИБКА";
                MessageBox.Show(e.Error.Message, "Ошибка");
                return;
            }
            // The status is set before done runs, so a message box that done opens appears only
            // after ГОТОВО is on the label.
            labelStatus.Text = "ГОТОВО";
            done(e.Result);
        }

        private void ShowResult(bool ok, string yes, string no)
        {
            MessageBox.Show(ok ? yes : no, "Внимание!");
        }

        /// <summary>
        /// Returns the typed text only when the dialog ends with OK and null otherwise; every
        /// caller treats null as cancel and starts nothing.
        /// </summary>
        private string AskText(string caption)
        {
            using (SMSForm form = new SMSForm(caption))
                return form.ShowDialog() == DialogResult.OK ? form.textBox1.Text : null;
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            // The type is copied at click time, so the panel is filled for the type that was read
            // even if the combo changes while the job runs.
            byte type = BarsType;
            Run(wk => { bars[type].ReadParameters(pars, wk); return null; }, r => control071.SetData(type, pars));
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            // GetData returns true when the panel refused a value, and then nothing is written.
            if (control071.GetData(BarsType, pars)) return;
            BarsBase b = bars[BarsType];
            Run(wk => { b.WriteParameters(pars, wk); return null; }, r => { });
        }

        private void btnOS_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            if (dlg.ShowDialog() != DialogResult.OK) return;
            byte[] buf = File.ReadAllBytes(dlg.FileName);
            string password = AskText("Пароль");
            if (password == null) return;
            int oldCRC;
            // strCRC16 is filled by an earlier read; when it is empty or not a number, -1 is
            // passed to WriteOS.
            if (!int.TryParse(pars.strCRC16, out oldCRC)) oldCRC = -1;
            BarsBase b = bars[BarsType];
            Run(wk => b.WriteOS(buf, wk, password, oldCRC), r =>
            {
                // WriteOS result codes: 1 loaded, 2 command refused, 3 image unchanged, anything
                // else a load error.
                switch ((byte)r)
                {
                    case 1: MessageBox.Show("ПО загружено", "Внимание!"); break;
                    case 2: MessageBox.Show("Команда не принята", "Внимание!"); break;
                    case 3: MessageBox.Show("Нет изменений", "Внимание!"); break;
                    default: MessageBox.Show("Ошибка загрузки ПО", "Внимание!"); break;
                }
            });
        }

        private void btnPassword_Click(object sender, EventArgs e)
        {
            string password = AskText("Новый пароль");
            if (password == null) return;
            // The new password is put into pars before the job starts, because the worker reads it
            // from there.
            pars.Password = password;
            BarsBase b = bars[BarsType];
            Run(wk => b.WritePassword(pars, wk), r => ShowResult((bool)r, "Пароль записан", "Пароль не записан"));
        }

        private void btnNullPassword_Click(object sender, EventArgs e)
        {
            BarsBase b = bars[BarsType];
            Run(wk => b.WriteNullPassword(wk), r => ShowResult((bool)r, "Пароль сброшен", "Пароль не сброшен"));
        }

        private void btnTime_Click(object sender, EventArgs e)
        {
            BarsBase b = bars[BarsType];
            Run(wk => { string t = ""; b.ReadTime(ref t, wk); return t; }, r => MessageBox.Show((string)r, "Время"));
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "XML|*.xml";
            if (dlg.ShowDialog() == DialogResult.OK)
                File.WriteAllText(dlg.FileName, pars.Serialize(), Encoding.Unicode); // as its declaration says: utf-16
        }
    }
}
