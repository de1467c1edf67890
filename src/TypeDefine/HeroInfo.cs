/*
 * Defines a hero record and the three small blocks it embeds: base stats, floor progress and
 * mastery values. Each class streams its own fields in declaration order through Serialize and
 * UnSerialize. HeroInfo writes its scalars, then hands the stream to the stats, world and enchant
 * blocks in that order, and ends with m_W2Lawmaker. Its UnSerialize follows the same path and
 * fills the embedded instances in place.
 */
using System;
using PelveVio;

//****************************************************
// Generation Date : 2016-10-17
//****************************************************
namespace TypeDefine {
    /// <summary>
    /// Four stat values, streamed as four Int32 in declaration order.
    /// </summary>
    public class HeroStatus
    {
	    public Int32	m_str			= 0;
	    public Int32	m_vit			= 0;
	    public Int32	m_dex			= 0;
	    public Int32	m_int			= 0;

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_str);
		    ar.Write(m_vit);
		    ar.Write(m_dex);
		    ar.Write(m_int);
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_str);
		    reader.Read(out m_vit);
		    reader.Read(out m_dex);
		    reader.Read(out m_int);
	    }
    }
    /// <summary>
    /// Floor progress, written as portal floor, then current floor, then top floor.
    /// </summary>
    public class HeroWorldInfo
    {
	    public Int32	m_portalFloor	= 0;
	    public Int32	m_currentFloor	= 0;
	    public Int32	m_topFloor		= 0;

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_portalFloor);
		    ar.Write(m_currentFloor);
		    ar.Write(m_topFloor);
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_portalFloor);
		    reader.Read(out m_currentFloor);
		    reader.Read(out m_topFloor);
	    }
    }
    /// <summary>
    /// Three mastery values, sent in declaration order.
    /// </summary>
    public class W2HeroEnchantInfo
    {
	    public Int32	m_weaponMastery			= 0;
	    public Int32	m_armorMastery			= 0;
	    public Int32	m_accessoryMastery		= 0;

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_weaponMastery);
		    ar.Write(m_armorMastery);
		    ar.Write(m_accessoryMastery);
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_weaponMastery);
		    reader.Read(out m_armorMastery);
		    reader.Read(out m_accessoryMastery);
	    }
    }
    public class HeroInfo
    {
	    public UInt64	m_heroId					= 0;
	    public UInt64	m_accountId					= 0;
	    public UInt32	m_heroIndex					= 0;
	    public Int64 	m_exp						= 0;
	    public Int32	m_travelBagSlotCount		= 0;
	    /// <summary>
	    /// Stored as a single byte on the wire, unlike the Int32 fields around it.
	    /// </summary>
	    public byte		m_isMain					= 0;
	    public Int32	m_heroLevel					= 0;
	    public Int32	m_statPoint					= 0;
	    public Int32	m_presetCount				= 0;
	    public Int32	m_selectedPresetIndex		= 0;
	    public Int32	m_selectedPvPPresetIndex1	= 0;
	    public Int32	m_selectedPvPPresetIndex2	= 0;
	    /// <summary>
	    /// The three embedded blocks are created with the hero and reused by UnSerialize, so they
	    /// must stay non-null.
	    /// </summary>
	    public HeroStatus m_statusInfo		= new HeroStatus();
	    public HeroWorldInfo m_worldInfo	= new HeroWorldInfo();
	    public W2HeroEnchantInfo m_enchantInfo	= new W2HeroEnchantInfo();
	    public Int32	m_W2Lawmaker				= 0;

	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_heroId);
		    ar.Write(m_accountId);
		    ar.Write(m_heroIndex);
		    ar.Write(m_exp);
		    ar.Write(m_travelBagSlotCount);
		    ar.Write(m_isMain);
		    ar.Write(m_heroLevel);
		    ar.Write(m_statPoint);
		    ar.Write(m_presetCount);
		    ar.Write(m_selectedPresetIndex);
		    ar.Write(m_selectedPvPPresetIndex1);
		    ar.Write(m_selectedPvPPresetIndex2);
		    // The nested blocks go after the PvP preset indexes and before m_W2Lawmaker, and the
		    // reader depends on this exact position.
		    m_statusInfo.Serialize(ref ar);
		    m_worldInfo.Serialize(ref ar);
		    m_enchantInfo.Serialize(ref ar);
		    ar.Write(m_W2Lawmaker);
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_heroId);
		    reader.Read(out m_accountId);
		    reader.Read(out m_heroIndex);
		    reader.Read(out m_exp);
		    reader.Read(out m_travelBagSlotCount);
		    reader.Read(out m_isMain);
		    reader.Read(out m_heroLevel);
		    reader.Read(out m_statPoint);
		    reader.Read(out m_presetCount);
		    reader.Read(out m_selectedPresetIndex);
		    reader.Read(out m_selectedPvPPresetIndex1);
		    reader.Read(out m_selectedPvPPresetIndex2);
		    // Each block reads into its existing instance, so the read creates no new objects.
		    m_statusInfo.UnSerialize(ref reader);
		    m_worldInfo.UnSerialize(ref reader);
		    m_enchantInfo.UnSerialize(ref reader);
		    reader.Read(out m_W2Lawmaker);
	    }

    }
    }
