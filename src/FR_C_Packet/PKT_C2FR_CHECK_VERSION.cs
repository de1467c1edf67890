/*
 * Holds the client's version check request: a task id, the client version as a list of ints, an OS
 * type byte and a packet version int. The list goes on the wire as a ushort element count followed
 * by each int, placed between the task id and the OS type, and the reader constructor follows
 * Serialize's order.
 */
namespace FR_C_Packet
{
    using PelveVio;
    using System.Collections.Generic;

    public class PKT_C2FR_CHECK_VERSION
    {
        public List<int> m_clientVersion;
        public int m_packetVersion;
        public byte m_OSType;
        public uint m_taskId;

        public PKT_C2FR_CHECK_VERSION()
        {
            this.m_clientVersion = new List<int>();
        }

        public PKT_C2FR_CHECK_VERSION(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            this.m_clientVersion = new List<int>();
            ushort num = 0;
            // For a client version of 1.2.3 the stream holds the count 3, then the ints 1, 2 and
            // 3, and only after them the OS type byte and packet version.
            reader.Read(out num);
            for (int i = 0; i < num; i++)
            {
                int num3;
                reader.Read(out num3);
                this.m_clientVersion.Add(num3);
            }
            reader.Read(out this.m_OSType);
            reader.Read(out this.m_packetVersion);
        }

        public PKT_C2FR_CHECK_VERSION(ref uint taskId, ref List<int> clientVersion, ref byte OSType, ref int packetVersion)
        {
            this.m_taskId = taskId;
            this.m_clientVersion = clientVersion;
            this.m_OSType = OSType;
            this.m_packetVersion = packetVersion;
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ushort count = (ushort) this.m_clientVersion.Count;
            ar.Write(count);
            for (int i = 0; i < count; i++)
            {
                ar.Write(this.m_clientVersion[i]);
            }
            ar.Write(this.m_OSType);
            ar.Write(this.m_packetVersion);
        }
    }
}
