/*
 * Costume rows add no fields, so they stream exactly as W2ItemData does.
 */
using PelveVio;

//****************************************************
// Costume(코스튬) 테이블
// Generation Date : 2016-10-11
//****************************************************
namespace TypeDefine {
public class W2CostumeData : W2ItemData
{
}
}
