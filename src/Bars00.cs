/*
 * Reads and writes one tab-separated settings block for a device through the base class's
 * connection helpers. ReadParameters fetches the block with cmdCfg and copies its fields by
 * position into a BarsParameters. WriteParameters builds a block in the same field order, sends it
 * with cmdCfg, then sends the local clock with cmdSynhroTime. Both methods set the connection's
 * EndSymbol to '$' before the exchange and report progress through the supplied BackgroundWorker.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel;

namespace GPRSSetupV2
{
    public class Bars00 : BarsBase
    {
        protected const string cmdCfg = "C";

        protected const string cmdSynhroTime = "#W;T;";

        public Bars00(IBarsConnection connection) : base(connection){}

        // ----------------------------------------------------------------------------
        //                             ЧТЕНИЕ ПАРАМЕТРОВ
        // ----------------------------------------------------------------------------
        public override void ReadParameters(BarsParameters pars, BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ДАННЫХ...");

            // EndSymbol is set before each exchange rather than left from an earlier call, since
            // Bars01 switches the same property between '$' and '\n'.
            connection.EndSymbol = '$';
            // читаем конфигурацию
            string data = ReadValue(cmdCfg);

            WK.ReportProgress(35, "РАЗБОР ДАННЫХ...");
            string[] parses = data.Split('\t');

            // Fields are taken strictly by position, and each assignment checks the bound first. A
            // reply with fewer fields leaves the remaining properties unchanged, and extra fields
            // are ignored.
            int i = 0;
            // разбираем конфигурацию
            #region
            if (i < parses.Length) pars.DataPointName = parses[i++];
            if (i < parses.Length) pars.APName = parses[i++];
            if (i < parses.Length) pars.APPsw = parses[i++];
            if (i < parses.Length) pars.ServerAddr1 = parses[i++];
            if (i < parses.Length) pars.TelefonDisp1 = parses[i++];
            if (i < parses.Length) pars.ServerPort1 = parses[i++];
            if (i < parses.Length) pars.TransparentTimeout = parses[i++];
            // The eighth and ninth fields go to DInput[6] and then DInput[5]. WriteParameters
            // sends them in that same order, so the two index pairs must stay matched.
            if (i < parses.Length) pars.DInput[6] = parses[i++];
            if (i < parses.Length) pars.DInput[5] = parses[i];
            #endregion
        }


        // ----------------------------------------------------------------------------
        //                             ЗАПИСЬ ПАРАМЕТОВ
        // ----------------------------------------------------------------------------
        public override void WriteParameters(BarsParameters pars, BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ПОДГОТОВКА...");

            StringBuilder str1 = new StringBuilder();

            str1.Append(pars.DataPointName); str1.Append('\t');
            str1.Append(pars.APName); str1.Append('\t');
            str1.Append(pars.APPsw); str1.Append('\t');
            str1.Append(pars.ServerAddr1); str1.Append('\t');
            // An empty TelefonDisp1 is sent as a single space, so this slot between tabs is never
            // empty.
            str1.Append((pars.TelefonDisp1 == String.Empty) ? " " : pars.TelefonDisp1); str1.Append('\t');
            str1.Append(pars.ServerPort1); str1.Append('\t');
            str1.Append(pars.TransparentTimeout); str1.Append('\t');
            str1.Append(pars.DInput[6]); str1.Append('\t'); // вход 1
            str1.Append(pars.DInput[5]); str1.Append('\t'); // вход 2


            WK.ReportProgress(55, "ЗАПИСЬ 1 БЛОКА...");

            connection.EndSymbol = '$';

            WriteValue(cmdCfg, str1.ToString());

            WK.ReportProgress(95, "ЗАПИСЬ ВРЕМЕНИ...");
            DateTime now = DateTime.Now;
            // The parts are not zero-padded, so a minute of 7 appears as '7' rather than '07'. The
            // text ends with '$'.
            string text = now.Day + "-" + now.Month + "-" + now.Year + "-" + now.Hour + "-" + now.Minute + "-" + now.Second + "$";
            WriteOldValue(cmdSynhroTime, text);
        }

        // ------------------------------------------------------------------
        //               ЗАПИСЬ ПАРОЛЯ ДОСТУПА
        // ------------------------------------------------------------------
        public override byte WriteOS(byte[] buf, BackgroundWorker WK, string password)
        {
            return 0x00;
        }

        public override bool WritePassword(BarsParameters pars, BackgroundWorker WK)
        {
            return false;
        }

        public override bool WriteNullPassword(BackgroundWorker WK)
        {
            return false;
        }

    }
}
