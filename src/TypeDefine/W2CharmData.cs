using PelveVio;

//****************************************************
// 참 (스킬 증폭)
// Generation Date : 2016-10-11
//****************************************************
namespace TypeDefine {
/// <summary>
/// Wire layout is exactly the base item layout.
/// </summary>
public class W2CharmData : W2ItemData
{
}
}
