/*
 * Reads and writes the settings of a device model that stores IP, gateway, mask and MAC keys
 * instead of access-point, phone and wake-up keys. The text block format is the same: KEY=value
 * lines ending in CR LF, parsed with ParsValue and built with MakeBlock. ReadParameters parses
 * block CA0, reads speed and summator as whole replies, then takes eight input keys from CA1.
 * WriteParameters sends CA0, CA1, speed and summator, then the PC clock. Firmware upload and both
 * password writes return 0 or false without contacting the device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;


namespace GPRSSetupV2
{
    public class Bars03 : BarsBase
    {
        /// <summary>
        /// CA0 holds the network and server settings, and CA1 the digital-input keys.
        /// </summary>
        protected const string cmdBlockParams0 = "CA0";
        protected const string cmdBlockParams1 = "CA1";

        protected const string cmdTypeInterface = "sum";
        protected const string cmdParInterface = "spd";
        protected const string cmdSynhroTime = "T";

        protected const string parServerAddr = "CSI0";
        protected const string parServerPort = "CSP";
        /// <summary>
        /// Keys for the device's own network settings, also kept in the CA0 block.
        /// </summary>
        protected const string parBarsIP = "CBI";
        protected const string parGetWay = "CBG";
        protected const string parMask = "CBM";
        protected const string parMAC = "CBA";
        protected const string parDPName = "CBN";
        protected const string parTransparentTimeout = "CTT";
        protected const string parReconnectionTimeout = "CTW";
        protected const string parHardVer = "CHV";
        protected const string parSoftVer = "CSV";
        protected const string parInputDIO = "CI";
        protected const string parWaitPacket = "CTC";

        public Bars03(IBarsConnection connection)
            : base(connection)
        { }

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
        /// Appends "par=val" and CR LF to buf and returns the result; chained calls build a whole
        /// block.
        /// </summary>
        public string MakeBlock(string buf, string par, string val)
        {
            string res = buf + par + "=" + val + "\r\n";
            return res;
        }

        /// <summary>
        /// CA0 is read once and every CA0 field, including WaitPacket below, is parsed from that
        /// same reply.
        /// </summary>
        public override void ReadParameters(BarsParameters pars, System.ComponentModel.BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ДАННЫХ...");
            // Set before the first read so that the '$' end symbol is in force for every exchange
            // that follows.
            connection.EndSymbol = '$';
            string buf = ReadValue(cmdBlockParams0);
            WK.ReportProgress(35, "РАЗБОР ДАННЫХ...");
            pars.SoftVer = ParsValue(buf, parSoftVer);
            pars.HardVer = ParsValue(buf, parHardVer);
            pars.DataPointName = ParsValue(buf, parDPName);
            pars.ServerAddr1 = ParsValue(buf, parServerAddr);
            pars.ServerPort1 = ParsValue(buf, parServerPort);
            pars.ReconnectionTimeout = ParsValue(buf, parReconnectionTimeout);
            pars.TransparentTimeout = ParsValue(buf, parTransparentTimeout);
            pars.IP = ParsValue(buf, parBarsIP);
            pars.MAC = ParsValue(buf, parMAC);
            pars.Mask = ParsValue(buf, parMask);
            pars.GetWay = ParsValue(buf, parGetWay);
            WK.ReportProgress(65, "РАЗБОР ДАННЫХ...");
            pars.Speed = ReadValue(cmdParInterface);
            pars.Summator = ReadValue(cmdTypeInterface);
            // This parse runs after the speed and summator reads. It still uses the CA0 text,
            // because buf is not replaced until the next line.
            pars.WaitPacket = ParsValue(buf, parWaitPacket);
            buf = ReadValue(cmdBlockParams1);
            // The input keys are CI0 through CI7. Any key missing from the CA1 reply sets its
            // entry to "".
            for (int i = 0; i < 8; i++)
            {
                pars.DInput[i] = ParsValue(buf, parInputDIO + i.ToString());
            }
        }

        /// <summary>
        /// The order of keys in each block follows the MakeBlock calls. Progress goes 5, 35, 65 and
        /// 95 through preparing, the two block writes and the time write.
        /// </summary>
        public override void WriteParameters(BarsParameters pars, System.ComponentModel.BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            string buf = "";
            
            WK.ReportProgress(5, "ПОДГОТОВКА...");
            buf = MakeBlock(buf, parDPName, pars.DataPointName);
            buf = MakeBlock(buf, parServerAddr, pars.ServerAddr1);
            buf = MakeBlock(buf, parServerPort, pars.ServerPort1);
            buf = MakeBlock(buf, parReconnectionTimeout, pars.ReconnectionTimeout);
            buf = MakeBlock(buf, parTransparentTimeout, pars.TransparentTimeout);
            buf = MakeBlock(buf, parBarsIP, pars.IP);
            buf = MakeBlock(buf, parGetWay, pars.GetWay);
            buf = MakeBlock(buf, parMask, pars.Mask);
            buf = MakeBlock(buf, parMAC, pars.MAC);
            buf = MakeBlock(buf, parWaitPacket, pars.WaitPacket);
            WK.ReportProgress(35, "ЗАПИСЬ 1 БЛОКА...");
            // buf is cleared after sending so the CA1 block starts empty.
            WriteValue(cmdBlockParams0, buf);
            buf = "";
            WK.ReportProgress(65, "ЗАПИСЬ 2 БЛОКА...");
            for (int i = 0; i < 8; i++)
            {
                buf = MakeBlock(buf, parInputDIO + i.ToString(), pars.DInput[i]);
            }
            WriteValue(cmdBlockParams1, buf);
            WriteValue(cmdParInterface, pars.Speed);
            WriteValue(cmdTypeInterface, pars.Summator);
            WK.ReportProgress(95, "ЗАПИСЬ ВРЕМЕНИ...");
            DateTime now = DateTime.Now;
            // Local time as day-month-year-hour-minute-second, joined with '-' and not
            // zero-padded.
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
