using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace GPRSSetupV2
{
    /// <summary>
    /// Коммутируемое соединение 
    /// </summary>
    public class BarsConnection : IBarsConnection
    {
        private SerialPort port;
        private ProgressBar p_cur_progress;

        /// <summary>
        /// This port stays closed until Open replaces it with one built from the given settings.
        /// The default read timeout is 9999 ms.
        /// </summary>
        public BarsConnection()
        {
            port = new SerialPort();
            port.BaudRate = 115200;
            port.ReadTimeout = 9999;
        }

        public void SetBar(ProgressBar b)
        {
            p_cur_progress = b;
        }
        #region Свойства
        /// <summary>
        /// Получить имя буфера (COM1, COM3 и т.д.)
        /// </summary>
        public string PortName
        {
            get
            {
                return port.PortName;
            }
        }

        /// <summary>
        /// Получить скорость передачи данных.
        /// </summary>
        public int BaudRate
        {
            get
            {
                return port.BaudRate;
            }
        }

        /// <summary>
        /// Получить биты данных
        /// </summary>
        public int DataBits
        {
            get
            {
                return port.DataBits;
            }
        }

        /// <summary>
        /// Получить стоповые биты
        /// </summary>
        public StopBits StopBits
        {
            get
            {
                return port.StopBits;
            }
        }

        /// <summary>
        /// Получить контрольные биты
        /// </summary>
        public Parity Parity
        {
            get
            {
                return port.Parity;
            }
        }

        /// <summary>
        /// Получить время ожидания читаемых данных
        /// </summary>
        public int ReadTimeout
        {
            get
            {
                return port.ReadTimeout;
            }
        }

        /// <summary>
        /// Получить состояние соединения
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return port.IsOpen;
            }
        }

        /// <summary>
        /// ReadLine stops at port.NewLine, which makes this the reply terminator. The setter makes
        /// it exactly one character, and the getter reports the first.
        /// </summary>
        public char EndSymbol
        {
            get
            {
                return port.NewLine[0];
            }
            set
            {
                port.NewLine = value.ToString();
            }
        }
        #endregion

        #region Методы
        /// <summary>
        /// Открытие буфера.
        /// </summary>
        /// <param name="portname">Имя буфера</param>
        /// <param name="timeOut">Таймаут ожидания ответа</param>
        /// <param name="parity">Контрольный бит</param>
        /// <param name="baudRate">Скорость</param>
        /// <returns>"OK" или текст ошибки</returns>
        public string Open(string portname, int timeOut, Parity parity, int baudRate)
        {
            string ret = "OK";
            // Any previous port is closed and disposed before the new one is created. On failure
            // the exception message is returned and the new instance stays unopened.
            Close();
            try
            {
                port = new SerialPort(portname, baudRate, parity);
                port.ReadTimeout = timeOut;
                // Encoding.Default is the system ANSI code page on .NET Framework, and all strings
                // are sent and read in it.
                port.Encoding = System.Text.Encoding.Default;
                port.Open();
            }
            catch (Exception e)
            {
                ret = e.Message;
            }

            return ret;
        }

        /// <summary>
        /// Закрытие буфера
        /// </summary>
        public void Close()
        {
            if (port != null)
            {
                if (port.IsOpen)
                {
                    // Pending bytes in both directions are dropped, not sent.
                    port.DiscardOutBuffer();
                    port.DiscardInBuffer();
                    port.Close();
                }
                port.Dispose();
            }
        }


        /// <summary>
        /// Очистка буфера.
        /// </summary>
        public void ClearBuffer()
        {
            // Only incoming data is discarded; outgoing bytes stay queued.
            port.DiscardInBuffer();
        }

        /// <summary>
        /// Передача строки.
        /// </summary>
        /// <param name="s">Строка</param>
        public void WriteString(string s)
        {
            port.Write(s);
        }

        /// <summary>
        /// Передать пакет.
        /// </summary>
        /// <param name="inp">Буфер для передачи</param>
        public void WriteBlock(byte[] inp)
        {
            port.Write(inp, 0, inp.Length);
        }

        /// <summary>
        /// Прочитать пакет.
        /// </summary>
        /// <param name="inp">Буфер для приема</param>
        public void ReadBlock(ref byte[] inp)
        {
            // Read may return fewer bytes than asked, so the loop runs until the array is full. A
            // stalled line throws TimeoutException after ReadTimeout.
            int n = 0;
            while (n < inp.Length) n += port.Read(inp, n, inp.Length - n);
        }

        /// <summary>
        /// Прочитать строку.
        /// </summary>
        /// <param name="startSymbol">Начальный символ</param>
        /// <returns>Строка</returns>
        public string ReadStringFrom(char startSymbol)
        {
            // ReadLine blocks until EndSymbol arrives, or throws TimeoutException after
            // ReadTimeout. The terminator itself is not returned.
            string s = port.ReadLine();
            if (startSymbol != '\0')
            {
                int pos = s.IndexOf(startSymbol);
                // When the start symbol appears after position 0, everything up to and including
                // it is dropped. At position 0 the text is kept whole.
                if (pos > 0) s = s.Remove(0, pos + 1);
            }
           // The terminator is put back so callers can compare whole frames: "#Y" becomes "#Y$".
           s = s + EndSymbol;
            return s;
        }

        /// <summary>
        /// Прочитать строку
        /// </summary>
        /// <returns>Строка</returns>
        public string ReadString()
        {
            // '\0' turns off the start-symbol trimming.
            return ReadStringFrom('\0');
        }
        #endregion
    }
}
