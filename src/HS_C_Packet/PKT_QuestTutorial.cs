/*
 * Defines packets for claiming a quest reward, reporting the gold, diamond and items granted, the
 * reward result with the current quest index, and quest progress. The granted-items reply writes
 * two Int32 amounts and then a UInt16-counted list of W2SimpleItem, and reads them back in that
 * order. Every other class here is a fixed set of scalar fields read in the order Serialize writes
 * them.
 */
using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet
{
    #region PKT_C2HS_REWARD_QUEST
    public class PKT_C2HS_REWARD_QUEST
    {
        public uint m_taskId;
        /// <summary>
        /// The quest index is written right after the task id.
        /// </summary>
        public Int32 m_questIndex;

        public PKT_C2HS_REWARD_QUEST()
        {
        }
        public PKT_C2HS_REWARD_QUEST(ref uint taskId, ref Int32 questIndex)
        {
            m_taskId = taskId;
            m_questIndex = questIndex;
        }

        public PKT_C2HS_REWARD_QUEST(ref PacketReader reader) : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_questIndex);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_questIndex);
        }
    }
    #endregion

    #region PKT_HS2C_REWARD_QUEST_GET_ITEMS
    public class PKT_HS2C_REWARD_QUEST_GET_ITEMS
    {
        public Int32 m_getGold;
        public Int32 m_getDiamond;
        /// <summary>
        /// The item list comes after the gold and diamond amounts and starts empty.
        /// </summary>
        public List<TypeDefine.W2SimpleItem> m_items = new List<TypeDefine.W2SimpleItem>();

        public PKT_HS2C_REWARD_QUEST_GET_ITEMS()
        {
        }
        /// <summary>
        /// The list argument is kept by reference, so the caller and the packet share it.
        /// </summary>
        public PKT_HS2C_REWARD_QUEST_GET_ITEMS(ref Int32 getGold, ref Int32 getDiamond, ref List<TypeDefine.W2SimpleItem> items)
        {
            m_getGold = getGold;
            m_getDiamond = getDiamond;
            m_items = items;
        }

        public PKT_HS2C_REWARD_QUEST_GET_ITEMS(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_getGold);
            reader.Read(out m_getDiamond);

            m_items = new List<TypeDefine.W2SimpleItem>();
            UInt16 itemsSize = 0;
            // The item count is read only after both amounts. Example: gold, diamond, then a count
            // of 1 reads a single W2SimpleItem.
            reader.Read(out itemsSize);
            for (UInt16 i = 0; i < itemsSize; i++)
            {
                TypeDefine.W2SimpleItem item = new TypeDefine.W2SimpleItem();
                item.UnSerialize(ref reader);

                m_items.Add(item);
            }
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_getGold);
            ar.Write(m_getDiamond);

            // At most 65535 items can be written, because the count is sent as a UInt16.
            UInt16 itemsSize = (UInt16)m_items.Count;
            ar.Write(itemsSize);
            for (UInt16 i = 0; i < itemsSize; i++)
            {
                TypeDefine.W2SimpleItem item = m_items[(int)i];
                item.Serialize(ref ar);
            }
        }
    }
    #endregion

    #region PKT_HS2C_REWARD_QUEST
    public class PKT_HS2C_REWARD_QUEST
    {
        public const ushort Id = (ushort)HS_C_Protocol.HS2C_REWARD_QUEST;
        /// <summary>
        /// Byte-backed, counting from 0: CHECK_INVENTORY_COUNT is 3.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR,
            DUPULICATE_PACKET,
            CHECK_INVENTORY_COUNT,
        };
        public byte m_result;
        /// <summary>
        /// Written after the result byte, and read back in that position.
        /// </summary>
        public Int32 m_currQuestIndex;

        public PKT_HS2C_REWARD_QUEST()
        {
        }
        public PKT_HS2C_REWARD_QUEST(ref byte result, ref Int32 currQuestIndex)
        {
            m_result = result;
            m_currQuestIndex = currQuestIndex;
        }
        public PKT_HS2C_REWARD_QUEST(ref PacketReader reader) : this()
        {
            reader.Read(out m_result);
            reader.Read(out m_currQuestIndex);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_currQuestIndex);
        }
    }
    #endregion

    #region PKT_HS2C_PROGRESS_QUEST
    public class PKT_HS2C_PROGRESS_QUEST
    {
        public Int32 m_questIndex;
        /// <summary>
        /// The progress value follows the quest index; both are signed 32-bit.
        /// </summary>
        public Int32 m_questprogress;

        public PKT_HS2C_PROGRESS_QUEST()
        {
        }

        public PKT_HS2C_PROGRESS_QUEST(ref Int32 questIndex, ref Int32 questprogress)
        {
            m_questIndex = questIndex;
            m_questprogress = questprogress;
        }

        public PKT_HS2C_PROGRESS_QUEST(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_questIndex);
            reader.Read(out m_questprogress);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_questIndex);
            ar.Write(m_questprogress);
        }
    }
    #endregion
}
