/*
 * Holds the server's version check reply, a single result byte whose values are named by the
 * nested Result enum, with 0 meaning SUCCESS.
 */
namespace FR_C_Packet
{
    using PelveVio;

    public class PKT_FR2C_CHECK_VERSION
    {
        public byte m_result;

        public PKT_FR2C_CHECK_VERSION()
        {
        }

        public PKT_FR2C_CHECK_VERSION(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public PKT_FR2C_CHECK_VERSION(ref byte result)
        {
            this.m_result = result;
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
        }

        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
            INVALID_PROTOCOL_VERSION = 2
        }
    }
}
