/*
 * Defines the message bodies for item refining, the item cube, item lock state, and mercenary
 * enchanting and creation. Each class writes its fields with Serialize and reads them back in the
 * same order through its PacketReader constructor, so the two must be changed together.
 * Variable-length id lists travel as a ushort count followed by one ulong per id, and the reader
 * rebuilds them into a fresh list. Bodies sharing a suffix pair one that carries a task id with
 * one that carries a byte result code from its nested Result enum.
 */
using UnityEngine;
using PelveVio;
using System.Collections.Generic;
using TypeDefine;

namespace HS_C_Packet
{
    /// <summary>
    /// Wire order is task id (uint), item id (ulong), refine count (int).
    /// </summary>
    public class PKT_C2HS_REFINE_ITEM
    {
        public uint m_taskId;
        public ulong m_itemID;
        public int m_refineCount;

        public PKT_C2HS_REFINE_ITEM()
        {
        }

        /// <summary>
        /// Arguments are ref but only read; callers must pass variables, not literals.
        /// </summary>
        public PKT_C2HS_REFINE_ITEM(ref uint taskId
			, ref ulong itemID
			, ref int refineCount
		)
        {
            m_taskId = taskId;
            m_itemID = itemID;
            m_refineCount = refineCount;
        }

        public PKT_C2HS_REFINE_ITEM(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_itemID);
            reader.Read(out m_refineCount);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_itemID);
            ar.Write(m_refineCount);
        }
    };

    /// <summary>
    /// Carries only the result byte.
    /// </summary>
    public class PKT_HS2C_REFINE_ITEM
    {
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
        };

        /// <summary>
        /// Holds a Result value as a raw byte, e.g. (byte)Result.SUCCESS is 0.
        /// </summary>
        public byte m_result;

        public PKT_HS2C_REFINE_ITEM()
        {
        }

        public PKT_HS2C_REFINE_ITEM(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_REFINE_ITEM(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
        }
    };

    // 아이템 제련 석 요청
    public class PKT_C2HS_REFINE_ITEM_USE_STONE
    {
        /// <summary>
        /// Same fields and wire layout as PKT_C2HS_REFINE_ITEM, so the bytes of the body alone
        /// cannot tell the two apart.
        /// </summary>
        public uint m_taskId;
        public ulong m_itemID;
        public int m_refineCount;

        public PKT_C2HS_REFINE_ITEM_USE_STONE()
        {
        }

        public PKT_C2HS_REFINE_ITEM_USE_STONE(ref uint taskId
			, ref ulong itemID, ref int refineCount)
        {
            m_taskId = taskId;
            m_itemID = itemID;
            m_refineCount = refineCount;
        }

        public PKT_C2HS_REFINE_ITEM_USE_STONE(ref PacketReader reader) : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_itemID);
            reader.Read(out m_refineCount);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_itemID);
            ar.Write(m_refineCount);
        }
    };

    // 아이템 재건(아이템+장비)
    public class PKT_C2HS_ITEM_CUBE
    {
        public uint m_taskId;
        /// <summary>
        /// Sent as a ushort count followed by each id as a ulong; e.g. ids [7, 9] go out as count
        /// 2, then 7, then 9.
        /// </summary>
        public List<ulong> m_itemIds = new List<ulong>();

        public PKT_C2HS_ITEM_CUBE() { }
        /// <summary>
        /// Stores the caller's list itself rather than a copy, so changes made to it before
        /// Serialize are sent.
        /// </summary>
        public PKT_C2HS_ITEM_CUBE(ref uint taskId, ref List<ulong> itemIds)
        {
            m_taskId = taskId;
            m_itemIds = itemIds;
        }

        public PKT_C2HS_ITEM_CUBE(ref PacketReader reader): this()
        {
            reader.Read(out m_taskId);
            // Replaces the initializer's list so reading starts from an empty one.
            m_itemIds = new List<ulong>();
            {
                ushort count = 0;
                // Reads the count first and then exactly that many ulong ids; a count of 0 leaves
                // the list empty and reads nothing more.
                reader.Read(out count);
                for (ushort index = 0; index < count; ++index)
                {
                    ulong field;
                    reader.Read(out field);
                    m_itemIds.Add(field);
                }
            }
        }
        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            {
                // Narrowed to UInt16 to match the reader's ushort, and the loop uses this same
                // value, so the written count always equals the number of ids that follow.
                System.UInt16 count = (System.UInt16)m_itemIds.Count;
                ar.Write(count);
                for (System.UInt16 index = 0; index < count; ++index)
                {
                    ulong field = m_itemIds[index];
                    ar.Write(field);
                }
            }
        }
    };

    /// <summary>
    /// Wire order is result byte, the counted list of used ids, then the single resulting item id.
    /// </summary>
    public class PKT_HS2C_ITEM_CUBE
    {
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
            USE_NOT_EQUIP_ITEM = 3, // 장비가 아닌 아이템을 사용함.
            USE_NOT_ITEM = 4,   // 아이템이 아닌걸 사용했음
            CHECK_ITEM_COUNT = 5,   // 아이템 수가 맞지 않음
            CHECK_ITEM_TYPE_AND_CLASS = 6, // 아이템 타입 또는 등급이 맞지않음
        };

        public byte m_result;
        public List<ulong> m_useItemIds = new List<ulong>();
        public ulong m_getItemId;

        public PKT_HS2C_ITEM_CUBE() { }
        public PKT_HS2C_ITEM_CUBE(ref byte result
			, ref List<ulong> useItemIds
			, ref ulong getItemId
		)
        {
            m_result = result;
            // Stores the caller's list by reference, as the other list-taking constructors do.
            m_useItemIds = useItemIds;
            m_getItemId = getItemId;
        }

        public PKT_HS2C_ITEM_CUBE(ref PacketReader reader) : this()
        {
            reader.Read(out m_result);
            m_useItemIds = new List<ulong>();
            {
                ushort count = 0;
                reader.Read(out count);
                for (ushort index = 0; index < count; ++index)
                {
                    ulong field;
                    reader.Read(out field);
                    m_useItemIds.Add(field);
                }
            }
            // Read after the list because Serialize writes it last; its position depends on the
            // list length, e.g. with 3 ids it follows the count and three ulongs.
            reader.Read(out m_getItemId);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            {
                System.UInt16 count = (System.UInt16)m_useItemIds.Count;
                ar.Write(count);
                for (System.UInt16 index = 0; index < count; ++index)
                {
                    ulong field = m_useItemIds[index];
                    ar.Write(field);
                }
            }
            ar.Write(m_getItemId);
        }
    };    
    
    /// <summary>
    /// Wire order is task id (uint), item id (ulong), state (int); the meaning of each state value
    /// is not defined in this class.
    /// </summary>
    public class PKT_C2HS_CHANGE_STATE_ITEM_LOCK
    {
        public uint m_taskId;
        public ulong m_itemId;
        public int m_state;

        public PKT_C2HS_CHANGE_STATE_ITEM_LOCK() { }
        public PKT_C2HS_CHANGE_STATE_ITEM_LOCK(ref uint taskId
			, ref ulong itemId
			, ref int state
		)
        {
            m_taskId = taskId;
            m_itemId = itemId;
            m_state = state;
        }

        public PKT_C2HS_CHANGE_STATE_ITEM_LOCK(ref PacketReader reader) : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_itemId);
            reader.Read(out m_state);
        }
        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_itemId);
            ar.Write(m_state);
        }
    };

    /// <summary>
    /// Wire order is result byte, item id (ulong), current state (int), so each reply names the
    /// item it concerns and the state it ended in.
    /// </summary>
    public class PKT_HS2C_CHANGE_STATE_ITEM_LOCK
    {
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
            ALREADY_STATE = 3, // 이미 요청한 상태임.
        };

        public byte m_result;
        public ulong m_itemId;
        public int m_currentState;

        public PKT_HS2C_CHANGE_STATE_ITEM_LOCK() { }
        public PKT_HS2C_CHANGE_STATE_ITEM_LOCK(ref byte result
			, ref ulong itemId, ref int currentState)
        {
            m_result = result;
            m_itemId = itemId;
            m_currentState = currentState;
        }

        public PKT_HS2C_CHANGE_STATE_ITEM_LOCK(ref PacketReader reader) : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_itemId);
            reader.Read(out m_currentState);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_itemId);
            ar.Write(m_currentState);
        }
    };
    
    /// <summary>
    /// Wire order is task id (uint), mercenary id (ulong), enchant count (int).
    /// </summary>
    public class PKT_C2HS_ENCHANT_MERCENARY
    {
        public uint m_taskId;
        public ulong m_mercenaryId;
        public int m_enchantCount;

        public PKT_C2HS_ENCHANT_MERCENARY() { }
        public PKT_C2HS_ENCHANT_MERCENARY(ref uint taskId, ref ulong mercenaryId, ref int enchantCount)
        {
            m_taskId = taskId;
            m_mercenaryId = mercenaryId;
            m_enchantCount = enchantCount;
        }
        public PKT_C2HS_ENCHANT_MERCENARY(ref PacketReader reader) : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_mercenaryId);
            reader.Read(out m_enchantCount);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_mercenaryId);
            ar.Write(m_enchantCount);
        }
    }

    /// <summary>
    /// Carries only the result byte.
    /// </summary>
    public class PKT_HS2C_ENCHANT_MERCENARY
    {
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
        };

        public byte m_result;
        public PKT_HS2C_ENCHANT_MERCENARY() { }
        public PKT_HS2C_ENCHANT_MERCENARY(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_ENCHANT_MERCENARY(ref PacketReader reader) : this()
        {
            reader.Read(out m_result);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
        }
    }
    /// <summary>
    /// Wire order is task id (uint) then mercenary index (int); the index is 32-bit, unlike the
    /// 64-bit mercenary ids in the neighbouring bodies.
    /// </summary>
    public class PKT_C2HS_CREATE_MERCENARY
    {
        public uint m_taskId;
        public int m_mercenaryIndex;

        public PKT_C2HS_CREATE_MERCENARY() { }
        public PKT_C2HS_CREATE_MERCENARY(ref uint taskId, ref int mercenaryIndex)
        {
            m_taskId = taskId;
            m_mercenaryIndex = mercenaryIndex;
        }

        public PKT_C2HS_CREATE_MERCENARY(ref PacketReader reader) : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_mercenaryIndex);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_mercenaryIndex);
        }
    };

    /// <summary>
    /// Wire order is result byte then the mercenary id as ulong, the same width as m_mercenaryId in
    /// PKT_C2HS_ENCHANT_MERCENARY.
    /// </summary>
    public class PKT_HS2C_CREATE_MERCENARY
    {
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
        };

        public byte m_result;
        public ulong m_mercenaryId;

        public PKT_HS2C_CREATE_MERCENARY() { }
        public PKT_HS2C_CREATE_MERCENARY(ref byte result, ref ulong mercenaryId)
        {
            m_result = result;
            m_mercenaryId = mercenaryId;
        }
        /// <summary>
        /// Reads the result and the id in the order Serialize writes them.
        /// </summary>
        public PKT_HS2C_CREATE_MERCENARY(ref PacketReader reader) : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_mercenaryId);
        }        
        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_mercenaryId);
        }
    };
}
// end namespace HS_C_Packet
