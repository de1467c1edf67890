/*
 * RC4-style stream cipher. Init runs the key schedule, which scrambles a 256-byte permutation, and
 * Byte produces one keystream byte per call while moving the two indices. Encrypt and Decrypt are
 * the same XOR. Because the state persists between calls, both sides must start from freshly keyed
 * instances and process bytes in the same order.
 */
using System;

namespace PelveVio
{
    public class Arc4
    {
        uint m_x;
        uint m_y;
        byte[] m_state = new byte[256];

        public Arc4(ref byte []key, int keyLen)
        {
            m_x = 0;
            m_y = 0;
            Init(ref key, keyLen);
        }
 
        /// <summary>
        /// Processes indices startIndex through startIndex+textLen-1 at the same positions in both
        /// arrays, so one array can serve as both for in-place work.
        /// </summary>
        public void Encrypt(ref byte []plaintext, ref byte []ciphertext, int startIndex, int textLen)
        {
            for (int i = startIndex; i < startIndex + textLen; i++)
            {
                ciphertext[i] = (byte)(plaintext[i] ^ Byte());
            }
        }
        public void Decrypt(ref byte[] ciphertext, ref byte[] plaintext, int startIndex, int textLen)
        {
            for (int i = startIndex; i < startIndex + textLen; i++)
            {
                plaintext[i] = (byte)(ciphertext[i] ^ Byte());
            }
        }
        
        private void Init(ref byte []key, int keyLen)
        {
            uint t, u;
            uint keyindex = 0;
            uint stateindex = 0;
            uint counter;
            // Callers pass Arc4SpecialKey.size (32); a shorter key uses the bytes it has.
            if (keyLen > key.Length)
                keyLen = key.Length;

            stateindex = 0;
            for (counter = 0; counter < 256; counter++)
                m_state[counter] = (byte)counter; 
            
            keyindex = 0; stateindex = 0;
            for (counter = 0; counter < 256; counter++)
            {
                t = m_state[counter];
                // key[keyindex] cycles through the first keyLen bytes, and the mask keeps
                // stateindex within 0..255.
                stateindex = (stateindex + key[keyindex] + t) & 0xff;
                u = m_state[stateindex];
                m_state[stateindex] = (byte)t;
                m_state[counter] = (byte)u;
                if ((++keyindex) >= keyLen)
                    keyindex = 0;
            }
        }
       
        /// <summary>
        /// Each call moves x by one, adds state[x] to y, swaps the two entries and returns
        /// state[(state[x] + state[y]) &amp; 0xff]. The masks keep every index within 0..255.
        /// </summary>
        private uint Byte()
        {
            uint temp;

            m_x = (m_x + 1) & 0xff;
            temp = m_state[m_x];
            m_y = (temp + m_y) & 0xff;
            uint conj = m_state[m_y];
            m_state[m_y] = (byte)(temp);
            m_state[m_x] = (byte)(conj);
            temp = (temp + conj) & 0xFF;
            return m_state[temp];
            
        }
    }
}
