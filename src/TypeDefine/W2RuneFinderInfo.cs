using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// The first finder of a runeword: runeword index, then the finder's nickname.
/// </summary>
public class W2RuneFinderInfo
{
    public Int32 m_buffIndex = 0;
    public String m_nickName = null;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_buffIndex);
        ar.Write(m_nickName);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_buffIndex);
        reader.Read(out m_nickName);
    }
}
}
