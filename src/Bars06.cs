/*
 * Reads, writes and reflashes a device's settings through the connection, using text blocks made
 * of key=value lines ended by CR LF. ReadParameters parses two blocks plus the speed and summator
 * values; besides the common fields it also takes a CRC string, GPRS and SMS flags, a connection
 * timeout and a serial number. WriteParameters sends the editable fields back and then sets the
 * device clock. WriteOS streams the image in numbered chunks of up to 256 bytes, each carrying its
 * own CRC, and then requests a reset. WritePassword and WriteNullPassword reset the password and
 * can optionally set a new one. Each operation first sets the end symbol to '$'.
 */
using System;
using System.ComponentModel;

namespace GPRSSetupV2
{
    /// <summary>
    /// Конфигуратор Барс.06
    /// </summary>
    public class Bars06 : BarsBase
    {
        /// <summary>
        /// Command names passed to the inherited ReadValue and WriteValue; the two password
        /// commands exist only in this model's set.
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

        /// <summary>
        /// Keys of the key=value lines inside the parameter blocks; ServerAddr2 maps to CSI2 and
        /// ServerAddr11 to CSI1, not in field-name order.
        /// </summary>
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
        protected const string BarsSerialNumber = "BSN";

        /// <summary>
        /// Создание конфигуратора
        /// </summary>
        /// <param name="connection">Открытый инструмент</param>
        public Bars06(IBarsConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Подсчет контрольной суммы для ОС
        /// </summary>
        /// <param name="inp">коммандa</param>
        /// <param name="off">смещение в буфере</param>
        /// <param name="len">длина буфера</param>
        /// <returns>контрольная сумма</returns>
        public UInt16 GetCRC16(byte[] inp, int off, long len)
        {
            // CRC-16 with polynomial 0x1021, start value 0, no final XOR, most significant bit
            // first, over len bytes from off. Example: the single byte 0x01 yields 0x1021, because
            // the 0x0100 loaded into Reg reaches 0x8000 after seven shifts and the eighth shift
            // applies the polynomial; zero length returns 0.
            UInt16 Reg = 0;
            UInt16 poly = 0;
            int i = off;

            while (len-- > 0)
            {
                UInt16 byt = inp[i];

                byt = (UInt16)(byt << 8);
                // The byte is placed in the high half of the register so its top bit is processed
                // first.
                Reg = (UInt16)(Reg ^ byt);

                for (int j = 8; j > 0; j--)
                {
                    poly = (UInt16)(Reg << 1);
                    if ((Reg & 0x8000) != 0)
                        poly = (UInt16)(poly ^ 0x1021);
                    Reg = poly;
                }
                i++;
            }
            return Reg;
        }

        /// <summary>
        /// Парсинг  параметра
        /// </summary>
        /// <param name="buf">буфер</param>
        /// <param name="par">параметр</param>
        /// <returns>значение параметра</returns>
        public string ParsValue(string buf, string par)
        {
            // Accepts CR, LF or both as line separators and skips empty lines. The first line
            // containing par followed by '=' wins, and everything after that match is returned; a
            // missing key gives an empty string. Example: for "CHV=2.0\r\nCSV=5\r\n" and par CHV
            // the result is "2.0".
            char[] strsep = { '\r', '\n' };
            string res = "";
            string match = par + "=";
            string[] tokens = buf.Split(strsep, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in tokens)
            {
                if (s.Contains(match))
                {
                    int len = s.IndexOf(match) + match.Length;
                    res = s.Remove(0, len);
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// Создает блок для пакетной записи
        /// </summary>
        /// <param name="buf">буфер</param>
        /// <param name="par">параметр</param>
        /// <param name="val">значение</param>
        /// <returns>сформированный буфер</returns>
        public string MakeBlock(string buf, string par, string val)
        {
            // Returns a new string; callers build a block by passing the previous result back in
            // as buf.
            string str = buf + par + "=" + val + "\r\n";
            return str;
        }

        /// <summary>
        /// Чтение параметров из Барса
        /// </summary>
        /// <param name="pars">набор параметров</param>
        /// <param name="WK">прогресс бар</param>
        public override void ReadParameters(BarsParameters pars, BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ДАННЫХ...");
            // The connection reads each reply line up to this symbol, so it is set before the
            // first exchange.
            connection.EndSymbol = '$';

            // The entire first block is read once, and every field below is parsed from this one
            // string.
            string prm = ReadValue(cmdBlockParams0);

            WK.ReportProgress(35, "РАЗБОР ДАННЫХ...");
            pars.SoftVer = ParsValue(prm, parSoftVer);
            pars.HardVer = ParsValue(prm, parHardVer);
            pars.strCRC16 = ParsValue(prm, parCRCVer);
            pars.DataPointName = ParsValue(prm, parDPName);
            pars.APName = ParsValue(prm, parAPName);
            pars.APPsw = ParsValue(prm, parAPPsw);
            pars.ServerAddr1 = ParsValue(prm, parServerAddr1);
            pars.ServerAddr2 = ParsValue(prm, parServerAddr2);
            pars.ServerAddr11 = ParsValue(prm, parServerAddr11);
            pars.ServerAddr21 = ParsValue(prm, parServerAddr21);
            pars.ServerPort1 = ParsValue(prm, parServerPort1);
            pars.ServerPort2 = ParsValue(prm, parServerPort2);
            pars.ReconnectionTimeout = ParsValue(prm, parReconnectionTimeout);
            pars.TransparentTimeout = ParsValue(prm, parTransparentTimeout);
            pars.TelefonDisp1 = ParsValue(prm, parTelefonDisp1);
            pars.TelefonDisp2 = ParsValue(prm, parTelefonDisp2);
            pars.WaitPacket = ParsValue(prm, parWaitPacket);
            pars.WaitPacket2 = ParsValue(prm, parWaitPacket2);
            // byte.Parse throws when the key is missing (empty string), non-numeric or above 255,
            // and the exception leaves pars only partly filled.
            pars.GPRS_ON = byte.Parse(ParsValue(prm, parGPRSON));
            pars.SMS_ON = byte.Parse(ParsValue(prm, parSMSON));
            pars.CON_OFF = ParsValue(prm, parConnectTimeout);
            // The serial number is normalised through long: "007" becomes "7", and an empty or
            // non-numeric value becomes "0".
            string sBSN = ParsValue(prm, BarsSerialNumber);
            try
            {
                pars.Bsn = (long.Parse(sBSN)).ToString();
            }
            catch
            {
                pars.Bsn = "0";
            }
            WK.ReportProgress(65, "РАЗБОР ДАННЫХ...");

            string[] tmod;
            int j; 
 
            // Times are stored as hour and minute separated by a tab. A missing key gives one
            // empty element, so the hour becomes empty and the minute keeps its old value.
            string tmp = ParsValue(prm, parWakeUpTime);
            tmod = tmp.Split('\t');
            j = 0;
            if (j < tmod.Length) pars.WakeUpHour = tmod[j++];
            if (j < tmod.Length) pars.WakeUpMinute = tmod[j++];

            tmp = ParsValue(prm, parDownTime);
            tmod = tmp.Split('\t');
            j = 0;
            if (j < tmod.Length) pars.DownHour = tmod[j++];
            if (j < tmod.Length) pars.DownMinute = tmod[j++];

            // Speed and summator are read with their own commands and kept as returned.
            pars.Speed = ReadValue(cmdParInterface);
            pars.Summator = ReadValue(cmdTypeInterface);

            prm = ReadValue(cmdBlockParams1);
            // CI0 to CI3 fill DInput[7] down to DInput[4], whatever HardVer says.
            int n = 7, m = 4;
            for (j = 0; j < m; j++)
            {
                pars.DInput[n--] = ParsValue(prm, parInputDIO + j.ToString());
            }
        }

        /// <summary>
        /// Запись параметров в Барс
        /// </summary>
        /// <param name="pars">набор параметров</param>
        /// <param name="WK">прогресс бар</param>
        public override void WriteParameters(BarsParameters pars, BackgroundWorker WK)
        {
            // Sends the fields that ReadParameters reads, except SoftVer, HardVer and the CRC
            // string, then speed, summator and the PC clock.
            connection.EndSymbol = '$';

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

            // Hour and minute are joined with the tab that ReadParameters splits on.
            buf = MakeBlock(buf, parWakeUpTime, pars.WakeUpHour + "\t" + pars.WakeUpMinute);
            buf = MakeBlock(buf, parDownTime, pars.DownHour + "\t" + pars.DownMinute);
            buf = MakeBlock(buf, parWaitPacket, pars.WaitPacket);
            buf = MakeBlock(buf, parWaitPacket2, pars.WaitPacket2);
            // The flags go out as decimal text, the form byte.Parse expects when they are read
            // back.
            buf = MakeBlock(buf, parGPRSON, pars.GPRS_ON.ToString());
            buf = MakeBlock(buf, parSMSON, pars.SMS_ON.ToString());
            buf = MakeBlock(buf, parConnectTimeout, pars.CON_OFF);
            // The serial number is written back in the form ReadParameters normalised it to.
            buf = MakeBlock(buf, BarsSerialNumber, pars.Bsn);

            WK.ReportProgress(50, "ЗАПИСЬ 1 БЛОКА...");
            WriteValue(cmdBlockParams0, buf);


            buf = "";
            WK.ReportProgress(75, "ЗАПИСЬ 2 БЛОКА...");

            // Only CI0 and CI1 are written, from DInput[7] and DInput[6]; DInput[5] and DInput[4]
            // are read but not sent back.
            int n = 7;
            for (int i = 0, m = 2; i < m; i++)
            {
                buf = MakeBlock(buf, parInputDIO + i.ToString(), pars.DInput[n--]);
            }

            WriteValue(cmdBlockParams1, buf);

            WriteValue(cmdParInterface, pars.Speed);
            WriteValue(cmdTypeInterface, pars.Summator);

            WK.ReportProgress(90, "ЗАПИСЬ ВРЕМЕНИ...");
            DateTime now = DateTime.Now;
            // Day-month-year-hour-minute-second without zero padding, so a month of 3 is sent as
            // 3, not 03.
            WriteValue(cmdSynhroTime, now.Day + "-" + now.Month + "-" + now.Year + "-" + now.Hour + "-" + now.Minute + "-" + now.Second);
        }

        /// <summary>
        /// Загрузка ОС в Барс
        /// </summary>
        /// <param name="buf">буфер с ОС</param>
        /// <param name="WK">прогресс бар</param>
        /// <param name="password">пароль</param>
        /// <returns>1 - загружено, 0 - ошибка загрузки, 2 - команда не принята</returns>
        public unsafe override byte WriteOS(byte[] buf, BackgroundWorker WK, string password)
        {
            // Result codes as documented above; unlike the reset reply handling elsewhere, the
            // reply to the reset request does not change the result.
            byte ret = 0x00;
            UInt16 prog;
            UInt16 crc = this.GetCRC16(buf, 0, buf.Length);
            // The password is followed by the image length and the whole-image CRC in decimal,
            // joined by '-'.
            string com = password + buf.Length.ToString() + "-" + crc.ToString();
            int nr = 0;

            connection.EndSymbol = '$';
            if (WriteValue(cmdOS, com))
            {
                int ptr = 0, n;
                prog = 0;
                string tmp = "";
                while ((buf.Length - ptr) != 0)
                {
                    WK.ReportProgress(ptr * 100 / buf.Length, "ЗАГРУЗКА ПО");
                    // Chunks hold up to 256 bytes; a 600-byte image is split into 256, 256 and 88
                    // bytes, and progress reads 0, 42 and 85 percent.
                    n = buf.Length - ptr;
                    if (n > 256) n = 256;
                    // Four extra bytes: the block number in front and the CRC of the chunk data at
                    // the end, both with the low byte first.
                    byte[] tbuf = new byte[n + 4];
                    Array.Copy(buf, ptr, tbuf, 2, n);
                    fixed (byte* p = tbuf)
                    {
                        *p = (byte)(prog & 0xFF);
                        *(p + 1) = (byte)((prog >> 8) & 0xFF);
                    }
                    crc = this.GetCRC16(tbuf, 2, n);
                    fixed (byte* p = tbuf)
                    {
                        *(p + tbuf.Length - 2) = (byte)(crc & 0xFF);
                        *(p + tbuf.Length - 1) = (byte)((crc >> 8) & 0xFF);
                    }
                    // Reset before each attempt so that a timeout cannot leave an earlier #Y$
                    // behind.
                    tmp = "";
                    // #Y$ moves on to the next chunk and clears the retry counter, and any other
                    // reply stops the transfer. A timeout resends the same chunk until the sixth
                    // consecutive one ends the loop.
                    try
                    {
                        tmp = WriteBlock(tbuf);
                        if (tmp == "#Y$")
                        {
                            ptr += n;
                            prog++;
                            nr = 0;
                            if (ptr == buf.Length) break;
                        }
                        else break;
                    }
                    catch (TimeoutException)
                    {
                        if (++nr > 5) break;
                    }
                }
                // True only if the final chunk was acknowledged. An empty image never enters the
                // loop, so 0 is returned.
                if (tmp == "#Y$")
                {
                    WK.ReportProgress(100, "ПЕРЕЗАГРУЗКА...");
                    // Neither the reply nor any exception from the reset request is handled here;
                    // the result becomes 1 only after WriteReset returns.
                    WriteReset();
                    ret = 0x01;
                }

            }
            else
            {
                ret = 2;
            }

            return ret;
        }

        /// <summary>
        /// Смена пароля в СМС-версии
        /// </summary>
        /// <param name="pars">параметры</param>
        /// <param name="WK">прогресс бар</param>
        /// <returns>результат</returns>
        public override bool WritePassword(BarsParameters pars, BackgroundWorker WK)
        {
            // The password is always reset first. The new one is written only if that reset
            // succeeded and the new password is not empty, so an empty password leaves the device
            // reset. The result is that of the last command sent.
            bool ret = true;
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            ret = WriteValue(cmdResetPassword, "");
            if (ret && (pars.Password != ""))
            {
                WK.ReportProgress(95, "ЗАПИСЬ ПАРОЛЯ...");
                ret = WriteValue(cmdChangePassword, pars.Password);
            }
            return ret;
        }

        /// <summary>
        /// Сброс пароля в СМС-версии
        /// </summary>
        /// <param name="WK">прогресс бар</param>
        public override bool WriteNullPassword(BackgroundWorker WK)
        {
            // Sends only the reset command with an empty value, the same first step that
            // WritePassword takes.
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            return WriteValue(cmdResetPassword, "");
        }
    }
}
