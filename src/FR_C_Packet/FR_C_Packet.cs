using System;

namespace FR_C_Packet
{
	public enum VERSION
	{
		value = 526
	}

	/// <summary>
	/// Every code has an explicit value, so inserting a member never shifts existing codes. C2FR
	/// codes are sent by the client and FR2C codes are replies.
	/// </summary>
	public enum FR_C_Protocol
	{
		FR_C_START = 0,

		C2FR_CHECK_VERSION = 1, // 클라 -> FR - Version 체크
		FR2C_CHECK_VERSION = 2, // FR -> 클라 - Version 체크 Reply

		FR2C_CIPHER_KEY = 3, // FR -> 클라 - 패킷 암호화 키

		FR2C_SESSION_KICKED = 4, //FR -> 클라 -다른곳에서 접속함

		C2FR_PING = 5, // 클라 -> FR - ping
		FR2C_PONG = 6, // FR -> 클라 - pong

		C2FR_AUTH_CHECK = 500,			// 클라 -> FR - 계정인증
		C2FR_AUTH_CHECK_DEV = 501,		// 클라 -> FR - 계정인증
		C2FR_AUTH_CHECK_IOS = 502,		// 클라 -> FR - 계정인증	// 1.7.3 버젼에서 사용
		C2FR_AUTH_CHECK_GUEST = 503,	// 클라 -> FR - 계정인증	// 1.7.3 버젼에서 사용

		FR2C_AUTH_CHECK = 504,	// FR -> 클라 - 계정인증 REPLY	// 1.7.4 버젼

		C2FR_CLAUSE_CHECK = 505,	// 클라 -> FR - 용량 업데이트 로직
		FR2C_CLAUSE_CHECK = 506,	// FR -> 클라 - 용량 업데이트 로직 reply


		C2FR_ENTER_W2_WORLD = 507,	// 클라 -> FR - 월드 선택
		FR2C_W2_SERVER_INFO = 508,	// FR -> 클라 - 월드 서버 정보
		FR2C_ENTER_W2_WORLD = 509,	// FR -> 클라 - 월드 선택 reply

		FR2C_SERVER_STATUS = 510,	// FR -> 클라 - 월드 상태 정보

		C2FR_ACCOUNT_LINKED_IOS = 511,		// 클라 -> FR - 애플 계정 링크 확인 후 계정 연결
		FR2C_ACCOUNT_LINKED_IOS = 512,		// FR -> 클라 - 애플 계정 링크 확인 후 계정 연결 reply
		C2FR_DELETE_GUEST_INFO = 513,		// 클라 -> FR - 게스트 계정 삭제
		FR2C_DELETE_GUEST_INFO = 514,		// FR -> 클라 - 게스트 계정 삭제 reply

		/// <summary>
		/// The _NEW requests begin a separate block at 1000, apart from the 500 block, and each one
		/// pairs with the older code of the same name.
		/// </summary>
		C2FR_CHECK_VERSION_NEW = 1000, // 클라 -> FR - Version 체크
		C2FR_AUTH_CHECK_IOS_NEW = 1001,		// 클라 -> FR - 계정인증		// 업데이트 버젼 시 변경
		C2FR_AUTH_CHECK_GUEST_NEW = 1002,	// 클라 -> FR - 계정인증	// 업데이트 버젼 시 변경
		C2FR_AUTH_CHECK_NEW = 1003,	// 클라 -> FR - 계정인증		// 업데이트 버젼 시 변경
		C2FR_AUTH_CHECK_DEV_NEW = 1004,		// 클라 -> FR - 계정인증		// 업데이트 버젼 시 변경
		FR2C_AUTH_CHECK_NEW = 1005,	// FR -> 클라 - 계정인증 REPLY // 업데이트 버젼 시 변경
		C2FR_ACCOUNT_LINKED_IOS_NEW = 1006,		// 클라 -> FR - 애플 계정 링크 확인 후 계정 연결		// 업데이트 버젼 시 변경
		FR2C_ACCOUNT_LINKED_IOS_NEW = 1007,		// FR -> 클라 - 애플 계정 링크 확인 후 계정 연결 reply	// 업데이트 버젼 시 변경
		
		/// <summary>
		/// FR_C_END is one past the highest code (1007), so it can bound a code range. It must be
		/// raised whenever a code is added above it.
		/// </summary>
		FR_C_END = 1008
	}

	/// <summary>
	/// There is one handler for each FR2C code and none for C2FR codes. A new reply code needs a
	/// matching method here.
	/// </summary>
	interface FR_C_ReceiveHandle
	{
		void RPC_FR2C_CHECK_VERSION(ref PKT_FR2C_CHECK_VERSION pkt);
		void RPC_FR2C_CIPHER_KEY(ref PKT_FR2C_CIPHER_KEY pkt);
		void RPC_FR2C_SESSION_KICKED(ref PKT_FR2C_SESSION_KICKED pkt);
		void RPC_FR2C_PONG(ref PKT_FR2C_PONG pkt);
		void RPC_FR2C_AUTH_CHECK(ref PKT_FR2C_AUTH_CHECK pkt);
		void RPC_FR2C_CLAUSE_CHECK(ref PKT_FR2C_CLAUSE_CHECK pkt);
		void RPC_FR2C_W2_SERVER_INFO(ref PKT_FR2C_W2_SERVER_INFO pkt);
		void RPC_FR2C_ENTER_W2_WORLD(ref PKT_FR2C_ENTER_W2_WORLD pkt);
		void RPC_FR2C_SERVER_STATUS(ref PKT_FR2C_SERVER_STATUS pkt);
		void RPC_FR2C_ACCOUNT_LINKED_IOS(ref PKT_FR2C_ACCOUNT_LINKED_IOS pkt);
		void RPC_FR2C_DELETE_GUEST_INFO(ref PKT_FR2C_DELETE_GUEST_INFO pkt);
		void RPC_FR2C_AUTH_CHECK_NEW(ref PKT_FR2C_AUTH_CHECK_NEW pkt);
		void RPC_FR2C_ACCOUNT_LINKED_IOS_NEW(ref PKT_FR2C_ACCOUNT_LINKED_IOS_NEW pkt);
	}
}
