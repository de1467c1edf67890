/// <summary>
/// Data for one quest: type, target count, item filters, reward and floor/level conditions.
/// </summary>
public class KQuest
{
    public int m_index;
    public eQUEST_TYPE m_type;
    public int m_langIdx;
    public int m_tagetCount;
    public eITEM_TYPE m_itemType;
    public eITEM_CLASS m_itemClass;
    public int m_rewardItemIndex;
    public int m_rewardItemCount;
    public int m_conditionFloor;
    public int m_conditionLevel;
}
