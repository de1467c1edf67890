using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// Held count of one rune item; a count of 0 means the rune is gone.
/// </summary>
public class W2RuneElementInfo
{
    public Int32 m_runeIndex = 0;
    public Int32 m_itemCount = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_runeIndex);
        ar.Write(m_itemCount);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_runeIndex);
        reader.Read(out m_itemCount);
    }
}
}
