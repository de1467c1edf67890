/// <summary>
/// 연합 보스에서 사용할 몬스터 등급, hp값을 가진 데이터이다.
/// </summary>
public class KBalanceMonData {

    /// <summary>
    /// 몬스터의 등급 
    /// </summary>
    public int m_grade;

    /// <summary>
    /// 몬스터 체력
    /// </summary>
    public int m_HP;

}
