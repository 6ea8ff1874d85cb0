/* Stands in for crc.dll, the native library HDLUDP.cs imports with DllImport (Pack_crc, Check_crc).
 *
 * CRC computed: CRC-16 with generator 0x1021 (CCITT), initial value 0, no reflection, no final XOR
 * (the "XMODEM" variant), stored high byte first in the two bytes after the covered ones.
 * Why:
 *  - HDLUDP.PackAndSend calls Pack_crc(frame, frame.Length - 2) on a frame whose first byte is its own
 *    length and whose last two bytes are left free, and DealWithRevDatas recomputes it over the same
 *    (length byte .. last data byte) and compares bytes [len] and [len+1]: so Pack_crc covers len bytes
 *    and writes the CRC to ptr[len], ptr[len+1].
 *  - The one CRC in the code, CommonFunction.PackCRCNew, is built from the same 0x1021 generator (its
 *    16-entry nibble table holds the multiples of 0x1021), starts at 0 and has no final XOR; its caller
 *    reads the result high byte first. Its table is reordered, which only fits the password scramble
 *    it serves, so the frame CRC is taken as the plain form of that CRC.
 *  - Every 16-bit field HDLUDP writes into a frame (command, length) goes high byte first.
 */

static unsigned short crc16_1021(const unsigned char *ptr, int len)
{
    unsigned short crc = 0;
    int i, bit;
    for (i = 0; i < len; i++) {
        crc ^= (unsigned short)(ptr[i] << 8);
        for (bit = 0; bit < 8; bit++)
            crc = (crc & 0x8000) ? (unsigned short)((crc << 1) ^ 0x1021) : (unsigned short)(crc << 1);
    }
    return crc;
}

/* Computes the CRC of ptr[0..len-1], writes it to ptr[len] (high) and ptr[len+1] (low), returns it. */
int Pack_crc(unsigned char *ptr, int len)
{
    unsigned short crc = crc16_1021(ptr, len);
    ptr[len] = (unsigned char)(crc >> 8);
    ptr[len + 1] = (unsigned char)crc;
    return crc;
}

/* Returns 1 when ptr[len], ptr[len+1] hold the CRC of ptr[0..len-1], else 0. */
int Check_crc(unsigned char *ptr, int len)
{
    unsigned short crc = crc16_1021(ptr, len);
    return ptr[len] == (unsigned char)(crc >> 8) && ptr[len + 1] == (unsigned char)crc;
}
