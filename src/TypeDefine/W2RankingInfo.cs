using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// One ranking row: rank, nickname, hero level and point (the floor number in the dungeon ranking).
/// </summary>
public class W2RankingInfo
{
    public Int32 m_rank = 0;
    public String m_nickName = null;
    public Int32 m_heroLevel = 0;
    public Int32 m_point = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_rank);
        ar.Write(m_nickName);
        ar.Write(m_heroLevel);
        ar.Write(m_point);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_rank);
        reader.Read(out m_nickName);
        reader.Read(out m_heroLevel);
        reader.Read(out m_point);
    }
}
}
