/*
 * Holds one account-link request body and converts it to and from the PelveVio wire format. The
 * reader constructor and Serialize walk the fields in the same order, so a field added or moved
 * must change in both. Each byte list goes out as a ushort count followed by that many single
 * bytes. Strings and numbers are left to the reader and writer overloads.
 */
namespace FR_C_Packet {
	public class PKT_C2FR_ACCOUNT_LINKED_IOS
	{
		public uint m_taskId = 0;  // 작업 고유번호
		public byte m_vendorType = 0;  // 벤더 종류
		public string m_userName;  // 유저네임
		public string m_playerId;  // 게임 센터의 플레이어 아이디
		public string m_publicKeyUrl;  // 애플 인증서 공개키 URL
		public System.Collections.Generic.List<byte> m_signature = new System.Collections.Generic.List<byte>();  // 서명 데이터
		public System.Collections.Generic.List<byte> m_salt = new System.Collections.Generic.List<byte>();  // salt 데이터
		public ulong m_timestamp = 0;  // 타임스탬프
		public string m_deviceId;  // 디바이스 아이디

		public PKT_C2FR_ACCOUNT_LINKED_IOS() { }
		/// <summary>
		/// Stores the arguments as given. The two lists keep the caller's references rather than
		/// copies, so later changes by the caller show up in the packet.
		/// </summary>
		public PKT_C2FR_ACCOUNT_LINKED_IOS(ref uint taskId, ref byte vendorType, ref string userName, ref string playerId, ref string publicKeyUrl, ref System.Collections.Generic.List<byte> signature, ref System.Collections.Generic.List<byte> salt, ref ulong timestamp, ref string deviceId)
		{
			m_taskId = taskId;
			m_vendorType = vendorType;
			m_userName = userName;
			m_playerId = playerId;
			m_publicKeyUrl = publicKeyUrl;
			m_signature = signature;
			m_salt = salt;
			m_timestamp = timestamp;
			m_deviceId = deviceId;
		}

		public PKT_C2FR_ACCOUNT_LINKED_IOS(ref PelveVio.PacketReader reader)
			:this()
		{
			reader.Read(out m_taskId);
			reader.Read(out m_vendorType);
			reader.Read(out m_userName);
			reader.Read(out m_playerId);
			reader.Read(out m_publicKeyUrl);
			{
				// A fresh list replaces the one from the field initializer, so decoding never
				// appends to old content. Example: a count of 3 reads the next three bytes into a
				// three-item list; a count of 0 leaves it empty.
				m_signature = new System.Collections.Generic.List<byte>();
				ushort m_signaturearSize = 0;
				reader.Read(out m_signaturearSize);
				for ( ushort i=0; i < m_signaturearSize; ++i ) {
					byte tempsignature;
					reader.Read(out tempsignature);

					m_signature.Add(tempsignature);
				}
			}
			{
				m_salt = new System.Collections.Generic.List<byte>();
				ushort m_saltarSize = 0;
				reader.Read(out m_saltarSize);
				for ( ushort i=0; i < m_saltarSize; ++i ) {
					byte tempsalt;
					reader.Read(out tempsalt);

					m_salt.Add(tempsalt);
				}
			}
			reader.Read(out m_timestamp);
			reader.Read(out m_deviceId);
		}

		public void Serialize(ref PelveVio.PacketWriter ar)
		{
			ar.Write(m_taskId);
			ar.Write(m_vendorType);
			ar.Write(m_userName);
			ar.Write(m_playerId);
			ar.Write(m_publicKeyUrl);
			{
				// The count is written as a ushort, so this format carries at most 65535 bytes per
				// list, and the loop writes exactly that many entries.
				ushort m_signaturearSize = (ushort)m_signature.Count;
				ar.Write(m_signaturearSize);
				for ( ushort i=0; i < m_signaturearSize; ++i ) {
					ar.Write(m_signature[i]);
				}
			}
			{
				ushort m_saltarSize = (ushort)m_salt.Count;
				ar.Write(m_saltarSize);
				for ( ushort i=0; i < m_saltarSize; ++i ) {
					ar.Write(m_salt[i]);
				}
			}
			ar.Write(m_timestamp);
			ar.Write(m_deviceId);
		}
	}
}
