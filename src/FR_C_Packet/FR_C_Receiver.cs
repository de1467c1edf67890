/*
 * Turns incoming packets into typed handler calls. Invoke takes a packet type number and a
 * PelveVio.PacketReader and rejects any type outside 1 to 1007. It then switches to one private
 * RPC_FR2C_ method per known type. Each of those builds the matching PKT_FR2C_ object by reading
 * from the reader and passes it by ref to the same-named method on the FR_C_ReceiveHandle given to
 * the constructor. The bool result tells the caller whether a handler ran.
 */
using PelveVio;

namespace FR_C_Packet {
	internal class FR_C_Receiver {
		/// <summary>
		/// Set once by the constructor and used by every dispatch, so it must be non-null before
		/// Invoke first matches a case.
		/// </summary>
		private FR_C_ReceiveHandle m_receiver;
		public FR_C_Receiver(FR_C_ReceiveHandle receiver)
		{
			m_receiver = receiver;
		}
		private bool IsExist(int packetType)
		{
			// One past the highest case, 1007, so the accepted range is 1 to 1007. A new packet
			// number above 1007 needs this constant raised as well as a new case.
			const int NetDefine_Max = (1007+1);
			// Example: 0 and 1008 return false here, while 5 passes this check and then falls
			// through the switch.
			if ( packetType <= 0 || packetType >= NetDefine_Max ) return false;

			return true;
		}

		public bool Invoke(int packetType, PelveVio.PacketReader pr)
		{
			if (IsExist(packetType) == false)
			{
				return false;
			}

			// Case order does not matter to a switch, so 514 sitting after 1007 changes nothing.
			switch(packetType)
			{
				case 2 : RPC_FR2C_CHECK_VERSION(pr); return true;
				case 3 : RPC_FR2C_CIPHER_KEY(pr); return true;
				case 4 : RPC_FR2C_SESSION_KICKED(pr); return true;
				case 6 : RPC_FR2C_PONG(pr); return true;
				case 504 : RPC_FR2C_AUTH_CHECK(pr); return true;
				case 506 : RPC_FR2C_CLAUSE_CHECK(pr); return true;
				case 508 : RPC_FR2C_W2_SERVER_INFO(pr); return true;
				case 509 : RPC_FR2C_ENTER_W2_WORLD(pr); return true;
				case 510 : RPC_FR2C_SERVER_STATUS(pr); return true;
				case 512 : RPC_FR2C_ACCOUNT_LINKED_IOS(pr); return true;
				case 1005 : RPC_FR2C_AUTH_CHECK_NEW(pr); return true;
				case 1007 : RPC_FR2C_ACCOUNT_LINKED_IOS_NEW(pr); return true;
				case 514 : RPC_FR2C_DELETE_GUEST_INFO(pr); return true;
			}
			// Reached for in-range types with no case, such as 1, 5 or 1000; the reader is left
			// untouched.
			return false;
		}

		/// <summary>
		/// Decoding finishes before the handle is called, so if a read throws, the handle method is
		/// never reached.
		/// </summary>
		private void RPC_FR2C_CHECK_VERSION(PelveVio.PacketReader pr) {
			PKT_FR2C_CHECK_VERSION pkt = new PKT_FR2C_CHECK_VERSION(ref pr);

			m_receiver.RPC_FR2C_CHECK_VERSION(ref pkt);
		}

		private void RPC_FR2C_CIPHER_KEY(PelveVio.PacketReader pr) {
			PKT_FR2C_CIPHER_KEY pkt = new PKT_FR2C_CIPHER_KEY(ref pr);

			m_receiver.RPC_FR2C_CIPHER_KEY(ref pkt);
		}
		private void RPC_FR2C_SESSION_KICKED(PelveVio.PacketReader pr) {
			PKT_FR2C_SESSION_KICKED pkt = new PKT_FR2C_SESSION_KICKED(ref pr);

			m_receiver.RPC_FR2C_SESSION_KICKED(ref pkt);
		}
		private void RPC_FR2C_PONG(PelveVio.PacketReader pr) {
			PKT_FR2C_PONG pkt = new PKT_FR2C_PONG(ref pr);

			m_receiver.RPC_FR2C_PONG(ref pkt);
		}
		private void RPC_FR2C_AUTH_CHECK(PelveVio.PacketReader pr) {
			PKT_FR2C_AUTH_CHECK pkt = new PKT_FR2C_AUTH_CHECK(ref pr);

			m_receiver.RPC_FR2C_AUTH_CHECK(ref pkt);
		}

		private void RPC_FR2C_CLAUSE_CHECK(PelveVio.PacketReader pr) {
			PKT_FR2C_CLAUSE_CHECK pkt = new PKT_FR2C_CLAUSE_CHECK(ref pr);

			m_receiver.RPC_FR2C_CLAUSE_CHECK(ref pkt);
		}

		private void RPC_FR2C_W2_SERVER_INFO(PelveVio.PacketReader pr) {
			PKT_FR2C_W2_SERVER_INFO pkt = new PKT_FR2C_W2_SERVER_INFO(ref pr);

			m_receiver.RPC_FR2C_W2_SERVER_INFO(ref pkt);
		}

		private void RPC_FR2C_ENTER_W2_WORLD(PelveVio.PacketReader pr) {
			PKT_FR2C_ENTER_W2_WORLD pkt = new PKT_FR2C_ENTER_W2_WORLD(ref pr);

			m_receiver.RPC_FR2C_ENTER_W2_WORLD(ref pkt);
		}

		private void RPC_FR2C_SERVER_STATUS(PelveVio.PacketReader pr) {
			PKT_FR2C_SERVER_STATUS pkt = new PKT_FR2C_SERVER_STATUS(ref pr);

			m_receiver.RPC_FR2C_SERVER_STATUS(ref pkt);
		}

		private void RPC_FR2C_ACCOUNT_LINKED_IOS(PelveVio.PacketReader pr) {
			PKT_FR2C_ACCOUNT_LINKED_IOS pkt = new PKT_FR2C_ACCOUNT_LINKED_IOS(ref pr);

			m_receiver.RPC_FR2C_ACCOUNT_LINKED_IOS(ref pkt);
		}

		private void RPC_FR2C_DELETE_GUEST_INFO(PelveVio.PacketReader pr) {
			PKT_FR2C_DELETE_GUEST_INFO pkt = new PKT_FR2C_DELETE_GUEST_INFO(ref pr);

			m_receiver.RPC_FR2C_DELETE_GUEST_INFO(ref pkt);
		}

		private void RPC_FR2C_AUTH_CHECK_NEW(PelveVio.PacketReader pr) {
			PKT_FR2C_AUTH_CHECK_NEW pkt = new PKT_FR2C_AUTH_CHECK_NEW(ref pr);

			m_receiver.RPC_FR2C_AUTH_CHECK_NEW(ref pkt);
		}

		private void RPC_FR2C_ACCOUNT_LINKED_IOS_NEW(PelveVio.PacketReader pr) {
			PKT_FR2C_ACCOUNT_LINKED_IOS_NEW pkt = new PKT_FR2C_ACCOUNT_LINKED_IOS_NEW(ref pr);

			m_receiver.RPC_FR2C_ACCOUNT_LINKED_IOS_NEW(ref pkt);
		}

	}
}
