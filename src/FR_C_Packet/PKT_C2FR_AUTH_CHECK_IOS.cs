/*
 * Holds the iOS authentication request with user name, player id, public key URL, signature, salt,
 * timestamp and device id, and converts it to and from the wire. Strings and scalars go straight
 * through PacketReader and PacketWriter, while each byte list is written as a ushort count
 * followed by that many single bytes. The reader constructor and Serialize walk the fields in the
 * same order.
 */
namespace FR_C_Packet
{
    using PelveVio;
    using System.Collections.Generic;

    public class PKT_C2FR_AUTH_CHECK_IOS
    {
        public string m_deviceId;
        public List<byte> m_salt;
        public List<byte> m_signature;
        public string m_playerId;
        public string m_publicKeyUrl;
        public ulong m_timestamp;
        public uint m_taskId;
        public byte m_vendorType;
        public string m_userName;

        /// <summary>
        /// Both lists start empty so that Serialize on a default-constructed packet writes zero
        /// counts instead of failing on a null list.
        /// </summary>
        public PKT_C2FR_AUTH_CHECK_IOS()
        {
            this.m_signature = new List<byte>();
            this.m_salt = new List<byte>();
        }

        public PKT_C2FR_AUTH_CHECK_IOS(ref PacketReader reader) : this()
        {
            reader.Read(out this.m_taskId);
            reader.Read(out this.m_vendorType);
            reader.Read(out this.m_userName);
            reader.Read(out this.m_playerId);
            reader.Read(out this.m_publicKeyUrl);
            this.m_signature = new List<byte>();
            // Length prefix first, then bytes: a 3-byte signature arrives as the ushort 3 followed
            // by three bytes, and the loop reads exactly that many before moving on to the salt.
            ushort num = 0;
            reader.Read(out num);
            for (int i = 0; i < num; i++)
            {
                byte num3;
                reader.Read(out num3);
                this.m_signature.Add(num3);
            }
            this.m_salt = new List<byte>();
            ushort num4 = 0;
            reader.Read(out num4);
            for (int j = 0; j < num4; j++)
            {
                byte num6;
                reader.Read(out num6);
                this.m_salt.Add(num6);
            }
            reader.Read(out this.m_timestamp);
            reader.Read(out this.m_deviceId);
        }

        /// <summary>
        /// The lists are stored by reference, so later changes the caller makes to them show up in
        /// what Serialize writes; Serialize reads their Count, so neither may be null.
        /// </summary>
        public PKT_C2FR_AUTH_CHECK_IOS(ref uint taskId, ref byte vendorType, ref string userName, ref string playerId, ref string publicKeyUrl, ref List<byte> signature, ref List<byte> salt, ref ulong timestamp, ref string deviceId)
        {
            this.m_taskId = taskId;
            this.m_vendorType = vendorType;
            this.m_userName = userName;
            this.m_playerId = playerId;
            this.m_publicKeyUrl = publicKeyUrl;
            this.m_signature = signature;
            this.m_salt = salt;
            this.m_timestamp = timestamp;
            this.m_deviceId = deviceId;
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(this.m_taskId);
            ar.Write(this.m_vendorType);
            ar.Write(this.m_userName);
            ar.Write(this.m_playerId);
            ar.Write(this.m_publicKeyUrl);
            // The count is a ushort, so each list can carry at most 65535 bytes in one packet.
            ushort count = (ushort) this.m_signature.Count;
            ar.Write(count);
            for (int i = 0; i < count; i++)
            {
                ar.Write(this.m_signature[i]);
            }
            ushort num3 = (ushort) this.m_salt.Count;
            ar.Write(num3);
            for (ushort j = 0; j < num3; j++)
            {
                ar.Write(this.m_salt[j]);
            }
            ar.Write(this.m_timestamp);
            ar.Write(this.m_deviceId);
        }
    }
}
