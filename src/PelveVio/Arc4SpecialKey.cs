/*
 * Holds a fixed table of 30 key strings and returns one by index as UTF-8 bytes, alongside a
 * shared key length that callers pass to Arc4. Nothing here checks that the returned bytes match
 * size. Arc4's Init clamps keyLen to the array it receives.
 */
using System;
using System.Text;

namespace PelveVio
{
    public static class Arc4SpecialKey
    {
        /// <summary>
        /// Public and writable, so an assignment changes the key length that every later caller
        /// reads.
        /// </summary>
        public static int size = 32;

        private static string[] keyList = {
                                      "<ARC4_KEY_00_PLACEHOLDER>",
                                      "<ARC4_KEY_01_PLACEHOLDER>",
                                      "<ARC4_KEY_02_PLACEHOLDER>",
                                      "<ARC4_KEY_03_PLACEHOLDER>",
                                      "<ARC4_KEY_04_PLACEHOLDER>",
                                      "<ARC4_KEY_05_PLACEHOLDER>",
                                      "<ARC4_KEY_06_PLACEHOLDER>",
                                      "<ARC4_KEY_07_PLACEHOLDER>",
                                      "<ARC4_KEY_08_PLACEHOLDER>",
                                      "<ARC4_KEY_09_PLACEHOLDER>",
                                      "<ARC4_KEY_10_PLACEHOLDER>",
                                      "<ARC4_KEY_11_PLACEHOLDER>",
                                      "<ARC4_KEY_12_PLACEHOLDER>",
                                      "<ARC4_KEY_13_PLACEHOLDER>",
                                      "<ARC4_KEY_14_PLACEHOLDER>",
                                      "<ARC4_KEY_15_PLACEHOLDER>",
                                      "<ARC4_KEY_16_PLACEHOLDER>",
                                      "<ARC4_KEY_17_PLACEHOLDER>",
                                      "<ARC4_KEY_18_PLACEHOLDER>",
                                      "<ARC4_KEY_19_PLACEHOLDER>",
                                      "<ARC4_KEY_20_PLACEHOLDER>",
                                      "<ARC4_KEY_21_PLACEHOLDER>",
                                      "<ARC4_KEY_22_PLACEHOLDER>",
                                      "<ARC4_KEY_23_PLACEHOLDER>",
                                      "<ARC4_KEY_24_PLACEHOLDER>",
                                      "<ARC4_KEY_25_PLACEHOLDER>",
                                      "<ARC4_KEY_26_PLACEHOLDER>",
                                      "<ARC4_KEY_27_PLACEHOLDER>",
                                      "<ARC4_KEY_28_PLACEHOLDER>",
                                      "<ARC4_KEY_29_PLACEHOLDER>"
                                  };

        /// <summary>
        /// Valid indices are 0 to 29. Any other index, negatives included, throws
        /// IndexOutOfRangeException. Each call encodes a new array, so a caller can change the
        /// result without affecting the table.
        /// </summary>
        public static byte[] Get(Int16 index)
        {
            return Encoding.UTF8.GetBytes(keyList[index]);
        }
    }
}
