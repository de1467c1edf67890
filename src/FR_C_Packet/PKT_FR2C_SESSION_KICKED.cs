/*
 * Holds the server's session-kicked notice, a single kick code byte named by the nested Result
 * enum. W2FrontServerNet reacts to SERVER_FULL, NO_MORE_CREATE_ACCOUNT, BLOCKED_PLAYER and
 * LOW_VERSION; other codes show nothing.
 */
namespace FR_C_Packet
{
    using PelveVio;

    public class PKT_FR2C_SESSION_KICKED
    {
        public byte m_kickCode;

        public PKT_FR2C_SESSION_KICKED()
        {
        }

        public PKT_FR2C_SESSION_KICKED(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_kickCode);
        }

        public PKT_FR2C_SESSION_KICKED(ref byte kickCode)
        {
            this.m_kickCode = kickCode;
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_kickCode);
        }

        public enum Result : byte
        {
            SERVER_FULL = 0,
            BLOCKED_PLAYER = 3,
            CHECKING_SERVER = 1,
            LOW_VERSION = 5,
            NO_MORE_CREATE_ACCOUNT = 2,
            UNKNOWN_VERSION = 4
        }
    }
}
