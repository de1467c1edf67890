using PelveVio;
using System;
using System.Collections.Generic;
namespace HS_C_Packet {
	/// <summary>
	/// 인스턴트 월드 열기 응답 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_OPEN_INSTANCE_WORLD {
		public const ushort ID = (ushort)HS_C_Protocol.HS2C_OPEN_INSTANCE_WORLD;
		// ttt_net_txt('결과 Flag', enum (Result) )
		public byte m_result;				// PKT_HS2C_OPEN_INSTANCE_WORLD.Result
		
		// ttt_net_txt('입장권 아이템 고유 ID', S8)
		public ulong m_ticketItemId;
		
		// ttt_net_default
		public PKT_HS2C_OPEN_INSTANCE_WORLD() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_OPEN_INSTANCE_WORLD(ref byte result, ref ulong ticketItemId) {
			// The constructor stores the passed values; the ref parameters are only read here, so
			// callers' variables are not changed.
			m_result = result;
			m_ticketItemId = ticketItemId;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_OPEN_INSTANCE_WORLD(ref PacketReader reader) : this() {
			// The read order must match the write order in Serialize: one byte result, then the
			// eight-byte ticket item ID.
			reader.Read(out this.m_result);
			reader.Read(out this.m_ticketItemId);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			// The byte is written before the ticket ID so that the reading constructor can take
			// them back in this same order.
			ar.Write(this.m_result);
			ar.Write(this.m_ticketItemId);
		}
		
		// ttt_net_enum(Common/Byte)
		public enum Result : byte {
			/// <summary>
			/// Values are implicit from zero, so SUCCESS is 0 on the wire; adding or reordering
			/// members shifts the byte codes both ends compare against.
			/// </summary>
			SUCCESS,                    // 성공
			UNKNOWN_ERROR,              // 알수없는 오류
			DUPULICATE_PACKET,          // 잦은 빈도로 인한 중복 패킷
			NOT_HAVE_TICKET,            // 보유한 입장권 없음
			ALREADY_OPEN,               // 이미 열린 월드
		}
	}
	/// <summary>
	/// 인스턴트 월드 생성 정보 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_OPENED_WORLD {
		// ttt_net_txt('생성된 인스턴스 월드 고유 ID', S8)
		public ulong m_instanceWorldId;
		
		// ttt_net_default
		public PKT_HS2C_OPENED_WORLD() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_OPENED_WORLD(ref ulong instanceWorldId) {
			m_instanceWorldId = instanceWorldId;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_OPENED_WORLD(ref PacketReader reader) : this() {
			// This is the only field, so the message body is exactly one eight-byte ID.
			reader.Read(out this.m_instanceWorldId);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_instanceWorldId);
		}
	}
	/// <summary>
	/// 인스턴트 월드 해제 정보 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_CLOSED_WORLD {
		// ttt_net_txt('해제된 인스턴스 월드 고유 ID', S8)
		public ulong m_instanceWorldId;
		
		// ttt_net_default
		public PKT_HS2C_CLOSED_WORLD() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_CLOSED_WORLD(ref ulong instanceWorldId) {
			m_instanceWorldId = instanceWorldId;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_CLOSED_WORLD(ref PacketReader reader) : this() {
			// The closed-world ID is read with the same single-field layout as the opened-world
			// message.
			reader.Read(out this.m_instanceWorldId);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_instanceWorldId);
		}
	}
	/// <summary>
	/// 인스턴스 월드 정보 목록 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_INSTANCE_WORLD_INFOS {
		// ttt_net_txt('인스턴스 월드 정보', W2InstanceWorldInfo)
		public List<TypeDefine.W2InstanceWorldInfo> m_landInfo = new List<TypeDefine.W2InstanceWorldInfo>();
		
		// ttt_net_default
		public PKT_HS2C_INSTANCE_WORLD_INFOS() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_INSTANCE_WORLD_INFOS(ref List<TypeDefine.W2InstanceWorldInfo> landInfo) {
			// The list reference is stored as given, not copied, so later changes to the caller's
			// list show up when this message is serialized.
			m_landInfo = landInfo;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_INSTANCE_WORLD_INFOS(ref PacketReader reader) : this() {
			//	'인스턴스 월드 정보'
			m_landInfo = new List<TypeDefine.W2InstanceWorldInfo>();
			// The wire layout is a ushort element count followed by that many W2InstanceWorldInfo
			// records; an empty list is just a zero count.
			ushort m_landInfo_size = (ushort)0;
			reader.Read(out m_landInfo_size);
			// The loop reads exactly the announced count, and each record consumes its own bytes
			// through UnSerialize, so the next field starts right after the last record.
			for( ushort i = 0; i < m_landInfo_size ; ++i ) {
				TypeDefine.W2InstanceWorldInfo tmp = new TypeDefine.W2InstanceWorldInfo();
				tmp.UnSerialize(ref reader);
				m_landInfo.Add(tmp);
			}
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			//	'인스턴스 월드 정보'
			{
				// The count is cast to ushort, so a list of more than 65535 entries would wrap;
				// for example 65537 entries would write a count of 1 and send only the first
				// entry.
				ushort m_landInfo_size = (ushort)m_landInfo.Count;
				ar.Write(m_landInfo_size);
				// The loop runs over the truncated count, so the number of records written always
				// matches the count written before them.
				for( ushort i = 0; i < m_landInfo_size; ++i) {
					TypeDefine.W2InstanceWorldInfo tmp = (TypeDefine.W2InstanceWorldInfo)this.m_landInfo[i];
					tmp.Serialize(ref ar);
				}
			}
		}
	}
	/// <summary>
	/// 인스턴트 월드 진입 요청 <br/>
	/// C -> HS
	/// </summary>
        public class PKT_C2HS_ENTER_INSTANCE_WORLD {
		// ttt_net_txt('Task 확인용 key', S4)
		public uint m_taskId;
		
		// ttt_net_txt('입장 요청할 인스턴스 월드 고유 ID', S8)
		public ulong m_instanceWorldId;
		
		// ttt_net_default
		public PKT_C2HS_ENTER_INSTANCE_WORLD() {
		}
		
		// ttt_net_oper_new
		public PKT_C2HS_ENTER_INSTANCE_WORLD(ref uint taskId, ref ulong instanceWorldId) {
			// The task ID is carried so that the request can be matched to its task.
			m_taskId = taskId;
			m_instanceWorldId = instanceWorldId;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_C2HS_ENTER_INSTANCE_WORLD(ref PacketReader reader) : this() {
			// The task ID comes before the world ID on the wire; both ends must keep this order.
			reader.Read(out this.m_taskId);
			reader.Read(out this.m_instanceWorldId);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_taskId);
			ar.Write(this.m_instanceWorldId);
		}
	}
	/// <summary>
	/// 인스턴트 월드 진입 응답 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_ENTER_INSTANCE_WORLD {
		// ttt_net_txt('결과 Flag', enum (Result) )
		public byte m_result;				// PKT_HS2C_ENTER_INSTANCE_WORLD.Result
		
		// ttt_net_default
		public PKT_HS2C_ENTER_INSTANCE_WORLD() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_ENTER_INSTANCE_WORLD(ref byte result) {
			m_result = result;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_ENTER_INSTANCE_WORLD(ref PacketReader reader) : this() {
			reader.Read(out this.m_result);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_result);
		}
		
		// ttt_net_enum(Common/Byte)
		public enum Result : byte {
			SUCCESS,                    // 성공
			UNKNOWN_ERROR,              // 알수없는 오류
			DUPULICATE_PACKET,          // 잦은 빈도로 인한 중복 패킷
			/// <summary>
			/// NOT_EXISTS_WORLD is 3 and ALREADY_ENTER is 4 under implicit numbering, so these byte
			/// codes depend on member order.
			/// </summary>
			NOT_EXISTS_WORLD,           // 인스턴트 월드가 존재하지 않음
			ALREADY_ENTER,              // 타인이 이미 진입해서 못 들어옴
		}
	}
	/// <summary>
	/// 인스턴트 월드 진입시 정보 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_ENTERED_WORLD_INFO {
		// ttt_net_txt('정보 정보', W2InstanceWorldEnteredInfo)
		public TypeDefine.W2InstanceWorldEnteredInfo m_enteredInfo = new TypeDefine.W2InstanceWorldEnteredInfo();
		
		// ttt_net_default
		public PKT_HS2C_ENTERED_WORLD_INFO() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_ENTERED_WORLD_INFO(ref TypeDefine.W2InstanceWorldEnteredInfo enteredInfo) {
			m_enteredInfo = enteredInfo;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_ENTERED_WORLD_INFO(ref PacketReader reader) : this() {
			// The nested info object is filled in place, so it relies on the field being
			// initialized before this constructor body runs.
			m_enteredInfo.UnSerialize(ref reader);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			m_enteredInfo.Serialize(ref ar);
		}
	}
	/// <summary>
	/// 인스턴트 월드 드롭 아이템 정보 <br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT {
		// ttt_net_txt ('드롭 아이템 정보')
		public List<TypeDefine.W2MonsterInfo> m_dropItemInfo = new List<TypeDefine.W2MonsterInfo>();
		
		// ttt_net_default
		public PKT_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT(ref List<TypeDefine.W2MonsterInfo> dropItemInfo) {
			m_dropItemInfo = dropItemInfo;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_INSTANCE_WORLD_DROP_ITEM_COUNT(ref PacketReader reader) : this() {
			//	'드롭 아이템 정보'
			m_dropItemInfo = new List<TypeDefine.W2MonsterInfo>();
			// The list holds W2MonsterInfo records, each prefixed as a group by a ushort count.
			ushort m_dropItemInfo_size = (ushort)0;
			reader.Read(out m_dropItemInfo_size);
			for( ushort i = 0; i < m_dropItemInfo_size ; ++i ) {
				TypeDefine.W2MonsterInfo tmp = new TypeDefine.W2MonsterInfo();
				tmp.UnSerialize(ref reader);
				m_dropItemInfo.Add(tmp);
			}
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			//	'드롭 아이템 정보'
			{
				// As with the other lists here, more than 65535 entries wrap the ushort count and
				// the surplus entries are not sent.
				ushort m_dropItemInfo_size = (ushort)m_dropItemInfo.Count;
				ar.Write(m_dropItemInfo_size);
				for( ushort i = 0; i < m_dropItemInfo_size; ++i) {
					TypeDefine.W2MonsterInfo tmp = (TypeDefine.W2MonsterInfo)this.m_dropItemInfo[i];
					tmp.Serialize(ref ar);
				}
			}
		}
	}
	/// <summary>
	/// [C->S] 월드 인스턴스 전투 준비 완료<br/>
	/// C -> HS
	/// </summary>
        public class PKT_C2HS_READY_INSTANCE_WORLD {
		// ttt_net_txt('Task 확인용 key', S4)
		public uint m_taskId;

		// ttt_net_txt('입장 요청한 인스턴스 월드 고유 ID', S8)
		public ulong m_instanceWorldId;
		
		// ttt_net_default
		public PKT_C2HS_READY_INSTANCE_WORLD() {
		}
		
		// ttt_net_oper_new
		public PKT_C2HS_READY_INSTANCE_WORLD(ref uint taskId, ref ulong instanceWorldId) {
			// This has the same field layout as the enter request: a task ID, then the world ID.
			m_taskId = taskId;
			m_instanceWorldId = instanceWorldId;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_C2HS_READY_INSTANCE_WORLD(ref PacketReader reader) : this() {
			reader.Read(out this.m_taskId);
			reader.Read(out this.m_instanceWorldId);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_taskId);
			ar.Write(this.m_instanceWorldId);
		}
	}
	/// <summary>
	/// [HS->C] 월드 인스턴스 전투 준비 완료<br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_READY_INSTANCE_WORLD {
		public const ushort ID = (ushort)HS_C_Protocol.HS2C_READY_INSTANCE_WORLD;
		// ttt_net_txt('결과 Flag', enum (Result) )
		public byte m_result;				// PKT_HS2C_READY_INSTANCE_WORLD.Result
		
		// ttt_net_default
		public PKT_HS2C_READY_INSTANCE_WORLD() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_READY_INSTANCE_WORLD(ref byte result) {
			m_result = result;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_READY_INSTANCE_WORLD(ref PacketReader reader) : this() {
			reader.Read(out this.m_result);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_result);
		}
		
		// ttt_net_enum(Common/Byte)
		public enum Result : byte {
			SUCCESS,                    // 성공
			UNKNOWN_ERROR,              // 알수없는 오류
			DUPULICATE_PACKET,          // 잦은 빈도로 인한 중복 패킷
			/// <summary>
			/// These codes repeat the values of the enter response, so both enums must change
			/// together to keep the numbering aligned.
			/// </summary>
			NOT_EXISTS_WORLD,           // 인스턴트 월드가 존재하지 않음
			ALREADY_ENTER,              // 타인이 이미 진입해서 못 들어옴
		}
	}
	/// <summary>
	/// [C->HS] 인스턴트 월드 전투 정보를 요청<br/>
	/// C -> HS
	/// </summary>
        public class PKT_C2HS_INSTANCE_WORLD_BATTLE_INFO {
		// ttt_net_txt ('스테이지에서 획득한 탈것 팩 몬스터 ID')
		public List<ushort> m_monsterIds = new List<ushort>();
		
		// ttt_net_txt('스테이지에서 획득한 골드')
		public int m_getGold;                       // int
		
		// ttt_net_txt ('스테이지에서 획득한 드롭 아이템')
		public List<TypeDefine.W2SimpleItem> m_dropItems = new List<TypeDefine.W2SimpleItem>();
		
		// ttt_net_default
		public PKT_C2HS_INSTANCE_WORLD_BATTLE_INFO() {
		}
		
		// ttt_net_oper_new
		public PKT_C2HS_INSTANCE_WORLD_BATTLE_INFO(ref List<ushort> monsterIds, ref int getGold, ref List<TypeDefine.W2SimpleItem> dropItems) {
			m_monsterIds = monsterIds;
			m_getGold = getGold;
			m_dropItems = dropItems;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_C2HS_INSTANCE_WORLD_BATTLE_INFO(ref PacketReader reader) : this() {
			//	'스테이지에서 획득한 탈것 팩 몬스터 ID'
			m_monsterIds = new List<ushort>();
			// The body is three fields in order: a ushort-counted list of ushort monster IDs, a
			// four-byte int of gold, and a ushort-counted list of W2SimpleItem.
			ushort m_monsterIds_size = (ushort)0;
			reader.Read(out m_monsterIds_size);
			for( ushort i = 0; i < m_monsterIds_size ; ++i ) {
				ushort tmp;
				reader.Read(out tmp);
				m_monsterIds.Add(tmp);
			}
			//	'스테이지에서 획득한 골드'
			reader.Read(out this.m_getGold);
			//	'스테이지에서 획득한 드롭 아이템'
			m_dropItems = new List<TypeDefine.W2SimpleItem>();
			ushort m_dropItems_size = (ushort)0;
			reader.Read(out m_dropItems_size);
			for( ushort i = 0; i < m_dropItems_size ; ++i ) {
				TypeDefine.W2SimpleItem tmp = new TypeDefine.W2SimpleItem();
				tmp.UnSerialize(ref reader);
				m_dropItems.Add(tmp);
			}
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			//	'스테이지에서 획득한 탈것 팩 몬스터 ID'
			{
				ushort m_monsterIds_size = (ushort)m_monsterIds.Count;
				ar.Write(m_monsterIds_size);
				for( ushort i = 0; i < m_monsterIds_size; ++i) {
					// Each ID is written as two bytes; for example three IDs take 2 + 3 × 2 = 8
					// bytes, count included.
					ushort tmp = (ushort)this.m_monsterIds[i];
					ar.Write(tmp);
				}
			}
			//	'스테이지에서 획득한 골드'
			ar.Write(this.m_getGold);
			//	'스테이지에서 획득한 드롭 아이템'
			{
				ushort m_dropItems_size = (ushort)m_dropItems.Count;
				ar.Write(m_dropItems_size);
				for( ushort i = 0; i < m_dropItems_size; ++i) {
					TypeDefine.W2SimpleItem tmp = (TypeDefine.W2SimpleItem)this.m_dropItems[i];
					tmp.Serialize(ref ar);
				}
			}
		}
	}
	/// <summary>
	/// [HS->C] 인스턴트 월드 전투 정보를 응답<br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO {
		// ttt_net_txt('결과 Flag', enum (Result) )
		public byte m_result;				// PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO.Result
		
		// ttt_net_default
		public PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO(ref byte result) {
			m_result = result;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_INSTANCE_WORLD_BATTLE_INFO(ref PacketReader reader) : this() {
			reader.Read(out this.m_result);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_result);
		}
		
		// ttt_net_enum(Common/Byte)
		public enum Result : byte {
			SUCCESS,                    // 성공
			UNKNOWN_ERROR,              // 알수없는 오류
			DUPULICATE_PACKET,          // 잦은 빈도로 인한 중복 패킷
		}
	}
	/// <summary>
	/// [C->HS] 월드 인스턴스 전투 끝<br/>
	/// C -> HS
	/// </summary>
        public class PKT_C2HS_LEAVE_INSTANCE_WORLD {
		// ttt_net_txt('Task 확인용 key', S4)
		public uint m_taskId;

		// ttt_net_txt('퇴장 요청한 인스턴스 월드 고유 ID', S8)
		public ulong m_instanceWorldId;
		
		// ttt_net_txt('스테이지에서 획득한 탈것 팩 몬스터 ID')
		public List<ushort> m_monsterIds = new List<ushort>();
		
		// ttt_net_txt('스테이지에서 획득한 골드')
		public int m_getGold;                       // int
		
		// ttt_net_txt ('스테이지에서 획득한 드롭 아이템')
		public List<TypeDefine.W2SimpleItem> m_dropItems = new List<TypeDefine.W2SimpleItem>();
		
		// ttt_net_default
		public PKT_C2HS_LEAVE_INSTANCE_WORLD() {
		}
		
		// ttt_net_oper_new
		public PKT_C2HS_LEAVE_INSTANCE_WORLD(ref uint taskId, ref ulong instanceWorldId, ref List<ushort> monsterIds, ref int getGold, ref List<TypeDefine.W2SimpleItem> dropItems) {
			m_taskId = taskId;
			m_instanceWorldId = instanceWorldId;
			m_monsterIds = monsterIds;
			m_getGold = getGold;
			m_dropItems = dropItems;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_C2HS_LEAVE_INSTANCE_WORLD(ref PacketReader reader) : this() {
			// The body is the task ID and world ID, followed by the same three-part body as the
			// battle-info request.
			reader.Read(out this.m_taskId);
			reader.Read(out this.m_instanceWorldId);
			//	'스테이지에서 획득한 탈것 팩 몬스터 ID'
			m_monsterIds = new List<ushort>();
			ushort m_monsterIds_size = (ushort)0;
			reader.Read(out m_monsterIds_size);
			for( ushort i = 0; i < m_monsterIds_size ; ++i ) {
				ushort tmp;
				reader.Read(out tmp);
				m_monsterIds.Add(tmp);
			}
			//	'스테이지에서 획득한 골드'
			reader.Read(out this.m_getGold);
			//	'스테이지에서 획득한 드롭 아이템'
			m_dropItems = new List<TypeDefine.W2SimpleItem>();
			ushort m_dropItems_size = (ushort)0;
			reader.Read(out m_dropItems_size);
			for( ushort i = 0; i < m_dropItems_size ; ++i ) {
				TypeDefine.W2SimpleItem tmp = new TypeDefine.W2SimpleItem();
				tmp.UnSerialize(ref reader);
				m_dropItems.Add(tmp);
			}
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_taskId);
			ar.Write(this.m_instanceWorldId);
			//	'스테이지에서 획득한 탈것 팩 몬스터 ID'
			{
				// The count is truncated to ushort like the other lists, so keep the list at 65535
				// entries or fewer.
				ushort m_monsterIds_size = (ushort)m_monsterIds.Count;
				ar.Write(m_monsterIds_size);
				for( ushort i = 0; i < m_monsterIds_size; ++i) {
					ushort tmp = (ushort)this.m_monsterIds[i];
					ar.Write(tmp);
				}
			}
			//	'스테이지에서 획득한 골드'
			ar.Write(this.m_getGold);
			//	'스테이지에서 획득한 드롭 아이템'
			{
				ushort m_dropItems_size = (ushort)m_dropItems.Count;
				ar.Write(m_dropItems_size);
				for( ushort i = 0; i < m_dropItems_size; ++i) {
					TypeDefine.W2SimpleItem tmp = (TypeDefine.W2SimpleItem)this.m_dropItems[i];
					tmp.Serialize(ref ar);
				}
			}
		}
	}
	/// <summary>
	/// [HS->C] 월드 인스턴스 전투 끝<br/>
	/// HS -> C
	/// </summary>
        public class PKT_HS2C_LEAVE_INSTANCE_WORLD {
		public const ushort ID = (ushort)HS_C_Protocol.HS2C_LEAVE_INSTANCE_WORLD;
		// ttt_net_txt('결과 Flag', enum (Result) )
		public byte m_result;				// PKT_HS2C_LEAVE_INSTANCE_WORLD.Result
		
		// ttt_net_default
		public PKT_HS2C_LEAVE_INSTANCE_WORLD() {
		}
		
		// ttt_net_oper_new
		public PKT_HS2C_LEAVE_INSTANCE_WORLD(ref byte result) {
			m_result = result;
		}
		
		// C -> S C코드 패킷 해석
		public PKT_HS2C_LEAVE_INSTANCE_WORLD(ref PacketReader reader) : this() {
			reader.Read(out this.m_result);
		}
		
		// S -> C 서버 코드 패킷 만들기
		public void Serialize(ref PacketWriter ar) {
			ar.Write(this.m_result);
		}
		
		// ttt_net_enum(Common/Byte)
		public enum Result : byte {
			SUCCESS,                    // 성공
			UNKNOWN_ERROR,              // 알수없는 오류
			DUPULICATE_PACKET,          // 잦은 빈도로 인한 중복 패킷
		}
	}
}
