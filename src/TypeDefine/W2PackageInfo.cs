using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// Grow package state: package id and index, last received reward index and time, days since.
/// </summary>
public class W2PackageInfo
{
    public UInt64 m_packageID = 0;
    public Int32 m_packageIndex = 0;
    public Int32 m_receivedIndex = 0;
    public String m_lastRecvTime = null;
    public Int32 m_receivedDiffDay = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_packageID);
        ar.Write(m_packageIndex);
        ar.Write(m_receivedIndex);
        ar.Write(m_lastRecvTime);
        ar.Write(m_receivedDiffDay);
    }

    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_packageID);
        reader.Read(out m_packageIndex);
        reader.Read(out m_receivedIndex);
        reader.Read(out m_lastRecvTime);
        reader.Read(out m_receivedDiffDay);
    }
}
}
