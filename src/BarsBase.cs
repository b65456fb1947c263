/*
 * Holds the connection and the framing shared by the controller classes. New-style frames are
 * "#R;cmd;$" and "#W;cmd;value$", answered from '#'; old-style frames are "cmd\r" and
 * "cmdvalue\r", answered from ':'. Each exchange clears the connection buffer, writes one frame
 * and reads one reply. Derived classes implement the parameter and password operations and
 * override one WriteOS overload, since each overload forwards to the other.
 */
using System;
using System.ComponentModel;

namespace GPRSSetupV2
{
    public abstract class BarsBase
    {
        protected IBarsConnection connection = null;
        public IBarsConnection Connection {
            get { return connection; }
        }

        public BarsBase(IBarsConnection connection)
        {
            this.connection = connection;
        }
        /// <summary>
        /// The parameterless constructor creates its own BarsConnection.
        /// </summary>
        public BarsBase()
        {
            connection = new BarsConnection();
        }

        public abstract void ReadParameters(BarsParameters pars, BackgroundWorker WK);
        public abstract void WriteParameters(BarsParameters pars, BackgroundWorker WK);

        public virtual byte WriteOS(byte[] buf, BackgroundWorker WK, string password)
        {
            return WriteOS(buf, WK, password, -1);
        }
        public virtual byte WriteOS(byte[] buf, BackgroundWorker WK, string password, int OldCRC)
        {
            return WriteOS(buf, WK, password);
        }
        public virtual void ReadTime(ref string strtime, BackgroundWorker WK) { }
        public abstract bool WritePassword(BarsParameters pars, BackgroundWorker WK);
        public abstract bool WriteNullPassword(BackgroundWorker WK);

        protected string MakeReadFrm(string cmd)
        {
            return String.Format("#R;{0};$", cmd);
        }
        protected string MakeReadOldFrm(string cmd)
        {
            return String.Format("{0}\r", cmd);
        }
        protected string MakeWriteFrm(string cmd, string value)
        {
            return String.Format("#W;{0};{1}$", cmd, value);
        }
        protected string MakeWriteOldFrm(string cmd, string value)
        {
            return String.Format("{0}{1}\r", cmd, value);
        }
        /// <summary>
        /// Drops the first three characters and the last one, so a seven-character reply "#xx123$"
        /// gives "123". Replies shorter than four characters or not starting with '#' give "".
        /// </summary>
        protected string GetData(string answer)
        {
            if (answer.Length < 4 || !answer.StartsWith("#")) return String.Empty;
            return answer.Substring(3, answer.Length - 4);
        }
        /// <summary>
        /// Splits on '-' and reads the parts as day, month, year, hour, minute and second. Fewer
        /// than six parts throws IndexOutOfRangeException, and a non-numeric part throws
        /// FormatException.
        /// </summary>
        protected DateTime ParsValueT(string value)
        {
            int[] t = Array.ConvertAll(value.Split('-'), int.Parse);
            return new DateTime(t[2], t[1], t[0], t[3], t[4], t[5]);
        }
        /// <summary>
        /// Drops the first character and the last two; the reply "#N$" and anything shorter than
        /// four characters give "".
        /// </summary>
        protected string GetOldData(string answer)
        {
            if (answer == "#N$" || answer.Length < 4) return String.Empty;
            return answer.Substring(1, answer.Length - 3);
        }

        public string ReadValue(string cmd)
        {
            connection.ClearBuffer();
            connection.WriteString(MakeReadFrm(cmd));
            String answer = connection.ReadStringFrom('#');
            return GetData(answer);
        }
        public string ReadOldValue(string cmd)
        {
            connection.ClearBuffer();
            connection.WriteString(MakeReadOldFrm(cmd));
            String answer = connection.ReadStringFrom(':');
            return GetOldData(answer);
        }
        public bool WriteValue(string cmd, string value)
        {
            connection.ClearBuffer();
            connection.WriteString(MakeWriteFrm(cmd, value));
            String answer = connection.ReadStringFrom('#');
            // Success means the reply is exactly "#Y$".
            return answer == "#Y$";
        }
        /// <summary>
        /// Sends the reset command without a closing '$' and does not wait for a reply; it always
        /// returns "".
        /// </summary>
        public string WriteReset()
        {
            connection.ClearBuffer();
            connection.WriteString("#W;CR");
            return "";
        }
        public bool WriteOldValue(string cmd, string value)
        {
            connection.ClearBuffer();
            connection.WriteString(MakeWriteOldFrm(cmd, value));
            String answer = connection.ReadStringFrom(':');
            return answer.Length > 3;
        }
        public string WriteBlock(Byte[] data)
        {
            connection.ClearBuffer();
            connection.WriteBlock(data);
            // Waits half a second after sending before reading, then returns the raw reply for the
            // caller to compare.
            System.Threading.Thread.Sleep(500);
            String answer = connection.ReadStringFrom('#');
            return answer;
        }
    }
}
