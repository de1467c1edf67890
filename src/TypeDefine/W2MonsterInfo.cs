using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// One monster to spawn; m_monsterType is its grade (eUNIT_GRADE).
/// </summary>
public class W2MonsterInfo
{
    public Int32 m_monsterType = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_monsterType);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_monsterType);
    }
}
}
