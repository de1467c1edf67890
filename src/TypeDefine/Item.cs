/*
 * Holds the packet layouts for a shop's random-sale entry and for two kinds of item data. Each
 * Serialize writes its fields in a fixed order and the matching UnSerialize reads them back in
 * that same order. The subclasses run the base W2ItemData step first and then add their own fields
 * after it. Because of this, writer and reader must change together.
 */
using GAME_STAT_TYPE = System.Int32;
using STAT_VALUE_TYPE = System.UInt64;
using ITEM_COUNT_TYPE = System.Int32;
using ITEM_INVEN_SLOT_TYPE = System.Int32;
using ITEM_INVEN_SLOT_COUNT_TYPE = System.Int32;
using WEAPON_ATTACK_TYPE = System.Int32;
using ITEM_OPTION_TYPE = System.Int32;
using ITEM_TYPE = System.Int32;
using INDEX_TYPE = System.Int32;
using PVARIATION_TYPE = System.Int32;
using UnityEngine;
using STAT_TYPE = System.Int32;
using PelveVio;
using INCANTATION_TYPE = System.Int32;

namespace TypeDefine
{
    public class W2SellingRandomItem
    {
        public uint m_idx;                          // 판매중인 아템의 인덱스
        public ITEM_TYPE m_randomSlotType;          // 판매중인 공간의  무엇
        public byte m_priceType;                        // 판매타입
        public int m_price;                                 // 가격
        
        /// <summary>
        /// Goes with m_priceitemCount below to describe an item-based price, stored next to the
        /// plain m_price.
        /// </summary>
        public int m_priceitemIndex;              // 가격이 되는 아이템
        public int m_priceitemCount;                // 가격이 되는 아이템의 개수

        public W2SellingRandomItem() { }
        /// <summary>
        /// The fields are written positionally with no tags, so this order and each field's type
        /// must match UnSerialize exactly. For example, m_priceType goes out as a single byte.
        /// </summary>
        public virtual void Serialize(ref PacketWriter ar)
        {
            ar.Write(m_idx);
            ar.Write(m_randomSlotType);
            ar.Write(m_priceType);
            ar.Write(m_price);
            ar.Write(m_priceitemIndex);
            ar.Write(m_priceitemCount);
        }
        public virtual void UnSerialize(ref PacketReader reader)
        {
            reader.Read(out m_idx);
            reader.Read(out m_randomSlotType);
            reader.Read(out m_priceType);
            reader.Read(out m_price);
            reader.Read(out m_priceitemIndex);
            reader.Read(out m_priceitemCount);
        }
    }

    public class W2SoulStoneData : W2ItemData
    {
        public INDEX_TYPE m_mercenaryIndex;
        public W2SoulStoneData() { }
        public override void Serialize(ref PacketWriter ar)
        {
            // Base item fields go first and the mercenary index is appended after them.
            // UnSerialize mirrors this by reading the base fields before m_mercenaryIndex.
            base.Serialize(ref ar);
            ar.Write(m_mercenaryIndex);
        }
        public override void UnSerialize(ref PacketReader reader)
        {
            base.UnSerialize(ref reader);
            reader.Read(out m_mercenaryIndex);
        }
    }

    public class W2WeaponData : W2ItemData
    {
        public float m_ATK;
        public PVARIATION_TYPE m_PvariationMin;
        public PVARIATION_TYPE m_PvariationMax;
        public W2WeaponData() { }
        public override void Serialize(ref PacketWriter ar)
        {
            base.Serialize(ref ar);
            
            // Writes the float attack and then the variation range after the base fields.
            // Reordering here without matching the reads in UnSerialize would shift every later
            // value.
            ar.Write(m_ATK);           
            ar.Write(m_PvariationMin);
            ar.Write(m_PvariationMax);
        }
        public override void UnSerialize(ref PacketReader reader)
        {
            base.UnSerialize(ref reader);
            
            reader.Read(out m_ATK);          
            reader.Read(out m_PvariationMin);
            reader.Read(out m_PvariationMax);
        }        
    }
}
