using System;

namespace Schedule_in_PC
{
    /// <summary>
    /// CRC-16 with the reflected polynomial Form1.POLY_CRC16 (0xA001) and initial value 0xFFFF,
    /// table driven: Table1 holds the low bytes and Table2 the high bytes of the 256 entries.
    /// </summary>
    public class CRC
    {
        public static void Init_CrcTable(byte[] Table1, byte[] Table2)
        {
            for (int i = 0; i < Table1.Length; i++)
            {
                int crc = i;
                for (int bit = 0; bit < 8; bit++)
                    crc = ((crc & 1) != 0) ? (crc >> 1) ^ Form1.POLY_CRC16 : crc >> 1;
                Table1[i] = (byte)(crc & 0xFF);
                Table2[i] = (byte)(crc >> 8);
            }
        }

        /// <summary>
        /// Computes the CRC of the first length bytes of data with Form1.Table1 and Table2, which
        /// Init_CrcTable must have filled.
        /// </summary>
        public static void Check_Sum(int length, byte[] data, out byte CRC_Low, out byte CRC_High)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                int index = (crc ^ data[i]) & 0xFF;
                crc = (crc >> 8) ^ (Form1.Table1[index] | (Form1.Table2[index] << 8));
            }
            CRC_Low = (byte)(crc & 0xFF);
            CRC_High = (byte)(crc >> 8);
        }
    }
}
