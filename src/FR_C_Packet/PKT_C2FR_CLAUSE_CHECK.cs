/*
 * Holds the client's clause check request: a task id followed by m_isGuest, which travels as a
 * four-byte int rather than a bool, read and written in that order.
 */
namespace FR_C_Packet
{
    using PelveVio;

    public class PKT_C2FR_CLAUSE_CHECK
    {
        public int m_isGuest;
        public uint m_taskId;

        public PKT_C2FR_CLAUSE_CHECK()
        {
        }

        public PKT_C2FR_CLAUSE_CHECK(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_isGuest);
        }

        public PKT_C2FR_CLAUSE_CHECK(ref uint taskId, ref int isGuest)
        {
            this.m_taskId = taskId;
            this.m_isGuest = isGuest;
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_isGuest);
        }
    }
}
