using UnityEngine;

namespace PelveVio {
	/// <summary>
	/// NE_None is 0, the value of an unset event type.
	/// </summary>
	public enum ENetEventType
	{
		NE_None,
		NE_Connected,
		NE_Recv,
		NE_Send,
		NE_Closed
	}

	/// <summary>
	/// ER_Max only marks the count and is not a result.
	/// </summary>
	public enum ETransactionResult
	{
		ER_Progress,		// 아직 처리 안끝나서 진행 중.
		ER_Done,			// 처리 완료
		ER_Max
	};

	public delegate bool PacketHandler( ref PacketReader reader );

	public interface IPoolableObject
	{
		/// <summary>
		/// 이걸 사용하는 측에서는 new 를 해서 생성해서는 안된다.
		/// 반드시 Pool 을 통해서 생성하고 초기화를 호출해주어야 한다.
		/// </summary>
		void Initialize();

		/// <summary>
		/// 풀로 다시 돌아갈때 정리 코드가 있다면 이곳에서 진행
		/// </summary>
		void Uninitialize();
	}

	/// <summary>
	/// Send Net Data
	/// </summary>
	public interface ISND
	{
		//http://en.wikipedia.org/wiki/EtM#in_SSH
		//http://forums.xkcd.com/viewtopic.php?f=12&t=23226
		byte	IsEncrypt();
		int		GetBufferSize();
		void	RPC( ref PacketWriter ar );
	}
}
