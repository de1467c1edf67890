/*
 * Holds the guest authentication request, which carries only a task id, a vendor type byte and a
 * device id string, read and written in that same order.
 */
namespace FR_C_Packet
{
    using PelveVio;

    public class PKT_C2FR_AUTH_CHECK_GUEST
    {
        public string m_deviceId;
        public uint m_taskId;
        public byte m_vendorType;

        public PKT_C2FR_AUTH_CHECK_GUEST()
        {
        }

        public PKT_C2FR_AUTH_CHECK_GUEST(ref PacketReader reader) : this()
        {
            // Nothing on the wire marks where a field starts, so this read order must match
            // Serialize exactly.
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_vendorType);
            reader.Read(out this.m_deviceId);
        }

        public PKT_C2FR_AUTH_CHECK_GUEST(ref uint taskId, ref byte vendorType, ref string deviceId)
        {
            this.m_taskId = taskId;
            this.m_vendorType = vendorType;
            this.m_deviceId = deviceId;
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_vendorType);
            ar.Write(this.m_deviceId);
        }
    }
}
