/*
 * Drives a two-line, 20-column display over a serial port kept in one static field. OpenPort must
 * be called first, since WriteString, WriteHex and Clear throw while the port is missing or
 * closed. Text is padded or cut to fit before sending, WriteHex sends raw bytes parsed from a hex
 * string, and ClosePort blanks the display before closing.
 */
using System;
using System.IO.Ports;

namespace VFDWriter
{
    public static class TwoLineWriter
    {
        private static SerialPort _port;
        public static void OpenPort(string port)
        {
            // An already open port is kept as is, even if a different name is passed.
            if (_port != null)
                if (_port.IsOpen)
                    return;

            // Only the name is set, so every other setting is the SerialPort default.
            _port = new SerialPort();

            _port.PortName = port;

            _port.Open();
        }

        public static void ClosePort()
        {
            if (_port == null)
                return;
            if (!_port.IsOpen)
                return;

            try
            {
                Clear();
            }
            // ReSharper disable once EmptyGeneralCatchClause
            catch (Exception)
            {
                // в случае неудачной очистки дисплея - закрываем порт молча
            }

            _port.Close();
        }

        public static void WriteString(string line1, string line2)
        {
            if (_port == null)
                throw new Exception("VFD port is not open.");
            if (!_port.IsOpen)
                throw new Exception("VFD port is not open.");

            // Null becomes empty so PadRight below cannot fail; "Hi" is then sent as "Hi" plus 18
            // spaces, and a 25-character line loses its last 5.
            if (string.IsNullOrEmpty(line1)) line1 = "";
            if (string.IsNullOrEmpty(line2)) line2 = "";

            // дополняем строки пробелами и обрезаем лишнее
            // до 20 символов в каждой строке
            _port.Write(line1.PadRight(20, ' ').Substring(0, 20));
            _port.Write(line2.PadRight(20, ' ').Substring(0, 20));
        }

        /// <summary>
        /// Вывод на дисплей строки c исходным Hex-кодом
        /// </summary>
        /// <param name="hexString"> Строка, содержащая Hex-код </param>
        public static void WriteHex(string hexString)
        {
            if (_port == null)
                throw new Exception("VFD port is not open.");
            if (!_port.IsOpen)
                throw new Exception("VFD port is not open.");

            byte[] hexBytes = HexStringToBytes(hexString);

            _port.Write(hexBytes, 0 , hexBytes.Length);
        }

        public static void Clear()
        {
            if (_port == null)
                throw new Exception("VFD port is not open.");
            if (!_port.IsOpen)
                throw new Exception("VFD port is not open.");

            // Forty spaces cover both 20-character lines.
            _port.Write(new string(' ', 20));
            _port.Write(new string(' ', 20));
        }


        /// <summary>
        /// Конвертируем Hex-код из строки в набор байт
        /// </summary>
        private static byte[] HexStringToBytes(string hexString)
        {
            if ((hexString.Length % 2) != 0)
            {
                throw new ArgumentException("Input must have even number of characters");
            }

            byte[] buffer = new byte[hexString.Length / 2];

            for (int i = 0; i < buffer.Length; i++)
            {
                int buffer1 = hexString[i * 2];
                int buffer2 = hexString[i * 2 + 1];

                // The low nibble gives the digit, and bit 0x40, set for letters of either case,
                // adds 9: '7' (0x37) gives 7, 'B' (0x42) gives 2+9=11.
                buffer1 = (buffer1 & 0xF) + ((buffer1 & 0x40) >> 6) * 0x9;
                buffer2 = (buffer2 & 0xF) + ((buffer2 & 0x40) >> 6) * 0x9;

                // The first character is the high nibble, so "4B" becomes 0x4B.
                buffer[i] = (byte)((buffer1 << 4) | buffer2);
            }

            return buffer;
        }
    }
}
