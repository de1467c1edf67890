/*
 * Defines packets for asking for costume status, sending the costume list, a status result, and
 * equipping a mercenary into a slot with its reply. The costume list reply writes a UInt16 count,
 * then each W2CostumeInfo's own Serialize output, and reads them back the same way. The equip
 * reply carries the mercenary id and slot fields next to the result. Reader constructors take
 * fields in the order Serialize writes them.
 */
using System;
using System.Collections.Generic;
using PelveVio;

namespace HS_C_Packet
{
    #region PKT_C2HS_GET_COSTUME_STATUS_INFO
    public class PKT_C2HS_GET_COSTUME_STATUS_INFO
    {
        /// <summary>
        /// The body is just this task id.
        /// </summary>
        public uint m_taskId;

        public PKT_C2HS_GET_COSTUME_STATUS_INFO()
        {
        }

        public PKT_C2HS_GET_COSTUME_STATUS_INFO(ref uint taskId)
        {
            m_taskId = taskId;
        }

        public PKT_C2HS_GET_COSTUME_STATUS_INFO( ref PacketReader reader ) : this()
        {
            reader.Read(out m_taskId);
	    }

        public void Serialize( ref PacketWriter ar ) 
        {
            ar.Write( m_taskId );
        }
    }
    #endregion

    #region PKT_HS2C_COSTUME_STATUS_INFO
    public class PKT_HS2C_COSTUME_STATUS_INFO
    {
        /// <summary>
        /// Starts empty, so a default reply writes a count of zero and no entries.
        /// </summary>
        public List<TypeDefine.W2CostumeInfo> m_costumeInfos = new List<TypeDefine.W2CostumeInfo>();

        public PKT_HS2C_COSTUME_STATUS_INFO()
        {
        }

        /// <summary>
        /// Stores the caller's list object, not a copy.
        /// </summary>
        public PKT_HS2C_COSTUME_STATUS_INFO(ref List<TypeDefine.W2CostumeInfo> costumeInfos)
        {
            m_costumeInfos = costumeInfos;
        }
        
        public PKT_HS2C_COSTUME_STATUS_INFO( ref PacketReader reader ) : this()
        {
            m_costumeInfos = new List<TypeDefine.W2CostumeInfo>();

            UInt16 costumeInfosSize = 0;
            // The count comes first; zero skips the loop, and each pass reads one W2CostumeInfo
            // through its own UnSerialize.
            reader.Read(out costumeInfosSize);
            for (UInt16 i = 0; i < costumeInfosSize; i++)
            {
                TypeDefine.W2CostumeInfo costumeInfo = new TypeDefine.W2CostumeInfo();
                costumeInfo.UnSerialize(ref reader);

                m_costumeInfos.Add(costumeInfo);
            }
	    }

        public void Serialize( ref PacketWriter ar ) 
        {
            // The UInt16 cast limits the list to 65535 entries for all of them to be written.
            UInt16 costumeInfosSize = (UInt16)m_costumeInfos.Count;
            ar.Write(costumeInfosSize);

            for (UInt16 i = 0; i < costumeInfosSize; i++)
            {
                TypeDefine.W2CostumeInfo costumeInfo = m_costumeInfos[(int)i];
                costumeInfo.Serialize(ref ar);
            }
        }
    }
    #endregion

    #region PKT_HS2C_GET_COSTUME_STATUS_INFO
    public class PKT_HS2C_GET_COSTUME_STATUS_INFO
    {
        /// <summary>
        /// Three members: SUCCESS 0, UNKNOWN_ERROR 1, DUPULICATE_PACKET 2.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR,
            DUPULICATE_PACKET,
        };
        public byte m_result;

        public PKT_HS2C_GET_COSTUME_STATUS_INFO()
        {
        }

        public PKT_HS2C_GET_COSTUME_STATUS_INFO(ref byte result)
        {
            m_result = result;
        }

        public PKT_HS2C_GET_COSTUME_STATUS_INFO( ref PacketReader reader ) : this()
        {
		    reader.Read( out m_result );
	    }

        public void Serialize( ref PacketWriter ar ) 
        {
            ar.Write( m_result );
        }
    }
    #endregion

    #region PKT_C2HS_EQUIP_MERCENARY
    public class PKT_C2HS_EQUIP_MERCENARY
    {
        public uint m_taskId;
        /// <summary>
        /// ulong is UInt64, so the id is written as 64 bits between the task id and the slot.
        /// </summary>
        public ulong m_mercenaryID;
        /// <summary>
        /// The slot is a signed 32-bit value and is not range-checked here.
        /// </summary>
        public int m_equipSlot;

        public PKT_C2HS_EQUIP_MERCENARY()
        {
        }

        public PKT_C2HS_EQUIP_MERCENARY(ref uint taskId, ref ulong mercenaryID, ref int equipSlot)
        {
            m_taskId = taskId;
            m_mercenaryID = mercenaryID;
            m_equipSlot = equipSlot;
            
        }

        public PKT_C2HS_EQUIP_MERCENARY(ref PacketReader reader)
            : this()
        {
            reader.Read(out m_taskId);
            reader.Read(out m_mercenaryID);
            reader.Read(out m_equipSlot);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_taskId);
            ar.Write(m_mercenaryID);
            ar.Write(m_equipSlot);
        }
    }
    #endregion

    #region PKT_HS2C_EQUIP_MERCENARY
    public class PKT_HS2C_EQUIP_MERCENARY
    {
        /// <summary>
        /// Byte-backed, values 0 to 2.
        /// </summary>
        public enum Result : byte
        {
            SUCCESS = 0,
            UNKNOWN_ERROR,
            DUPULICATE_PACKET
        };
        public byte m_result;
        /// <summary>
        /// The reply has the same mercenary id and slot fields as the request, placed after the
        /// result byte.
        /// </summary>
        public ulong m_mercenaryID;
        public int m_equipSlot;

        public PKT_HS2C_EQUIP_MERCENARY()
        {
        }

        public PKT_HS2C_EQUIP_MERCENARY(ref byte result, ref ulong mercenaryID, ref int equipSlot)
        {
            m_result = result;
            m_mercenaryID = mercenaryID;
            m_equipSlot = equipSlot;

        }

        public PKT_HS2C_EQUIP_MERCENARY(ref PacketReader reader)
            : this()
        {
            // Reads result, mercenary id and slot in the order Serialize writes them.
            reader.Read(out m_result);
            reader.Read(out m_mercenaryID);
            reader.Read(out m_equipSlot);
        }

        public void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_result);
            ar.Write(m_mercenaryID);
            ar.Write(m_equipSlot);
        }
    }
    #endregion
}
