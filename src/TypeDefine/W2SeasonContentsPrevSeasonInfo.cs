using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// Previous season state: m_rewardFlag is 1 once the season reward was received.
/// </summary>
public class W2SeasonContentsPrevSeasonInfo
{
    public Int32 m_rewardFlag = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_rewardFlag);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_rewardFlag);
    }
}
}
