/*
 * Carries one package shop entry across a packet. Serialize writes its twelve fields in
 * declaration order, and UnSerialize reads them back into the same fields in exactly that order.
 * Nothing is checked or converted on the way, so a level range with min above max, or a negative
 * price, passes through as sent. Both methods and the peer's layout must change together.
 */
using System;
using PelveVio;

namespace TypeDefine {
/// <summary>
/// One package shop entry: selling state, group, level and floor limits, price and bonus.
/// </summary>
public class W2SellingPackageData
{
    public UInt32 m_idx = 0;
    public Int32 m_selling = 0;
    public Int32 m_PackageGroupID = 0;
    public Int32 m_BuyHeroLevelMin = 0;
    public Int32 m_BuyHeroLevelMax = 0;
    public Int32 m_BuyFloorLevelMin = 0;
    public Int32 m_BuyFloorLevelMax = 0;
    public Byte m_priceType = 0;
    public Int32 m_price = 0;
    public UInt32 m_bonusIndex = 0;
    public Int32 m_bonusCount = 0;
    public Int32 m_dupulicateBuy = 0;

    public virtual void Serialize(ref PacketWriter ar)
    {
        ar.Write(m_idx);
        ar.Write(m_selling);
        ar.Write(m_PackageGroupID);
        ar.Write(m_BuyHeroLevelMin);
        ar.Write(m_BuyHeroLevelMax);
        ar.Write(m_BuyFloorLevelMin);
        ar.Write(m_BuyFloorLevelMax);
        ar.Write(m_priceType);
        ar.Write(m_price);
        ar.Write(m_bonusIndex);
        ar.Write(m_bonusCount);
        ar.Write(m_dupulicateBuy);
    }

    /// <summary>
    /// Every field is overwritten here, so the zero defaults matter only for an object that is
    /// never unserialized.
    /// </summary>
    public virtual void UnSerialize(ref PacketReader reader)
    {
        reader.Read(out m_idx);
        reader.Read(out m_selling);
        reader.Read(out m_PackageGroupID);
        reader.Read(out m_BuyHeroLevelMin);
        reader.Read(out m_BuyHeroLevelMax);
        reader.Read(out m_BuyFloorLevelMin);
        reader.Read(out m_BuyFloorLevelMax);
        reader.Read(out m_priceType);
        reader.Read(out m_price);
        reader.Read(out m_bonusIndex);
        reader.Read(out m_bonusCount);
        reader.Read(out m_dupulicateBuy);
    }
}
}
