/*
 * Holds the server's pong reply, a single result byte; W2FrontServerNet ignores the value and
 * answers each pong with a new ping a second later.
 */
namespace FR_C_Packet
{
    using PelveVio;

    public class PKT_FR2C_PONG
    {
        public byte m_result;

        public PKT_FR2C_PONG()
        {
        }

        public PKT_FR2C_PONG(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
        }

        public PKT_FR2C_PONG(ref byte result)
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
