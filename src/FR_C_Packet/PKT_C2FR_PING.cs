/*
 * Carries a single int ping value, written by Serialize and read back by the reader constructor as
 * the same int.
 */
namespace FR_C_Packet
{
    using PelveVio;

    public class PKT_C2FR_PING
    {
        public int m_ping;

        public PKT_C2FR_PING()
        {
        }

        public PKT_C2FR_PING(ref int ping)
        {
            this.m_ping = ping;
        }

        public PKT_C2FR_PING(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_ping);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_ping);
        }
    }
}
