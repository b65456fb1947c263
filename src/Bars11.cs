/*
 * Drives a BARS device of this kind over the connection kept by BarsBase, using text blocks of
 * "key=value" lines for settings and framed binary transfers for firmware. ReadParameters asks for
 * blocks with ReadValue and picks fields out of them with ParsValue into a BarsParameters object.
 * WriteParameters builds the same lines with MakeBlock, sends them with WriteValue, and then sets
 * the clock. WriteOS announces an image, sends it in numbered frames of up to 256 bytes protected
 * by GetCRC16, and resets the device after the last acknowledgement. Each override sets the
 * connection's end symbol to '$' and reports progress through the BackgroundWorker passed in,
 * which must allow progress reporting.
 */
using System;
using System.ComponentModel;
using System.IO.Ports;

namespace GPRSSetupV2
{
    public class Bars11 : BarsBase
    {
        #region Commands string
        /// <summary>
        /// Names of the commands given to ReadValue and WriteValue: CA0 and CA1 address the two
        /// parameter blocks, "spd" and "sum" hold single values, "S" opens a firmware upload, and
        /// the password commands carry the new password or an empty value.
        /// </summary>
        protected const string cmdBlockParams0 = "CA0";
        protected const string cmdBlockParams1 = "CA1";
        protected const string cmdTypeInterface = "sum";
        protected const string cmdParInterface = "spd";
        protected const string cmdOS = "S";
        protected const string cmdReset = "CR";
        protected const string cmdResetPassword = "CRS";
        protected const string cmdChangePassword = "CBS";
        #endregion

        #region Params string
        //Диапазон описаний.
        protected const string parServerAddr1 = "CSI0";
        /// <summary>
        /// The number suffixes do not match the property names: ServerAddr1 maps to CSI0,
        /// ServerAddr11 to CSI1, ServerAddr2 to CSI2 and ServerAddr21 to CSI3.
        /// </summary>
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

        /// <summary>
        /// Version, CRC and IMEI are read-only here: ReadParameters reads them, and WriteParameters
        /// never sends them.
        /// </summary>
        protected const string parHardVer = "CHV";
        protected const string parSoftVer = "CSV";
        protected const string parCRCVer = "CCRC";

        protected const string parWakeUpTime = "CTU";
        protected const string parDownTime = "CTD";

        /// <summary>
        /// Input keys are built by appending a decimal index to this prefix (CI0, CI1, ...), and
        /// they live in the CA1 block, not CA0.
        /// </summary>
        protected const string parInputDIO = "CI";

        protected const string parWaitPacket = "CTC0";
        protected const string parWaitPacket2 = "CTC1";
        protected const string parAllOk = "BTO";

        protected const string parRemoutOn1 = "BCH0";
        protected const string parRemoutOn2 = "BCH1";

        /// <summary>
        /// The serial number is passed through Int64.Parse on read, so leading zeros are dropped
        /// ("000123" becomes "123") and an unparseable value becomes "0".
        /// </summary>
        protected const string BarsSerialNumber = "BSN";

        protected const string IMEI = "BIE";
        #endregion

        #region Constructors

        /// <summary>
        /// Only stores the connection through BarsBase; the device is contacted only when an
        /// override runs.
        /// </summary>
        public Bars11(IBarsConnection connection)
            : base(connection)
        {

        }

        #endregion

        #region Protected methods


        /// <summary>
        /// CRC-16 over len bytes of inp from index off, with polynomial 0x1021, start value 0, no
        /// reflection and no final XOR (CRC-16/XMODEM). Each byte is XORed into the high byte and
        /// then shifted out bit by bit, with the polynomial XORed in whenever the bit leaving is 1.
        /// The byte 0x01 gives 0x0100, then 0x8000 after seven shifts, then 0x1021 after the
        /// eighth. A zero length returns 0.
        /// </summary>
        public ushort GetCRC16(byte[] inp,int off, long len)
        {
            ushort crc = 0;
            int a;
            int pointer = off;
            ushort word;

            while (len > 0)
            {
                word = inp[pointer];
                word <<= 8;
                crc ^= word;

                for (a = 8; a > 0; a--)
                {
                    // The top bit is checked before shifting, since the ushort cast drops it.
                    ushort next = (ushort)(crc << 1);
                    if ((crc & 0x8000) != 0)
                        next ^= 0x1021;
                    crc = next;
                }
                pointer++;
                len--;
            }
            return crc;
        }

        #endregion

        /// <summary>
        /// Splits buf on CR and LF, and returns whatever follows "par=" on the first line
        /// containing it, or an empty string if none does. With buf "CSV=1.2\r\nCHV=3\r\n" and par
        /// "CSV" it returns "1.2". The key is found by substring search, so it need not start the
        /// line, and later duplicates are ignored.
        /// </summary>
        public string ParsValue(string buf, string par)
        {
            string[] lines = buf.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string val = "";
            string match = par + "=";
            foreach (string s in lines)
            {
                if (s.Contains(match))
                {
                    int index = s.IndexOf(match) + match.Length;
                    val = s.Remove(0, index);
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Adds one "par=val" line ended by CR LF, the form ParsValue reads back;
        /// MakeBlock("CGA=x\r\n", "CGP", "y") gives "CGA=x\r\nCGP=y\r\n". Since ParsValue cuts at
        /// CR or LF, a value containing one would read back only up to it.
        /// </summary>
        public string MakeBlock(string buf, string par, string val)
        {
            return buf + par + "=" + val + "\r\n";
        }

        #region BarsBase methods override
        /// <summary>
        /// Reads block CA0 for most fields, "spd" and "sum" as single values, and block CA1 for the
        /// inputs. An absent key usually leaves an empty string. GPRS_ON and SMS_ON use Byte.Parse
        /// without a try, though, so if either key is missing a FormatException escapes and the
        /// remaining fields stay unfilled.
        /// </summary>
        public override void ReadParameters(BarsParameters pars, BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ДАННЫХ...");
            connection.EndSymbol = '$';
            string data = ReadValue(cmdBlockParams0);
            WK.ReportProgress(35, "РАЗБОР ДАННЫХ...");

            pars.SoftVer = ParsValue(data, parSoftVer);
            pars.HardVer = ParsValue(data, parHardVer);
            pars.strCRC16 = ParsValue(data, parCRCVer);
            pars.DataPointName = ParsValue(data, parDPName);
            pars.APName = ParsValue(data, parAPName);
            pars.APPsw = ParsValue(data, parAPPsw);
            pars.ServerAddr1 = ParsValue(data, parServerAddr1);
            pars.ServerAddr2 = ParsValue(data, parServerAddr2);
            pars.ServerAddr11 = ParsValue(data, parServerAddr11);
            pars.ServerAddr21 = ParsValue(data, parServerAddr21);
            pars.ServerPort1 = ParsValue(data, parServerPort1);
            pars.ServerPort2 = ParsValue(data, parServerPort2);
            pars.ReconnectionTimeout = ParsValue(data, parReconnectionTimeout);
            pars.TransparentTimeout = ParsValue(data, parTransparentTimeout);
            pars.TelefonDisp1 = ParsValue(data, parTelefonDisp1);
            pars.TelefonDisp2 = ParsValue(data, parTelefonDisp2);
            pars.WaitPacket = ParsValue(data, parWaitPacket);
            pars.WaitPacket2 = ParsValue(data, parWaitPacket2);

            pars.GPRS_ON = Byte.Parse(ParsValue(data, parGPRSON));
            pars.SMS_ON = Byte.Parse(ParsValue(data, parSMSON));
            pars.CON_OFF = ParsValue(data, parConnectTimeout);
            String tmpstr = ParsValue(data, BarsSerialNumber);
            try
            {
                pars.Bsn = Int64.Parse(tmpstr).ToString();
            }
            catch
            {
                pars.Bsn = "0";
            }

            // A remote-channel flag that is missing or not a byte is stored as 0.
            try
            {
                pars.Rem_Ch1 = Byte.Parse(ParsValue(data, parRemoutOn1));
            }
            catch
            {
                pars.Rem_Ch1 = 0;
            }

            try
            {
                pars.Rem_Ch2 = Byte.Parse(ParsValue(data, parRemoutOn2));
            }
            catch
            {
                pars.Rem_Ch2 = 0;
            }

            try
            {
                pars.IMEI = ParsValue(data, IMEI);
            }
            catch
            {
                pars.IMEI = "";
            }

            // A missing BTO value becomes "0" instead of an empty string.
            pars.ALL_OK = ParsValue(data, parAllOk);
            if (pars.ALL_OK == "")
                pars.ALL_OK = "0";


            WK.ReportProgress(65, "РАЗБОР ДАННЫХ...");

            // Times arrive as hour, tab, minute, so "7\t15" gives hour "7" and minute "15". With
            // no tab only the hour is set, and the minute keeps its previous value. A missing key
            // gives an empty hour, since splitting an empty string returns one empty element.
            string[] d = ParsValue(data, parWakeUpTime).Split(new char[] { '\t' });
            int i = 0;
            if (i < d.Length)
                pars.WakeUpHour = d[i++];
            if (i < d.Length)
                pars.WakeUpMinute = d[i++];

            d = ParsValue(data, parDownTime).Split(new char[] { '\t' });
            i = 0;
            if (i < d.Length)
                pars.DownHour = d[i++];
            if (i < d.Length)
                pars.DownMinute = d[i++];

            // Speed and summator type come from separate commands, not from the CA0 text.
            pars.Speed = ReadValue(cmdParInterface);
            pars.Summator = ReadValue(cmdTypeInterface);

            // Reads CI0 through CI3 from CA1 into DInput[7], [6], [5] and [4], counting down, so
            // DInput must have at least eight slots.
            data = ReadValue(cmdBlockParams1);
            
            int p = 7;
            int m = 4;
            
            for (i = 0; i < m; i++)
            {
                pars.DInput[p--] = ParsValue(data, parInputDIO + i.ToString());
            }
          
        }

        /// <summary>
        /// strtime receives the raw "T" reply first. A successful ParsValueT replaces it with the
        /// "dd.MM.yyyy HH:mm:ss" form; if ParsValueT throws, the raw text stays.
        /// </summary>
        public override void ReadTime(ref string strtime, BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ВРЕМЕНИ...");
            connection.EndSymbol = '$';
            strtime = ReadValue("T");
            try
            {
                DateTime dt = ParsValueT(strtime);
                strtime = dt.ToString("dd.MM.yyyy HH:mm:ss");
            }
            catch { }
        }

        /// <summary>
        /// Order of writes: block CA0 with the editable fields, block CA1 with the inputs, the
        /// fixed interface settings, then the PC time. WriteValue results are not inspected, so
        /// every step runs even after an earlier write fails.
        /// </summary>
        public override void WriteParameters(BarsParameters pars, BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            string data = "";
            WK.ReportProgress(5, "ПОДГОТОВКА...");
            data = MakeBlock(data, parDPName, pars.DataPointName);
            data = MakeBlock(data, parAPName, pars.APName);
            data = MakeBlock(data, parAPPsw, pars.APPsw);
            data = MakeBlock(data, parServerAddr1, pars.ServerAddr1);
            data = MakeBlock(data, parServerAddr2, pars.ServerAddr2);
            data = MakeBlock(data, parServerAddr11, pars.ServerAddr11);
            data = MakeBlock(data, parServerAddr21, pars.ServerAddr21);
            data = MakeBlock(data, parServerPort1, pars.ServerPort1);
            data = MakeBlock(data, parServerPort2, pars.ServerPort2);
            data = MakeBlock(data, parReconnectionTimeout, pars.ReconnectionTimeout);
            data = MakeBlock(data, parTransparentTimeout, pars.TransparentTimeout);
            data = MakeBlock(data, parTelefonDisp1, pars.TelefonDisp1);
            data = MakeBlock(data, parTelefonDisp2, pars.TelefonDisp2);
            // Joining with a tab mirrors the split in ReadParameters; "7" and "15" produce
            // "CTU=7\t15".
            data = MakeBlock(data, parWakeUpTime, pars.WakeUpHour + '\t' + pars.WakeUpMinute);
            data = MakeBlock(data, parDownTime, pars.DownHour + '\t' + pars.DownMinute);
            data = MakeBlock(data, parWaitPacket, pars.WaitPacket);
            data = MakeBlock(data, parWaitPacket2, pars.WaitPacket2);

            data = MakeBlock(data, parGPRSON, pars.GPRS_ON.ToString());
            data = MakeBlock(data, parSMSON, pars.SMS_ON.ToString());
            data = MakeBlock(data, parAllOk, pars.ALL_OK);

            data = MakeBlock(data, parRemoutOn1, pars.Rem_Ch1.ToString());
            data = MakeBlock(data, parRemoutOn2, pars.Rem_Ch2.ToString());

            data = MakeBlock(data, parConnectTimeout, pars.CON_OFF);
            
            data = MakeBlock(data, BarsSerialNumber, pars.Bsn);
            WK.ReportProgress(50, "ЗАПИСЬ 1 БЛОКА...");
            WriteValue(cmdBlockParams0, data);


            data = "";

            WK.ReportProgress(75, "ЗАПИСЬ 2 БЛОКА...");
            int p = 7;
         
            int m = 2;
          
            // Writes just CI0 and CI1, from DInput[7] and DInput[6].
            for (int i = 0; i < m; i++)
            {
                
                    data = MakeBlock(data, parInputDIO + i.ToString(), pars.DInput[p--]);
                
            }
            WriteValue(cmdBlockParams1, data);
            // Speed and Summator in pars are replaced by "7" and "0" and then sent, so the caller
            // sees the values that were actually written.
            pars.Speed = "7";
            pars.Summator = "0";
            WriteValue(cmdParInterface, pars.Speed);
            WriteValue(cmdTypeInterface, pars.Summator);

            WK.ReportProgress(90, "ЗАПИСЬ ВРЕМЕНИ...");
            DateTime now = DateTime.Now;
            // Sends local time as day-month-year-hour-minute-second with '-' between fields and no
            // zero padding, so day 5 and month 3 give a string starting with "5-3-".
            WriteValue("T", now.Day.ToString() + '-' +
                                now.Month.ToString() + '-' +
                                now.Year.ToString() + '-' +
                                now.Hour.ToString() + '-' +
                                now.Minute.ToString() + '-' +
                                now.Second.ToString());
        }

        /// <summary>
        /// Result codes: 3 if the image CRC equals OldCRC (nothing sent), 2 if the "S" command
        /// fails, 1 if the final frame was acknowledged and the reset was sent, and 0 if the
        /// transfer stopped early. Only TimeoutException is handled inside the loop; other
        /// exceptions propagate.
        /// </summary>
        unsafe public override byte WriteOS(byte[] buf, BackgroundWorker WK, string password, int OldCRC)
        {
            byte res = 0;
            string strAns;
            ushort crc16;
            ushort crc = GetCRC16(buf, 0, buf.Length);
            // Start text is the password directly followed by the image length, '-' and the
            // decimal CRC; "1234", 600 bytes and CRC 4660 make "1234600-4660".
            String data = password + buf.Length.ToString() + '-' + crc.ToString();
            int err_cnt = 0;
            connection.EndSymbol = '$';
            if (crc == OldCRC)
                return 3; //NOCHANGES

            
            if (WriteValue(cmdOS, data))
            {
                int pointer = 0;
                ushort b_number = 0;
                strAns = "";
                // Frames carry at most 256 bytes, so a 600-byte image is sent as 256, 256 and 88
                // bytes with block numbers 0, 1 and 2, and progress shows 0, 42 and 85 percent.
                while (buf.Length - pointer != 0)
                {
                    WK.ReportProgress(pointer * 100 / buf.Length, "ЗАГРУЗКА ПО");
                    int size = buf.Length - pointer;
                    if (size > 256)
                        size = 256;

                    // Each frame holds the two-byte block number, the data, and a two-byte CRC of
                    // the data only.
                    byte[] mem = new byte[size + 4];
                    Array.Copy(buf, pointer, mem, 2, size);

                    // The number and the CRC are split into bytes through a pointer, so they
                    // follow the host's byte order, which is low byte first on little-endian
                    // hardware.
                    crc16 = b_number;
                    byte* ptr;
                    ptr = (byte*)&crc16;
                    mem[0] = *ptr;
                    ptr++;
                    mem[1] = *ptr;
                    crc16 = GetCRC16(mem, 2, size);
                    ptr = (byte*)&crc16;
                    mem[mem.Length - 2] = *ptr;
                    ptr++;
                    mem[mem.Length - 1] = *ptr;
                    strAns = "";
                    try
                    {
                        // An exact "#Y$" moves on to the next frame, and any other reply stops the
                        // loop. On a timeout pointer stays put and the frame is resent; the sixth
                        // consecutive timeout stops the loop, and a success resets the count.
                        strAns = WriteBlock(mem);
                        if (strAns == "#Y$")
                        {
                            pointer += size;
                            b_number++;
                            err_cnt = 0;
                            if (pointer == buf.Length)
                                break;
                        }
                        else
                            break;
                    }
                    catch (TimeoutException)
                    {
                        if (++err_cnt > 5)
                            break;
                    }
                }
                // Only an acknowledged final frame leaves "#Y$" here. A timeout exit leaves it
                // empty, and an empty image skips the loop, so both return 0.
                if (strAns == "#Y$")
                {
                    WK.ReportProgress(100, "ПЕРЕЗАГРУЗКА...");
                    WriteReset();
                    res = 1;
                }
            }
            else
                res = 2;
            return res;

        }

        /// <summary>
        /// The password reset is always sent first. A new password follows only when that reset
        /// succeeds and pars.Password is not empty, and the method returns the outcome of the last
        /// command sent.
        /// </summary>
        public override bool WritePassword(BarsParameters pars, BackgroundWorker WK)
        {
            bool res = true;
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            if (res = WriteValue(cmdResetPassword, ""))
            {
                if (pars.Password != "")
                {
                    WK.ReportProgress(95, "ЗАПИСЬ ПАРОЛЯ...");
                    res = WriteValue(cmdChangePassword, pars.Password);
                }
            }

            return res;

        }

        /// <summary>
        /// Sends only the password reset command and returns its result.
        /// </summary>
        public override bool WriteNullPassword(BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            return WriteValue(cmdResetPassword, "");
        }
        #endregion
    }
}
