/*
 * Holds a member's guild link with point totals and dungeon participation values. Serialize and
 * UnSerialize stream the eight fields in declaration order.
 */
using System;
using PelveVio;

//****************************************************
// Generation Date : 2017-02-09
//****************************************************
namespace TypeDefine {
public class W2BaseGuildInfo
{
    public UInt64	m_guildId				= 0;
    public Int32	m_belongToGuild			= 0;
    /// <summary>
    /// The widths are mixed: Int64 here, UInt64 for the accumulated dungeon point and Int32 for the
    /// current one. Reader and writer must use the same type at each position.
    /// </summary>
    public Int64 	m_actionPoint			= 0;
    public UInt64	m_accumulateDungeonPoint= 0;
    public Int32	m_currentDungeonPoint	= 0;
    public UInt64	m_holyItemPoint			= 0;
    public UInt64	m_dungeonId				= 0;
    public Int32	m_dungeonJoinCount		= 0;

    public virtual void Serialize(ref PacketWriter ar) {
        ar.Write(m_guildId);
        ar.Write(m_belongToGuild);
        ar.Write(m_actionPoint);
        ar.Write(m_accumulateDungeonPoint);
        ar.Write(m_currentDungeonPoint);
        ar.Write(m_holyItemPoint);
        ar.Write(m_dungeonId);
        // The join count is the final value, so any new field appended after it must be appended
        // in UnSerialize too.
        ar.Write(m_dungeonJoinCount);
    }

    public virtual void UnSerialize(ref PacketReader reader) {
        reader.Read(out m_guildId);
        reader.Read(out m_belongToGuild);
        reader.Read(out m_actionPoint);
        reader.Read(out m_accumulateDungeonPoint);
        reader.Read(out m_currentDungeonPoint);
        reader.Read(out m_holyItemPoint);
        reader.Read(out m_dungeonId);
        reader.Read(out m_dungeonJoinCount);
    }
}
}
