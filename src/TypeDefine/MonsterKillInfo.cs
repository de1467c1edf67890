/*
 * Counts monster kills by tier: normal, champion, epic and boss. Serialize and UnSerialize stream
 * the four Int32 counters in that order.
 */
using System;
using PelveVio;

//****************************************************
// Generation Date : 2016-01-06
//****************************************************
namespace TypeDefine {
    public class MonsterKillInfo
    {
	    public Int32	m_monsterKill				= 0;
	    public Int32	m_championMonsterKill		= 0;
	    public Int32	m_epicMonsterKill			= 0;
	    public Int32	m_bossMonsterKill			= 0;

	    /// <summary>
	    /// Reader and writer share this four-value order. Swapping two lines would swap the tiers
	    /// on the receiving side.
	    /// </summary>
	    public virtual void Serialize(ref PacketWriter ar) {
		    ar.Write(m_monsterKill);
		    ar.Write(m_championMonsterKill);
		    ar.Write(m_epicMonsterKill);
		    ar.Write(m_bossMonsterKill);
	    }

	    public virtual void UnSerialize(ref PacketReader reader) {
		    reader.Read(out m_monsterKill);
		    reader.Read(out m_championMonsterKill);
		    reader.Read(out m_epicMonsterKill);
		    reader.Read(out m_bossMonsterKill);
	    }
    }
}
