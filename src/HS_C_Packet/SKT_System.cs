/*
 * Defines bodies for a flag change, climbing reward claims, item identification and random box
 * opening. Each body is written with Serialize and read back by its PacketReader constructor in
 * the same field order. Lists travel as a ushort count followed by that many elements, int for
 * reward indexes and ulong for item ids, and the reader rebuilds each into a new list. The two
 * bodies prefixed HS2C start with a byte result code from their nested Result enum.
 */
using UnityEngine;
using PelveVio;
using System.Collections.Generic;
using TypeDefine;

namespace HS_C_Packet
{
    /// <summary>
    /// Single-int body with no task id; its whole wire form is m_flag.
    /// </summary>
    public class PKT_C2HS_CHANGED_MOIBIOS_FLAG
    {
        public int m_flag;

        public PKT_C2HS_CHANGED_MOIBIOS_FLAG()
        {
        }

        public PKT_C2HS_CHANGED_MOIBIOS_FLAG(ref int flag)
        {
            m_flag = flag;
        }

        public PKT_C2HS_CHANGED_MOIBIOS_FLAG(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_flag);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_flag);
        }
    }

    // 클라이밍 랭크 보상
    public class PKT_C2HS_REWARD_CLIMBING
    {
        public uint m_taskId;
        /// <summary>
        /// Sent as a ushort count followed by one int per index; e.g. indexes [1, 4] go out as 2,
        /// 1, 4.
        /// </summary>
        public List<int> m_rewardIndex = new List<int>();

        public PKT_C2HS_REWARD_CLIMBING()
        {
        }

        /// <summary>
        /// Stores the caller's list by reference, so later changes to it are sent.
        /// </summary>
        public PKT_C2HS_REWARD_CLIMBING(ref uint taskId, ref List<int> rewardIndex)
        {
            m_taskId = taskId;
            m_rewardIndex = rewardIndex;
        }

        public PKT_C2HS_REWARD_CLIMBING(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
            // Starts from a new empty list before appending the counted indexes.
            m_rewardIndex = new List<int>();

            {
                ushort count = 0;
                // Reads exactly count ints; a count of 0 reads nothing further.
                reader.Read(out count);
                for (ushort index = 0; index < count; ++index)
                {
                    int field;
                    reader.Read(out field);
                    m_rewardIndex.Add(field);
                }
            }
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);

            {
                // Narrowed to UInt16 to match the reader's ushort, and the loop uses this same
                // value, so the written count always equals the number of indexes that follow.
                System.UInt16 count = (System.UInt16)m_rewardIndex.Count;
                ar.Write(count);
                for (System.UInt16 index = 0; index < count; ++index)
                {
                    int field = m_rewardIndex[index];
                    ar.Write(field);
                }
            }
        }
    };

    /// <summary>
    /// Wire order is result byte then a single int reward index, not the list that was sent.
    /// </summary>
    public class PKT_HS2C_REWARD_CLIMBING
    {
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
            DUPULICATE_REWARD = 3, // 중복 보상
            NOT_EXISTS_EMPTY_INVENTORY = 4, // 인벤토리가 남는 공간이 없음.
        };

        public byte m_result;
        public int m_currentRewardIndex;

        public PKT_HS2C_REWARD_CLIMBING()
        {
        }

        public PKT_HS2C_REWARD_CLIMBING(ref byte result,
			ref int currentRewardIndex)
        {
            m_result = result;
            m_currentRewardIndex = currentRewardIndex;
        }

        public PKT_HS2C_REWARD_CLIMBING(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_currentRewardIndex);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_currentRewardIndex);
        }
    };

    // 아이템 감정
    public class PKT_C2HS_IDENTIFY_ITEM
    {
        public uint m_taskId;
        /// <summary>
        /// Sent as a ushort count followed by one ulong per id.
        /// </summary>
        public List<ulong> m_itemIdS = new List<ulong>();

        public PKT_C2HS_IDENTIFY_ITEM()
        {
        }

        public PKT_C2HS_IDENTIFY_ITEM(ref uint taskId, ref List<ulong> itemIdS)
        {
            m_taskId = taskId;
            m_itemIdS = itemIdS;
        }

        public PKT_C2HS_IDENTIFY_ITEM(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
            m_itemIdS = new List<ulong>();

            {
                ushort count = 0;
                reader.Read(out count);
                for (ushort index = 0; index < count; ++index)
                {
                    ulong field;
                    reader.Read(out field);
                    m_itemIdS.Add(field);
                }
            }
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);

            {
                System.UInt16 count = (System.UInt16)m_itemIdS.Count;
                ar.Write(count);
                for (System.UInt16 index = 0; index < count; ++index)
                {
                    ulong field = m_itemIdS[index];
                    ar.Write(field);
                }
            }
        }
    };

    /// <summary>
    /// Wire order is result byte, the counted id list, then the scroll count as int; the
    /// constructor also takes scrollCount last, although the field is declared before the list.
    /// </summary>
    public class PKT_HS2C_IDENTIFY_ITEM
    {
        public enum Result : System.Byte
        {
            SUCCESS = 0,        // 성공
            UNKNOWN_ERROR = 1,  // 알려지지 않은 오류
            DUPULICATE_PACKET = 2, // 중복 패킷
            NOT_HAVE_SCROLL = 3, // 감정 주문서가 없음
        };

        public byte m_result;
        public int m_scrollCount;
        public List<ulong> m_itemIdS = new List<ulong>();

        public PKT_HS2C_IDENTIFY_ITEM()
        {
        }

        public PKT_HS2C_IDENTIFY_ITEM(ref byte result, ref List<ulong> itemIdS, ref int scrollCount)
        {
            m_result = result;
            m_itemIdS = itemIdS;
            m_scrollCount = scrollCount;
        }

        public PKT_HS2C_IDENTIFY_ITEM(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_result);
            m_itemIdS = new List<ulong>();

            {
                ushort count = 0;
                reader.Read(out count);
                for (ushort index = 0; index < count; ++index)
                {
                    ulong field;
                    reader.Read(out field);
                    m_itemIdS.Add(field);
                }
            }

            // Read after the list because Serialize writes it last; reading it in declaration
            // order, before the list, would take bytes from the count instead.
            reader.Read(out m_scrollCount);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            {
                System.UInt16 count = (System.UInt16)m_itemIdS.Count;
                ar.Write(count);
                for (System.UInt16 index = 0; index < count; ++index)
                {
                    ulong field = m_itemIdS[index];
                    ar.Write(field);
                }
            }

            ar.Write(m_scrollCount);
        }
    };

    // 랜덤 궤짝 오픈 요청
    public class PKT_C2HS_OPEN_RANDOM_BOX
    {
        /// <summary>
        /// Same layout as PKT_C2HS_ITEM_CUBE: task id, then a ushort-counted list of ulong ids.
        /// </summary>
        public uint m_taskId;
        public List<ulong> m_itemIds = new List<ulong>();

        public PKT_C2HS_OPEN_RANDOM_BOX() { }
        public PKT_C2HS_OPEN_RANDOM_BOX(ref uint taskId, ref List<ulong> itemIds)
        {
            m_taskId = taskId;
            m_itemIds = itemIds;
        }

        public PKT_C2HS_OPEN_RANDOM_BOX(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
            m_itemIds = new List<ulong>();
            {
                ushort count = 0;
                // Reads the count and then exactly that many ulong ids; a count of 0 leaves the
                // list empty.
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
                // value, so the count written always equals the ids that follow.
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
};
