/*
 * Groups four hero stat integers, kept encrypted in memory by ObscuredInt.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class KHeroStatus
{
    public ObscuredInt m_str;
    public ObscuredInt m_vit;
    public ObscuredInt m_dex;
    public ObscuredInt m_int;
}
