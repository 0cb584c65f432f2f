/*
 * Stand-in for the native library APK.dll, which cannot be had here. It holds just the two
 * functions that lzss.cs imports (cdecl, int results), written from the format alone: the classic
 * LZSS with a 4096-byte window that starts zero-filled and is written from position 4078. One flag
 * byte leads each eight items, read from its lowest bit; a set bit is one literal byte, a clear bit
 * a two-byte reference b1 b2 to window position b1 | ((b2 & 0xF0) << 4) of length (b2 & 0x0F) + 3.
 * Built with gcc into libAPK.dll.so, which Mono finds for a DllImport of "APK.dll".
 */

#define WINDOW 4096
#define START 4078
#define MINMATCH 3
#define MAXMATCH 18

/* Decodes src into dest and gives the number of bytes written; never writes past destlen. */
int unlzss(const unsigned char *src, int srclen, unsigned char *dest, int destlen)
{
    unsigned char window[WINDOW] = {0};
    int r = START, s = 0, d = 0, flags = 0, bit = 8;

    while (s < srclen && d < destlen) {
        if (bit == 8) {
            flags = src[s++];
            bit = 0;
            continue;
        }
        if (flags & (1 << bit++)) {
            window[r] = dest[d++] = src[s++];
            r = (r + 1) & (WINDOW - 1);
        } else {
            if (s + 1 >= srclen)
                break;
            int position = src[s] | ((src[s + 1] & 0xF0) << 4);
            int length = (src[s + 1] & 0x0F) + MINMATCH;
            s += 2;
            for (int k = 0; k < length && d < destlen; k++) {
                window[r] = dest[d++] = window[(position + k) & (WINDOW - 1)];
                r = (r + 1) & (WINDOW - 1);
            }
        }
    }
    return d;
}

/*
 * The byte that the decoder finds at window distance `distance` behind output position `at`, with
 * the zeros the window starts with before the first byte.
 */
static unsigned char behind(const unsigned char *src, int at, int distance)
{
    return at - distance < 0 ? 0 : src[at - distance];
}

/* Encodes src into dest and gives the compressed length, or -1 when it would not fit in destlen. */
int lzss_compress(const unsigned char *src, int srclen, unsigned char *dest, int destlen)
{
    int s = 0, d = 0, flagat = 0, bit = 8;

    while (s < srclen) {
        if (bit == 8) {
            if (d >= destlen)
                return -1;
            flagat = d;
            dest[d++] = 0;
            bit = 0;
        }
        /* Longest match at any distance; a copy may run into the bytes it writes. */
        int best = 0, bestdistance = 0;
        for (int distance = 1; distance <= WINDOW && best < MAXMATCH; distance++) {
            int length = 0;
            while (length < MAXMATCH && s + length < srclen
                   && src[s + length] == behind(src, s + length, distance))
                length++;
            if (length > best) {
                best = length;
                bestdistance = distance;
            }
        }
        if (best >= MINMATCH) {
            if (d + 2 > destlen)
                return -1;
            int position = (START + s - bestdistance) & (WINDOW - 1);
            dest[d++] = position & 0xFF;
            dest[d++] = ((position >> 4) & 0xF0) | (best - MINMATCH);
            s += best;
        } else {
            if (d >= destlen)
                return -1;
            dest[flagat] |= 1 << bit;
            dest[d++] = src[s++];
        }
        bit++;
    }
    return d;
}
