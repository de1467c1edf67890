/*
 * Holds the client's token-based authentication request and moves it to and from the wire: the
 * reader constructor fills the fields from a PacketReader, the value constructor takes them from
 * the caller, and Serialize writes them to a PacketWriter.
 */
namespace FR_C_Packet
{
    using PelveVio;

    public class PKT_C2FR_AUTH_CHECK
    {
        public string m_authToken;
        public string m_email;
        public string m_userId;
        public uint m_taskId;
        public byte m_vendorType;

        public PKT_C2FR_AUTH_CHECK()
        {
        }

        public PKT_C2FR_AUTH_CHECK(ref PacketReader reader) : this()
        {
            // Wire order is taskId, vendorType, authToken, email, userId, which differs from
            // declaration order; Serialize uses the same sequence, and a change to one side must
            // be made to the other or every later field misparses.
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_vendorType);
            reader.Read(out this.m_authToken);
            reader.Read(out this.m_email);
            reader.Read(out this.m_userId);
        }

        public PKT_C2FR_AUTH_CHECK(ref uint taskId, ref byte vendorType, ref string authToken, ref string email, ref string userId)
        {
            this.m_taskId = taskId;
            this.m_vendorType = vendorType;
            this.m_authToken = authToken;
            this.m_email = email;
            this.m_userId = userId;
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_vendorType);
            ar.Write(this.m_authToken);
            ar.Write(this.m_email);
            ar.Write(this.m_userId);
        }
    }
}
