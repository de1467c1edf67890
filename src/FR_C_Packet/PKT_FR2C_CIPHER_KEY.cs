/*
 * Holds the server's cipher key message: a short index into Arc4SpecialKey followed by the
 * encrypted session key as a ushort count and that many bytes. W2FrontServerNet decrypts these
 * bytes with the special key at that index and seeds its packet ciphers with the result.
 */
namespace FR_C_Packet
{
    using PelveVio;
    using System.Collections.Generic;

    public class PKT_FR2C_CIPHER_KEY
    {
        public List<byte> m_cipherKey;
        public short m_specialkeyIndex;

        public PKT_FR2C_CIPHER_KEY()
        {
            this.m_cipherKey = new List<byte>();
        }

        public PKT_FR2C_CIPHER_KEY(ref PacketReader reader) : this()
        {
            // The index is read before the key list, matching the order Serialize writes them.
            reader.Read(out this.m_specialkeyIndex);
            this.m_cipherKey = new List<byte>();
            ushort num = 0;
            reader.Read(out num);
            for (int i = 0; i < num; i++)
            {
                byte num3;
                reader.Read(out num3);
                this.m_cipherKey.Add(num3);
            }
        }

        public PKT_FR2C_CIPHER_KEY(ref short specialkeyIndex, ref List<byte> cipherKey)
        {
            this.m_specialkeyIndex = specialkeyIndex;
            this.m_cipherKey = cipherKey;
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_specialkeyIndex);
            ushort count = (ushort) this.m_cipherKey.Count;
            ar.Write(count);
            for (int i = 0; i < count; i++)
            {
                ar.Write(this.m_cipherKey[i]);
            }
        }
    }
}
