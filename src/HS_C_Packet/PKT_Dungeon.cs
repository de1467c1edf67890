/*
 * Defines the message bodies for finishing a floor, returning to the lobby, hero and money
 * updates, level-up, resurrection and slot enchanting. Each class lays its fields on the wire in a
 * fixed order. A body is either built from values through its ref constructor and written with
 * Serialize(ref PacketWriter), or rebuilt from bytes through its PacketReader constructor. That
 * constructor must read exactly the types and order that Serialize writes, or every later field
 * shifts. Classes prefixed C2HS and HS2C with the same suffix form pairs: the first mostly carries
 * a task id and inputs, the second a byte result code from its nested Result enum.
 */
using UnityEngine;
using PelveVio;
using System.Collections.Generic;
using TypeDefine;

namespace HS_C_Packet
{
    /// <summary>
    /// Wire order is task id (uint), floor id (ushort), experience and gold (int each), the kill
    /// info block, a ushort-counted list of dropped items, then the blessing-stone flag; the reader
    /// constructor and Serialize both follow exactly this order.
    /// </summary>
    public class PKT_C2HS_END_FLOOR
    {
        public uint m_taskId;
        public ushort m_floorId;
        public int m_getCurrentFloorExp;
		public int m_getGold;
        /// <summary>
        /// Created up front so the reader constructor can fill this instance through UnSerialize;
        /// the value constructor replaces it with the caller's object instead.
        /// </summary>
        public MonsterKillInfo m_monsterKillInfo = new MonsterKillInfo();
        /// <summary>
        /// Sent as a ushort count followed by each item's own serialized form; an empty list goes
        /// out as count 0 and comes back as an empty list.
        /// </summary>
        public List<W2SimpleItem> m_dropItems = new List<W2SimpleItem>();
		public bool m_useBlessingStone;

        public PKT_C2HS_END_FLOOR()
        {
        }

        /// <summary>
        /// Parameters are ref only to receive values, and nothing is written back; because they are
        /// ref, callers must pass variables, not literals such as 0. The list is stored by
        /// reference, so changes the caller makes to it before Serialize are sent.
        /// </summary>
        public PKT_C2HS_END_FLOOR(ref uint taskId
			, ref ushort floorId
			, ref int getCurrentFloorExp
			, ref int getGold
			, ref MonsterKillInfo monsterKillInfo
			, ref List<W2SimpleItem> dropItems
			, ref bool useBlessingStone
		)
        {
            m_taskId = taskId;
            m_floorId = floorId;
            m_getCurrentFloorExp = getCurrentFloorExp;
			m_getGold = getGold;
            m_monsterKillInfo = monsterKillInfo;
            m_dropItems = dropItems;
            m_useBlessingStone = useBlessingStone;
        }

        /// <summary>
        /// The field initializers have already supplied a MonsterKillInfo, so UnSerialize below can
        /// fill it in place while the fields are read in Serialize's order.
        /// </summary>
        public PKT_C2HS_END_FLOOR(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_floorId);
            reader.Read(out m_getCurrentFloorExp);
			reader.Read(out m_getGold);
            m_monsterKillInfo.UnSerialize(ref reader);
            // Replaces the initializer's list so the counted items are appended to an empty list.
            m_dropItems = new List<W2SimpleItem>();

            {
                ushort count = 0;
                // The count is a ushort, so at most 65535 items can follow; the loop reads exactly
                // that many, e.g. a count of 3 consumes three W2SimpleItem bodies before the
                // blessing flag is read.
                reader.Read(out count);
                for (ushort index = 0; index < count; ++index)
                {
                    W2SimpleItem field = new W2SimpleItem();
                    field.UnSerialize(ref reader);
                    m_dropItems.Add(field);
                }
            }
            // Read last because Serialize writes it after the item list; moving either line
            // without the other would take the flag from the wrong bytes.
            reader.Read(out m_useBlessingStone);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_floorId);
            ar.Write(m_getCurrentFloorExp);
			ar.Write(m_getGold);
            // Writes the kill info into the same writer between gold and the item count, matching
            // where the reader constructor calls UnSerialize.
            m_monsterKillInfo.Serialize(ref ar);

            {
                // Narrowed to UInt16 to match the ushort the reader expects, and the loop is
                // bounded by this same value, so the count written always equals the number of
                // items that follow.
                System.UInt16 count = (System.UInt16)m_dropItems.Count;
                ar.Write(count);
                for (System.UInt16 index = 0; index < count; ++index)
                {
                    W2SimpleItem field = m_dropItems[index];
                    field.Serialize(ref ar);
                }
            }
            ar.Write(m_useBlessingStone);
        }
    };

    /// <summary>
    /// Wire order is result byte, current experience (long), current floor (int), then the
    /// blessing-stone flag.
    /// </summary>
    public class PKT_HS2C_END_FLOOR
    {
        /// <summary>
        /// Ties this class to its HS_C_Protocol value as a ushort.
        /// </summary>
        public const ushort ID = (ushort)HS_C_Protocol.HS2C_END_FLOOR;
        /// <summary>
        /// Backed by byte so a value converts to m_result with a plain cast, e.g.
        /// (byte)Result.DUPULICATE_PACKET is 2.
        /// </summary>
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 던전 종료 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
        };

        /// <summary>
        /// Holds a Result value as a raw byte; nothing in this class checks that a read byte is one
        /// of the enum values.
        /// </summary>
        public byte m_result;
        public long m_currentExp;
        public int m_currentFloor;
		public bool m_useBlessingStone;

        public PKT_HS2C_END_FLOOR()
        {
        }

        public PKT_HS2C_END_FLOOR(ref byte result
			, ref long currentExp
			, ref int currentFloor
			, ref bool useBlessingStone
		)
        {
            m_result = result;
            m_currentExp = currentExp;
            m_currentFloor = currentFloor;
            m_useBlessingStone = useBlessingStone;
        }

        /// <summary>
        /// Reads the four fields in the same order Serialize writes them.
        /// </summary>
        public PKT_HS2C_END_FLOOR(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_currentExp);
            reader.Read(out m_currentFloor);
            reader.Read(out m_useBlessingStone);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_currentExp);
            ar.Write(m_currentFloor);
            ar.Write(m_useBlessingStone);
        }
    };

    /// <summary>
    /// Carries experience (long), level (int) and the hero status block, with no result code; the
    /// status block comes last on the wire and is handled by its own UnSerialize and Serialize.
    /// </summary>
    public class PKT_HS2C_UPDATE_HERO_INFO
    {
        public long m_currentExp;
        public int m_heroLevel;
		/// <summary>
		/// Created up front because the reader constructor fills this instance in place rather than
		/// assigning a new one.
		/// </summary>
		public HeroStatus m_statusInfo = new HeroStatus();

        public PKT_HS2C_UPDATE_HERO_INFO()
        {
        }

        public PKT_HS2C_UPDATE_HERO_INFO(ref long currentExp
			, ref int heroLevel
			, ref HeroStatus statusInfo
		)
        {
            m_currentExp = currentExp;
            m_heroLevel = heroLevel;
            m_statusInfo = statusInfo;
        }

        public PKT_HS2C_UPDATE_HERO_INFO(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_currentExp);
            reader.Read(out m_heroLevel);
            m_statusInfo.UnSerialize(ref reader);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_currentExp);
            ar.Write(m_heroLevel);
            m_statusInfo.Serialize(ref ar);
        }
    };

    /// <summary>
    /// Single-int body; its whole wire form is m_topFloor.
    /// </summary>
    public class PKT_HS2C_UPDATE_TOP_FLOOR
    {
        public int m_topFloor;
 
        public PKT_HS2C_UPDATE_TOP_FLOOR()
        {
        }

        public PKT_HS2C_UPDATE_TOP_FLOOR(ref int topFloor)
        {
            m_topFloor = topFloor;
        }

        public PKT_HS2C_UPDATE_TOP_FLOOR(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_topFloor);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_topFloor);
        }
    };

    /// <summary>
    /// Same layout as PKT_C2HS_END_FLOOR except that a return-type byte follows the task id and no
    /// blessing-stone flag trails the item list; the extra byte shifts every later field, so the
    /// two bodies cannot be read with each other's constructor.
    /// </summary>
    public class PKT_C2HS_RETURN_LOBBY
    {
        /// <summary>
        /// Values for m_returnType rather than a reply code; e.g. a player death is sent as
        /// (byte)Result.PLAYER_DIE, which is 1.
        /// </summary>
        public enum Result : System.Byte
        {
            USE_PORTAL = 0,         // 포탈을 통헤 복귀함.
            PLAYER_DIE = 1,         // 플레이어가 죽어서 로비로 이동
            END_WORLD = 2,          // 오픈 필드가 종료되었음.
        };


        public uint m_taskId;
        public byte m_returnType;       // Result
        public ushort m_floorId;
        public int m_getCurrentFloorExp;
		public int m_getGold;
        public MonsterKillInfo m_monsterKillInfo = new MonsterKillInfo();
        public List<W2SimpleItem> m_dropItems = new List<W2SimpleItem>();

        public PKT_C2HS_RETURN_LOBBY()
        {
        }

        public PKT_C2HS_RETURN_LOBBY(ref uint taskId
			, ref byte returnType
			, ref ushort floorId
			, ref int getCurrentFloorExp
			, ref int getGold
			, ref MonsterKillInfo monsterKillInfo
			, ref List<W2SimpleItem> dropItems
		)
        {
            m_taskId = taskId;
            m_returnType = returnType;
            m_floorId = floorId;
            m_getCurrentFloorExp = getCurrentFloorExp;
			m_getGold = getGold;
            m_monsterKillInfo = monsterKillInfo;
            m_dropItems = dropItems;
        }

        /// <summary>
        /// Reads task id, return type, floor, experience, gold, kill info and the counted item
        /// list, mirroring Serialize.
        /// </summary>
        public PKT_C2HS_RETURN_LOBBY(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_returnType);
            reader.Read(out m_floorId);
            reader.Read(out m_getCurrentFloorExp);
			reader.Read(out m_getGold);
            m_monsterKillInfo.UnSerialize(ref reader);
            m_dropItems = new List<W2SimpleItem>();

            {
                ushort count = 0;
                // The counted list ends this body, so nothing is read after the last item.
                reader.Read(out count);
                for (ushort index = 0; index < count; ++index)
                {
                    W2SimpleItem field = new W2SimpleItem();
                    field.UnSerialize(ref reader);
                    m_dropItems.Add(field);
                }
            }
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_returnType);
            ar.Write(m_floorId);
            ar.Write(m_getCurrentFloorExp);
			ar.Write(m_getGold);
            m_monsterKillInfo.Serialize(ref ar);

            {
                // Narrowed to UInt16 to match the reader's ushort, and the loop uses this same
                // value, so the count written always equals the items that follow.
                System.UInt16 count = (System.UInt16)m_dropItems.Count;
                ar.Write(count);
                for (System.UInt16 index = 0; index < count; ++index)
                {
                    W2SimpleItem field = m_dropItems[index];
                    field.Serialize(ref ar);
                }
            }
        }
    }

    /// <summary>
    /// Wire order is result byte then current experience (long).
    /// </summary>
    public class PKT_HS2C_RETURN_LOBBY
    {
        public const ushort ID = (ushort)HS_C_Protocol.HS2C_RETURN_LOBBY;
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 던전 종료 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
            NOT_HAVE_PORTAL_STONE = 3, // 포탈 스톤이 없음
        };

        public byte m_result;     // Result
        public long m_currentExp;

        public PKT_HS2C_RETURN_LOBBY()
        {
        }

        public PKT_HS2C_RETURN_LOBBY(ref byte result
			, ref long currentExp
		)
        {
            m_result = result;
            m_currentExp = currentExp;
        }

        public PKT_HS2C_RETURN_LOBBY(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_currentExp);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_currentExp);
        }
    }

    // 재화 정보
    public class PKT_HS2C_CURRENT_MONEY
    {   
        public const ushort ID = (ushort)HS_C_Protocol.HS2C_CURRENT_MONEY;
        /// <summary>
        /// Wire order is cash (int), gold (long), mileage (int), honor point (int); Read and Write
        /// pick their overload from each field's type, so changing a field's type changes the byte
        /// layout on both sides.
        /// </summary>
        public int m_cash;
        public long m_gold;
        public int m_mileage;
        public int m_honorPoint;

        public PKT_HS2C_CURRENT_MONEY()
        {
        }

        public PKT_HS2C_CURRENT_MONEY(ref int cash, ref long gold, ref int mileage, ref int honorPoint)
        {
            m_cash = cash;
            m_gold = gold;
            m_mileage = mileage;
            m_honorPoint = honorPoint;            
        }

        /// <summary>
        /// Reads the four amounts in the order Serialize writes them.
        /// </summary>
        public PKT_HS2C_CURRENT_MONEY(ref PacketReader reader) : this()
        {            
            reader.Read(out m_cash);
            reader.Read(out m_gold);
            reader.Read(out m_mileage);
            reader.Read(out m_honorPoint);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_cash);
            ar.Write(m_gold);
            ar.Write(m_mileage);
            ar.Write(m_honorPoint);
        }
    }


    // 레벨업
    public class PKT_C2HS_LEVEL_UP
    {
        public int m_accoumExp; // 누적 경험치

        public PKT_C2HS_LEVEL_UP()
        {
        }

        public PKT_C2HS_LEVEL_UP(ref int accoumExp)
        {
            m_accoumExp = accoumExp;
        }

        /// <summary>
        /// The whole body is this one int, with no task id.
        /// </summary>
        public PKT_C2HS_LEVEL_UP(ref PacketReader reader) : this()
        {
            reader.Read(out m_accoumExp);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_accoumExp);
        }
    }

    /// <summary>
    /// Wire order is result byte, the new level (int), then the hero status block.
    /// </summary>
    public class PKT_HS2C_LEVEL_UP
    {
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
        };

        public byte m_result;
        public int m_level;
        /// <summary>
        /// Created up front so the reader constructor can fill it through UnSerialize after the
        /// level.
        /// </summary>
        public HeroStatus m_statusInfo = new HeroStatus();

        public PKT_HS2C_LEVEL_UP()
        {
        }

        public PKT_HS2C_LEVEL_UP(ref byte result
			, ref int level
			, ref HeroStatus statusInfo
		)
        {
            m_result = result;
            m_level = level;
            m_statusInfo = statusInfo;
        }

        public PKT_HS2C_LEVEL_UP(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_level);
            m_statusInfo.UnSerialize(ref reader);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_level);
            m_statusInfo.Serialize(ref ar);
        }
    }

    // 부활 요청
    public class PKT_C2HS_RESURRECTION
    {
        /// <summary>
        /// The task id is the only field in this body.
        /// </summary>
        public uint m_taskId;
  
        public PKT_C2HS_RESURRECTION()
        {
        }

        public PKT_C2HS_RESURRECTION(ref uint taskId)
        {
            m_taskId = taskId;
        }

        public PKT_C2HS_RESURRECTION(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
        }
    }

    public class PKT_HS2C_RESURRECTION
    {
        /// <summary>
        /// Ties this class to its HS_C_Protocol value as a ushort.
        /// </summary>
        public const ushort Id = (ushort)HS_C_Protocol.HS2C_RESURRECTION;
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
        };

        public byte m_result;

        public PKT_HS2C_RESURRECTION()
        {
        }

        public PKT_HS2C_RESURRECTION(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_RESURRECTION(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
        }
    }

    // 주문서 사용 요청
    public class PKT_C2HS_ENCHANT_SLOT
    {      
        /// <summary>
        /// Wire order is task id (uint), slot type (ushort), enchant count (int).
        /// </summary>
        public uint m_taskId;        
        public ushort m_slotType;
        public int m_enchantCount;
  
        public PKT_C2HS_ENCHANT_SLOT()
        {
        }

        public PKT_C2HS_ENCHANT_SLOT(ref uint taskId, ref ushort slotType, ref int enchantCount)
        {            
            m_taskId = taskId;            
            m_slotType = slotType;
            m_enchantCount = enchantCount;
        }

        public PKT_C2HS_ENCHANT_SLOT(ref PacketReader reader)
            : this()
        {                  
            reader.Read(out m_taskId);
            reader.Read(out m_slotType);
            reader.Read(out m_enchantCount);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);            
            ar.Write(m_slotType);
            ar.Write(m_enchantCount);
        }
    }

    public class PKT_HS2C_ENCHANT_SLOT
    {
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
        };

        public byte m_result;
        /// <summary>
        /// Created up front so the reader constructor can fill it through UnSerialize after the
        /// result byte.
        /// </summary>
        public W2HeroEnchantInfo m_slotInfo = new W2HeroEnchantInfo();

        public PKT_HS2C_ENCHANT_SLOT()
        {
        }

        public PKT_HS2C_ENCHANT_SLOT(ref byte result, ref W2HeroEnchantInfo slotInfo)
        {
            m_result = result;
            m_slotInfo = slotInfo;
        }

        public PKT_HS2C_ENCHANT_SLOT(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
            m_slotInfo.UnSerialize(ref reader);
        }

        /// <summary>
        /// Writes the result before the slot info, the order in which the reader constructor reads
        /// them back.
        /// </summary>
        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            m_slotInfo.Serialize(ref ar);
        }
    }



}
// end namespace HS_C_Packet
