/*
 * Reads and writes the settings of one device model as text blocks of KEY=value lines, each ending
 * in CR LF. ReadParameters fetches block CA0, picks each field out of it with ParsValue, reads
 * speed and summator with their own commands, then takes the eight digital-input keys from block
 * CA1. WriteParameters builds the same blocks with MakeBlock and sends CA0, CA1, speed and
 * summator. It then sends the PC clock. Both methods set the connection's end symbol to '$' before
 * the first exchange. Firmware upload and both password writes return 0 or false without
 * contacting the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace GPRSSetupV2
{
    public class Bars02 : BarsBase
    {
        /// <summary>
        /// Block commands: CA0 carries the main settings and CA1 the digital-input settings, each
        /// as KEY=value lines.
        /// </summary>
        protected const string cmdBlockParams0 = "CA0";
        protected const string cmdBlockParams1 = "CA1";

        /// <summary>
        /// Single-value commands: the whole reply to each is stored as the value, without going
        /// through ParsValue.
        /// </summary>
        protected const string cmdTypeInterface = "sum";
        protected const string cmdParInterface = "spd";
        protected const string cmdSynhroTime = "T";

        /// <summary>
        /// Keys inside the CA0 block text; ParsValue and MakeBlock add the '=' themselves.
        /// </summary>
        protected const string parServerAddr = "CSI0";
        protected const string parServerPort = "CSP";
        protected const string parAPName = "CGA";
        protected const string parAPPsw = "CGP";
        protected const string parDPName = "CBN";
        protected const string parTransparentTimeout = "CTT";
        protected const string parReconnectionTimeout = "CTW";
        protected const string parTelefonDisp1 = "CD0";
        protected const string parTelefonDisp2 = "CD1";
        protected const string parHardVer = "CHV";
        protected const string parSoftVer = "CSV";
        protected const string parWakeUpTime = "CTU";
        protected const string parDownTime = "CTD";
        /// <summary>
        /// Prefix for the input keys in CA1; the loops append an index 0 to 7, giving CI0 through
        /// CI7.
        /// </summary>
        protected const string parInputDIO = "CI";       
        protected const string parWaitPacket = "CTC";

        public Bars02(IBarsConnection connection)
            : base(connection)
        { }

        /// <summary>
        /// Splits buf on CR and LF, dropping empty pieces, and returns the text after "par=" in the
        /// first line that contains it. For example, "CSV=1.2\r\nCSP=5000\r\n" with par "CSP" finds
        /// "CSP=5000", and the index 0 + 4 leaves "5000". A missing key returns "". Because '=' is
        /// part of the match, "CTC" does not match a "CTC0=" line, but any text in front of the key
        /// on the same line is dropped with it.
        /// </summary>
        public string ParsValue(string buf, string par)
        {
            char[] delimiterChars = { '\r', '\n' };
            string val = "";            
            string pr = par + "=";
            string[] mass = buf.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in mass)
            {
                if (str.Contains(pr))
                {
                    int ind = str.IndexOf(pr) + pr.Length;
                    val = str.Remove(0, ind);
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Appends one "par=val" line ending in CR LF and returns the new string, so calls chain to
        /// build a block: "" with CBN and x gives "CBN=x\r\n". A null val leaves nothing after the
        /// '='.
        /// </summary>
        public string MakeBlock(string buf, string par, string val)
        {
            string res = buf + par + "=" + val + "\r\n";
            return res;
        }

        /// <summary>
        /// Every field in CA0 is parsed out of the single reply in buf. The progress values 5, 35
        /// and 65 mark the read, the parse and the second half of the parse.
        /// </summary>
        public override void ReadParameters(BarsParameters pars, System.ComponentModel.BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ДАННЫХ...");
            // Set before the first read, so the exchange does not depend on the end symbol an
            // earlier operation left on the shared connection.
            connection.EndSymbol = '$';
            string buf = ReadValue(cmdBlockParams0);
            WK.ReportProgress(35, "РАЗБОР ДАННЫХ...");
            pars.SoftVer = ParsValue(buf, parSoftVer);
            pars.HardVer = ParsValue(buf, parHardVer);
            pars.DataPointName = ParsValue(buf, parDPName);
            pars.APName = ParsValue(buf, parAPName);
            pars.APPsw = ParsValue(buf, parAPPsw);
            pars.ServerAddr1 = ParsValue(buf, parServerAddr);
            pars.ServerPort1 = ParsValue(buf, parServerPort);
            pars.ReconnectionTimeout = ParsValue(buf, parReconnectionTimeout);
            pars.TransparentTimeout = ParsValue(buf, parTransparentTimeout);
            pars.TelefonDisp1 = ParsValue(buf, parTelefonDisp1);
            pars.TelefonDisp2 = ParsValue(buf, parTelefonDisp2);
            pars.WaitPacket = ParsValue(buf, parWaitPacket);
            WK.ReportProgress(65, "РАЗБОР ДАННЫХ...");
            string[] tmp;
            int i;
            string val = ParsValue(buf, parWakeUpTime);
            // Wake-up and down times arrive as hour and minute separated by a tab. For example,
            // "7\t30" sets the hour to "7" and the minute to "30". The index checks leave the
            // minute untouched when there is no tab. A missing key splits into one empty piece,
            // which clears only the hour.
            tmp = val.Split('\t');
            i = 0;
            if (i < tmp.Length) pars.WakeUpHour = tmp[i++];
            if (i < tmp.Length) pars.WakeUpMinute = tmp[i++];
            val = ParsValue(buf, parDownTime);
            tmp = val.Split('\t');
            i = 0;
            if (i < tmp.Length) pars.DownHour = tmp[i++];
            if (i < tmp.Length) pars.DownMinute = tmp[i++];
            // The reply to each of these commands is stored whole.
            pars.Speed = ReadValue(cmdParInterface);
            pars.Summator = ReadValue(cmdTypeInterface);
            // buf is reused for the CA1 reply, so any CA0 field still needed must already have
            // been parsed above.
            buf = ReadValue(cmdBlockParams1);
            for (i = 0; i < 8; i++)
            {
                pars.DInput[i] = ParsValue(buf, parInputDIO + i.ToString());
            }         
        }

        public override void WriteParameters(BarsParameters pars, System.ComponentModel.BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            string buf = "";
            WK.ReportProgress(5, "ПОДГОТОВКА...");
            buf = MakeBlock(buf, parDPName, pars.DataPointName);
            buf = MakeBlock(buf, parAPName, pars.APName);
            buf = MakeBlock(buf, parAPPsw, pars.APPsw);
            buf = MakeBlock(buf, parServerAddr, pars.ServerAddr1);
            buf = MakeBlock(buf, parServerPort, pars.ServerPort1);
            buf = MakeBlock(buf, parReconnectionTimeout, pars.ReconnectionTimeout);
            buf = MakeBlock(buf, parTransparentTimeout, pars.TransparentTimeout);
            buf = MakeBlock(buf, parTelefonDisp1, pars.TelefonDisp1);
            buf = MakeBlock(buf, parTelefonDisp2, pars.TelefonDisp2);
            // Hour and minute are joined with a tab, the same layout ReadParameters splits.
            buf = MakeBlock(buf, parWakeUpTime, pars.WakeUpHour + "\t" + pars.WakeUpMinute);
            buf = MakeBlock(buf, parDownTime, pars.DownHour + "\t" + pars.DownMinute);
            buf = MakeBlock(buf, parWaitPacket, pars.WaitPacket);
            WK.ReportProgress(35, "ЗАПИСЬ 1 БЛОКА...");
            // CA0 is sent only once it is fully built. Clearing buf afterwards keeps the CA0 lines
            // out of the CA1 block.
            WriteValue(cmdBlockParams0, buf);           
            buf = "";
            WK.ReportProgress(55, "ЗАПИСЬ 2 БЛОКА...");
            for (int i = 0; i < 8; i++)
            {
                buf = MakeBlock(buf, parInputDIO + i.ToString(), pars.DInput[i]);
            }    
            WriteValue(cmdBlockParams1, buf);         
            WriteValue(cmdParInterface, pars.Speed);
            WriteValue(cmdTypeInterface, pars.Summator);
            WK.ReportProgress(95, "ЗАПИСЬ ВРЕМЕНИ...");
            DateTime now = DateTime.Now;
            // Sends the local time as day-month-year-hour-minute-second, joined with '-' and
            // without zero padding, so a 9 in the seconds is sent as "9", not "09".
            WriteValue(cmdSynhroTime, now.Day.ToString() + "-" +
                                        now.Month.ToString() + "-" +
                                        now.Year.ToString() + "-" +
                                        now.Hour.ToString() + "-" +
                                        now.Minute.ToString() + "-" +
                                        now.Second.ToString());
        }

        /// <summary>
        /// Returns 0 without sending anything.
        /// </summary>
        public override byte WriteOS(byte[] buf, BackgroundWorker WK, string password)
        {
            return 0;
        }
        public override bool WritePassword(BarsParameters pars, System.ComponentModel.BackgroundWorker WK)
        {
            return false;
        }
        public override bool WriteNullPassword(BackgroundWorker WK)
        {
            return false;
        }
    }
}
