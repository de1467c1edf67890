/*
 * Holds the server's authentication reply: a result byte, a clause check int and a server group
 * id, read and written in that order. m_result stays a raw byte, and callers compare it against
 * the nested Result numbers, where HAVE_DEVICE_INFO is 6.
 */
namespace FR_C_Packet
{
    using PelveVio;

    public class PKT_FR2C_AUTH_CHECK
    {
        public int m_clauseCheck;
        public byte m_result;
        public int m_serverGroupId;

        public PKT_FR2C_AUTH_CHECK()
        {
        }

        public PKT_FR2C_AUTH_CHECK(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_result);
            reader.Read(out this.m_clauseCheck);
            reader.Read(out this.m_serverGroupId);
        }

        public PKT_FR2C_AUTH_CHECK(ref byte result, ref int clauseCheck, ref int serverGroupId)
        {
            this.m_result = result;
            this.m_clauseCheck = clauseCheck;
            this.m_serverGroupId = serverGroupId;
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_result);
            ar.Write(this.m_clauseCheck);
            ar.Write(this.m_serverGroupId);
        }

        /// <summary>
        /// Members are listed out of numeric order; only the assigned numbers matter when matching
        /// m_result.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            AUTH_FAIL = 2,
            CHECKING_SERVER = 3,
            HAVE_DEVICE_INFO = 6,
            SERVER_FULL = 5,
            UNKNOWN_ERROR = 1,
            YOU_BLOCKED = 4
        }
    }
}
