/*
 * Holds the development authentication request, which identifies the player by a vendor id instead
 * of a token, and reads it from a PacketReader, builds it from values or writes it out with
 * Serialize.
 */
namespace FR_C_Packet
{
    using PelveVio;

    public class PKT_C2FR_AUTH_CHECK_DEV
    {
        public string m_email;
        public string m_userId;
        public string m_vendorId;
        public uint m_taskId;
        public byte m_vendorType;

        public PKT_C2FR_AUTH_CHECK_DEV()
        {
        }

        public PKT_C2FR_AUTH_CHECK_DEV(ref PacketReader reader) : this()
        {
            // Fields are read as taskId, vendorType, vendorId, email, userId, and Serialize
            // mirrors this order; a new field must go into both at the same position.
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_vendorType);
            reader.Read(out this.m_vendorId);
            reader.Read(out this.m_email);
            reader.Read(out this.m_userId);
        }

        public PKT_C2FR_AUTH_CHECK_DEV(ref uint taskId, ref byte vendorType, ref string vendorId, ref string email, ref string userId)
        {
            this.m_taskId = taskId;
            this.m_vendorType = vendorType;
            this.m_vendorId = vendorId;
            this.m_email = email;
            this.m_userId = userId;
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_vendorType);
            ar.Write(this.m_vendorId);
            ar.Write(this.m_email);
            ar.Write(this.m_userId);
        }
    }
}
