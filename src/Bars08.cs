/*
 * Configures a controller model with the same framed key=value protocol as Bars07, and
 * additionally reads and writes the BPP key into BarsParameters.BPP. ReadParameters parses the CA0
 * reply, two single-value commands and the CA1 reply. WriteParameters sends CA0 and CA1, the
 * interface values and the current time, in that order. WriteOS announces an image, sends it in
 * chunks of up to 256 bytes, each carrying a number and a CRC, and resets the device after the
 * last acknowledgement. Each public method sets connection.EndSymbol to '$' first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace GPRSSetupV2
{
    public class Bars08 : BarsBase
    {
        #region Команды и Параметры

        /// <summary>
        /// Command and key strings are placed verbatim into frames. Each key is matched by
        /// ParsValue and emitted by MakeBlock, so read and write must use the same string for a
        /// field.
        /// </summary>
        protected const string cmdBlockParams0 = "CA0";
        protected const string cmdBlockParams1 = "CA1";
        protected const string cmdTypeInterface = "sum";
        protected const string cmdParInterface = "spd";
        protected const string cmdSynhroTime = "T";
        protected const string cmdOS = "S";
        protected const string cmdReset = "CR";
        protected const string cmdResetPassword = "CRS";
        protected const string cmdChangePassword = "CBS";
        protected const string parServerAddr1 = "CSI0";
        protected const string parServerAddr2 = "CSI2";
        protected const string parServerAddr11 = "CSI1";
        protected const string parServerAddr21 = "CSI3";
        protected const string parServerPort1 = "CSP0";
        protected const string parServerPort2 = "CSP1";
        protected const string parAPName = "CGA";
        protected const string parAPPsw = "CGP";
        protected const string parGPRSON = "CGG";
        protected const string parSMSON = "CBR";
        protected const string parDPName = "CBN";
        protected const string parTransparentTimeout = "CTT";
        protected const string parConnectTimeout = "CTM";
        protected const string parReconnectionTimeout = "CTW";
        protected const string parTelefonDisp1 = "CD0";
        protected const string parTelefonDisp2 = "CD1";
        protected const string parHardVer = "CHV";
        protected const string parSoftVer = "CSV";
        protected const string parCRCVer = "CCRC";
        protected const string parWakeUpTime = "CTU";
        protected const string parDownTime = "CTD";
        protected const string parInputDIO = "CI";
        protected const string parWaitPacket = "CTC0";
        protected const string parWaitPacket2 = "CTC1";
        protected const string parAllOk = "BTO";
        protected const string parRemoutOn1 = "BCH0";
        protected const string parRemoutOn2 = "BCH1";

        protected const string BarsSerialNumber = "BSN";
        /// <summary>
        /// This key appears only in this class and maps to BarsParameters.BPP on both read and
        /// write.
        /// </summary>
        protected const string BarsRSPriority = "BPP";

        #endregion

        public Bars08(IBarsConnection connection) : base(connection) { }

        /// <summary>
        /// Computes a CRC-16 with polynomial 0x1021, seeded with 0 and processed most significant
        /// bit first (XMODEM), over len bytes from off. Example: bytes 0x00 0x00 leave the CRC at
        /// 0, since nothing is ever XORed in. No bounds are checked: off + len beyond the array
        /// throws IndexOutOfRangeException. WriteOS uses it both for the whole image and for each
        /// chunk's data.
        /// </summary>
        public UInt16 GetCRC16(byte[] inp, Int32 off, Int64 len)
        {
            UInt16 crc = 0;
            Int32 i;
            UInt16 v;
            int c = off;
            while (len-- > 0)
            {
                UInt16 j;
                j = inp[c];
                j <<= 8;
                crc ^= j;
                for (i = 8; i > 0; i--)
                {
                    v = (UInt16)(crc << 1);
                    if ((crc & 0x8000) != 0)
                        v ^= 0x1021;
                    crc = v;
                }
                c += 1;
            }
            return crc;
        }

        /// <summary>
        /// Scans the CR/LF-separated lines of buf and returns everything after the first occurrence
        /// of "par=" in the first matching line. It returns "" when the key is absent or buf has no
        /// lines. Example: "CGG=1\r\nCBR=0" with par "CBR" returns "0".
        /// </summary>
        public string ParsValue(string buf, string par)
        {
            char[] separ = { '\r', '\n' };
            string val = "";
            string match = par + "=";
            string[] lines = buf.Split(separ, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in lines)
            {
                if (s.Contains(match))
                {
                    int a = s.IndexOf(match) + match.Length;
                    val = s.Remove(0, a);
                    break;
                }

            }
            return val;

        }

        /// <summary>
        /// Appends "par=val\r\n" to buf. A null val contributes nothing, because string
        /// concatenation treats null as empty.
        /// </summary>
        public string MakeBlock(string buf, string par, string val)
        {
            string ss = buf + par + "=" + val + "\r\n";
            return ss;
        }

        public override void ReadParameters(BarsParameters pars, BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ДАННЫХ...");
            connection.EndSymbol = '$';

            // The fields below are read from this one reply. Version, CRC and name fields are
            // copied as raw text without validation.
            string buf = ReadValue(cmdBlockParams0);
            WK.ReportProgress(35, "РАЗБОР ДАННЫХ...");
            pars.SoftVer = ParsValue(buf, parSoftVer);
            pars.HardVer = ParsValue(buf, parHardVer);
            pars.strCRC16 = ParsValue(buf, parCRCVer);
            pars.DataPointName = ParsValue(buf, parDPName);
            pars.APName = ParsValue(buf, parAPName);
            pars.APPsw = ParsValue(buf, parAPPsw);
            pars.ServerAddr1 = ParsValue(buf, parServerAddr1);
            pars.ServerAddr2 = ParsValue(buf, parServerAddr2);
            pars.ServerAddr11 = ParsValue(buf, parServerAddr11);
            pars.ServerAddr21 = ParsValue(buf, parServerAddr21);
            pars.ServerPort1 = ParsValue(buf, parServerPort1);
            pars.ServerPort2 = ParsValue(buf, parServerPort2);
            pars.ReconnectionTimeout = ParsValue(buf, parReconnectionTimeout);
            pars.TransparentTimeout = ParsValue(buf, parTransparentTimeout);
            pars.TelefonDisp1 = ParsValue(buf, parTelefonDisp1);
            pars.TelefonDisp2 = ParsValue(buf, parTelefonDisp2);
            pars.WaitPacket = ParsValue(buf, parWaitPacket);
            pars.WaitPacket2 = ParsValue(buf, parWaitPacket2);
            // These two flags are parsed without a catch. An absent or non-numeric value throws
            // FormatException out of ReadParameters, and the fields already assigned stay changed.
            pars.GPRS_ON = Byte.Parse(ParsValue(buf, parGPRSON));
            pars.SMS_ON = Byte.Parse(ParsValue(buf, parSMSON));
            pars.CON_OFF = ParsValue(buf, parConnectTimeout);

            string str = ParsValue(buf, BarsSerialNumber);
            try
            {
                // Normalises the serial through Int64, so "0042" is stored as "42", and anything
                // unparsable is stored as "0".
                pars.Bsn = Int64.Parse(str).ToString();
            }
            catch { pars.Bsn = "0"; }
            try
            {
                // If the channel flag is missing or unparsable, it becomes 0 rather than stopping
                // the read.
                pars.Rem_Ch1 = Byte.Parse(ParsValue(buf, parRemoutOn1));
            }
            catch { pars.Rem_Ch1 = 0; }
            try
            {
                pars.Rem_Ch2 = Byte.Parse(ParsValue(buf, parRemoutOn2));
            }
            catch { pars.Rem_Ch2 = 0; }
            pars.ALL_OK = ParsValue(buf, parAllOk);
            // An absent BTO value becomes "0", which WriteParameters sends back as "BTO=0".
            if (pars.ALL_OK == "") pars.ALL_OK = "0";
            try
            {
                // BPP follows the same rule: any parse failure, including an empty value for a
                // missing key, stores 0.
                pars.BPP = Byte.Parse(ParsValue(buf, BarsRSPriority));
            }
            catch { pars.BPP = 0; }

            WK.ReportProgress(65, "РАЗБОР ДАННЫХ...");
            // Splits the tab-separated hour and minute: "23\t5" gives hour "23" and minute "5".
            // With the key missing, the hour becomes "" and the minute is not assigned.
            string time = ParsValue(buf, parWakeUpTime);
            string[] parts = time.Split('\t');
            int j = 0;
            if (j < parts.Length) pars.WakeUpHour = parts[j++];
            if (j < parts.Length) pars.WakeUpMinute = parts[j++];

            time = ParsValue(buf, parDownTime);
            parts = time.Split('\t');
            j = 0;
            if (j < parts.Length) pars.DownHour = parts[j++];
            if (j < parts.Length) pars.DownMinute = parts[j++];

            // These values come from their own commands rather than from the CA0 block.
            pars.Speed = ReadValue(cmdParInterface);
            pars.Summator = ReadValue(cmdTypeInterface);

            buf = ReadValue(cmdBlockParams1);
            // Reads CI0 through CI3 into DInput[7] down to DInput[4], so DInput must have at least
            // eight entries.
            int input = 7, count = 4;
            for (int a = 0; a < count; a++)
            {
                pars.DInput[input--] = ParsValue(buf, parInputDIO + a.ToString());
            }
        }
        public override void WriteParameters(BarsParameters pars, BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            // The CA0 text is built in call order, one "key=value" line per field. Version keys
            // are not included.
            string buf = "";
            WK.ReportProgress(5, "ПОДГОТОВКА...");
            buf = MakeBlock(buf, parDPName, pars.DataPointName);
            buf = MakeBlock(buf, parAPName, pars.APName);
            buf = MakeBlock(buf, parAPPsw, pars.APPsw);
            buf = MakeBlock(buf, parServerAddr1, pars.ServerAddr1);
            buf = MakeBlock(buf, parServerAddr2, pars.ServerAddr2);
            buf = MakeBlock(buf, parServerAddr11, pars.ServerAddr11);
            buf = MakeBlock(buf, parServerAddr21, pars.ServerAddr21);
            buf = MakeBlock(buf, parServerPort1, pars.ServerPort1);
            buf = MakeBlock(buf, parServerPort2, pars.ServerPort2);
            buf = MakeBlock(buf, parReconnectionTimeout, pars.ReconnectionTimeout);
            buf = MakeBlock(buf, parTransparentTimeout, pars.TransparentTimeout);
            buf = MakeBlock(buf, parTelefonDisp1, pars.TelefonDisp1);
            buf = MakeBlock(buf, parTelefonDisp2, pars.TelefonDisp2);
            // Rejoins hour and minute with the tab separator that ReadParameters splits on; an
            // empty hour and minute give just "\t".
            buf = MakeBlock(buf, parWakeUpTime, pars.WakeUpHour + '\t' + pars.WakeUpMinute);
            buf = MakeBlock(buf, parDownTime, pars.DownHour + '\t' + pars.DownMinute);
            buf = MakeBlock(buf, parWaitPacket, pars.WaitPacket);
            buf = MakeBlock(buf, parWaitPacket2, pars.WaitPacket2);
            buf = MakeBlock(buf, parGPRSON, pars.GPRS_ON.ToString());
            buf = MakeBlock(buf, parSMSON, pars.SMS_ON.ToString());
            buf = MakeBlock(buf, parAllOk, pars.ALL_OK);
            buf = MakeBlock(buf, parRemoutOn1, pars.Rem_Ch1.ToString());
            buf = MakeBlock(buf, parRemoutOn2, pars.Rem_Ch2.ToString());
            buf = MakeBlock(buf, parConnectTimeout, pars.CON_OFF);
            buf = MakeBlock(buf, BarsSerialNumber, pars.Bsn);
            // BPP is written after the serial number, so it is the last line of the CA0 block.
            buf = MakeBlock(buf, BarsRSPriority, pars.BPP.ToString());
            WK.ReportProgress(50, "ЗАПИСЬ 1 БЛОКА...");
            WriteValue(cmdBlockParams0, buf);

            buf = "";

            WK.ReportProgress(75, "ЗАПИСЬ 2 БЛОКА...");
            // Writes only CI0 and CI1, from DInput[7] and DInput[6], mirroring the reversed
            // indexing of the read.
            int input = 7, count = 2;
            for (int a = 0; a < count; a++)
            {
                buf = MakeBlock(buf, parInputDIO + a.ToString(), pars.DInput[input--]);
            }
            WriteValue(cmdBlockParams1, buf);
            WriteValue(cmdParInterface, pars.Speed);
            WriteValue(cmdTypeInterface, pars.Summator);
            WK.ReportProgress(90, "ЗАПИСЬ ВРЕМЕНИ...");
            System.DateTime now = System.DateTime.Now;
            // The clock is set from the local PC time as day-month-year-hour-minute-second
            // separated by '-' with no leading zeros. For example, 14:05:09 on day 1 of month 12
            // gives "1-12-", the year, then "-14-5-9".
            WriteValue(cmdSynhroTime, now.Day.ToString() + '-' + now.Month.ToString() + '-' + now.Year.ToString() + '-' + now.Hour.ToString() + '-' + now.Minute.ToString() + '-' + now.Second.ToString());
        }

        /// <summary>
        /// Result codes: 2 means the announcement was not answered with "#Y$", 1 means all chunks
        /// were acknowledged and a reset was sent, and 0 means the transfer ended early.
        /// </summary>
        public override byte WriteOS(byte[] buf, BackgroundWorker WK, string password)
        {
            byte res = 0;
            UInt16 crc = GetCRC16(buf, 0, buf.Length);
            // Builds the announcement from the password, the decimal length, '-' and the decimal
            // whole-image CRC. For example, password "" with 300 bytes and CRC 0x1021 gives
            // "300-4129".
            String com = password + buf.Length.ToString() + '-' + crc.ToString();
            int trycount = 0;
            connection.EndSymbol = '$';
            if (WriteValue(cmdOS, com))
            {
                int sent = 0;
                UInt16 num = 0;
                String str = "";

                // A 300-byte image is sent as chunks of 256 and 44 bytes numbered 0 and 1, with
                // progress reported as 0 and then 85.
                while ((buf.Length - sent) != 0)
                {
                    WK.ReportProgress(sent * 100 / buf.Length, "ЗАГРУЗКА ПО");
                    int s = buf.Length - sent;
                    if (s > 256) s = 256;
                    // Each frame is four bytes longer than its chunk: two for the number in front
                    // and two for the data CRC at the end.
                    byte[] blk = new byte[s + 4];
                    Array.Copy(buf, sent, blk, 2, s);
                    // The pointer reads copy each UInt16 in native byte order, so on little-endian
                    // hardware a CRC of 0x1021 is stored as 0x21, 0x10.
                    unsafe
                    {
                        UInt16 number = num;
                        byte* p = (byte*)&number;
                        blk[0] = *p;
                        blk[1] = *(p + 1);
                        UInt16 blkCrc = GetCRC16(blk, 2, s);
                        p = (byte*)&blkCrc;
                        blk[blk.Length - 2] = *p;
                        blk[blk.Length - 1] = *(p + 1);
                    }
                    // The reply is reset per attempt, so a timed-out attempt cannot leave a stale
                    // "#Y$" for the final check.
                    str = "";
                    try
                    {
                        str = WriteBlock(blk);
                        // An exact "#Y$" advances sent and the chunk number and clears the timeout
                        // count. Any other reply stops the loop.
                        if (str == "#Y$")
                        {
                            sent += s;
                            num++;
                            trycount = 0;
                            if (sent == buf.Length) break;
                        }
                        else break;
                    }
                    catch (TimeoutException)
                    {
                        // On a timeout, the loop rebuilds and resends the same chunk. More than
                        // five timeouts in a row abort the transfer.
                        if (++trycount > 5) break;
                    }
                }
                // Success requires the last reply to be "#Y$", which holds only after the final
                // chunk was acknowledged. A zero-length image never enters the loop and yields 0.
                if (str == "#Y$")
                {
                    WK.ReportProgress(100, "ПЕРЕЗАГРУЗКА...");
                    WriteReset();
                    res = 1;
                }

            }
            else res = 2;
            return res;
        }

        /// <summary>
        /// Resets the password and then, if that worked and pars.Password is not "", writes the new
        /// one. It returns false if the reset fails, true if the new password is empty, and
        /// otherwise the result of the change command.
        /// </summary>
        public override bool WritePassword(BarsParameters pars, BackgroundWorker WK)
        {
            bool res = true;
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            if ((res = WriteValue(cmdResetPassword, "")) && pars.Password != "")
            {
                WK.ReportProgress(95, "ЗАПИСЬ ПАРОЛЯ...");
                res = WriteValue(cmdChangePassword, pars.Password);
            }
            return res;
        }

        /// <summary>
        /// Sends only the reset command and returns whether the reply was exactly "#Y$".
        /// </summary>
        public override bool WriteNullPassword(BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            return WriteValue(cmdResetPassword, "");
        }
    }
}
