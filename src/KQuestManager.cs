/// <summary>
/// Tracks the one active quest for the singleton. SetQuest loads the quest's data from KDataManager
/// and seeds a saved progress and a temporary progress with the same value. UpdataQuestProgress
/// then raises only the temporary counter for events matching the quest type, and refreshes the
/// quest window when one exists.
/// </summary>
public class KQuestManager : KMonoSingletonGeneratable<KQuestManager>
{
    private KQuest m_currentQuestData;
    private int m_currentQuestIndex;
    private int m_progress;
    private int m_tempProgress;

    public int CurrentQuestIndex
    {
        get { return m_currentQuestIndex; }
    }

    public int CurrentQuestProgress
    {
        get { return m_progress; }
    }

    public int CurrentQuestTempProgress
    {
        get { return m_tempProgress; }
    }

    public bool Init()
    {
        return true;
    }

    public void SetQuest(int index, int progress)
    {
        m_currentQuestIndex = index;
        m_progress = progress;
        m_tempProgress = progress;
        m_currentQuestData = KMonoSingletonGeneratable<KDataManager>.Instance.GetQuestData(index);
        if (m_currentQuestData == null)
        {
            return;
        }
        // Progress saved above the target is pulled down to it. Target 10 with progress 12 leaves
        // both counters at 10. Unknown quest data returns before this clamp.
        if (m_currentQuestData.m_tagetCount < m_progress)
        {
            m_progress = m_currentQuestData.m_tagetCount;
            m_tempProgress = m_currentQuestData.m_tagetCount;
        }
    }

    public void UpdataQuestProgress(eQUEST_TYPE type)
    {
        // With no quest data loaded, incoming events are ignored.
        if (m_currentQuestData == null)
        {
            return;
        }
        if (m_currentQuestData.m_type == type)
        {
            // No comparison against m_tagetCount here, so the temporary count can pass the target.
            m_tempProgress++;
            if (KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow)
            {
                KMonoSingletonGeneratable<KGUI>.Instance.QuestWindow.UpdateQuest();
            }
        }
    }
}
