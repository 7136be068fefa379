/*
 * Computes an 8-bit checksum bit by bit over a byte array.
 */
#region using directives

using System;
using System.Windows.Forms;

#endregion

namespace Программатор_DALDARA
{
    class CRC
    {
        #region участок кода
        /// <summary>
        /// Starts from crc and, for each byte of pDat before its last element, shifts eight bits
        /// out lowest first. When the data bit and the crc bit differ, the shifted crc is XORed
        /// with 12 and ORed with 128. Only the low eight bits are returned.
        /// </summary>
        public Int64 CRC_16(Int64 crc, Byte[] pDat, Int32 nBytes)
        {
            Int64 data;

            for (Int32 i = 0; i < pDat.Length -1; i++)
            {
                data = pDat[i];

                for (Int32 j = 0; j < 8; j++)
                {

                    if (((data ^ crc) & 1) == 1)
                    {
                        crc = (((crc >> 1) ^ 12) | 128);
                    }
                    else
                    {
                        crc >>= 1;
                    }

                    data >>= 1;
                }
            }
            return (crc & 255);
        }
        #endregion
    }
}
