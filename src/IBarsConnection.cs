/*
 * Describes the serial link that device classes talk through: opening and closing a port,
 * exchanging strings and exchanging raw byte blocks.
 */
using System.IO.Ports;

namespace GPRSSetupV2
{
    public interface IBarsConnection
    {
        int BaudRate { get; }

        void ClearBuffer();
        void Close();
        int DataBits { get; }
        /// <summary>
        /// Bars09 sets this to '$' at the start of every operation that exchanges data.
        /// </summary>
        char EndSymbol { get; set; }
        bool IsOpen { get; }
        string Open(string portname, int timeOut, Parity parity, int baudRate);

        Parity Parity { get; }
        string PortName { get; }
        string ReadString();
        string ReadStringFrom(char startSymbol);
        int ReadTimeout { get; }
        StopBits StopBits { get; }
        void WriteString(string s);

        void WriteBlock(byte[] data);
        void ReadBlock(ref byte[] data);
    }
}
