/*
 * Holds map data records and builds the playable map from zones. CreateEnvironment must run first,
 * because it makes the shared root that most build coroutines attach zones to and search for
 * lights. Those coroutines clear earlier zones, load one KAgentZone from zone data, shift it past
 * the previous zone when there is one, and rebuild pathfinding by scanning or by loading a saved
 * graph. m_agentZones keeps built zones in order, and Next walks m_currentZoneIndex through them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KLevelDungeonData 
{
    public int		m_index;
    public int		m_floor;
    public ulong	m_getExp;
    public int		m_clearUseHonor;
    public KLevelDungeonData()
    {
    }
};
public class KChallengeRewardData
{
    public int		m_index;
    public int		m_beginRank;
	public int		m_endRank;
    public List<int>	m_itemIndexs;
	public List<int>	m_itemCounts;
};
public class KTowerMopData
{
    public int		m_monIndex;
    public List<int>	m_buffIndexs;
};
public class KTowerRewardData
{
    public int		m_index;
	public int		m_beginRank;
	public int		m_endRank;
    public List<int>	m_itemIndexs;
	public List<int>	m_itemCounts;
};
public class KTowerData
{
    public int		m_floor;
    public eITEM_TYPE	m_itemType;
	public eITEM_CLASS	m_itemClass;
    public int		m_itemIndex;
    public int		m_itemCount;
    public int		m_level;
    public int		m_health;
    public int		m_attack;
    public int		m_defense;
    public int		m_addBossCount;
    public int		m_addBossBuffCount;
    public int		m_minionCount;
    public int		m_bossIndex;
}
/// <summary>
/// In SetMonsterIndexs, m_monsterIndexs must be non-null, while the two boss lists may be null.
/// m_bonusBossIndexs is added only while the champion's cleared floor is below its current floor.
/// </summary>
public class KMapData
{
    public int		m_floor;
    public int		m_count;
    public int		m_bossCount;
    public List<int>	m_monsterIndexs;
	public List<int>	m_bossIndexs;
	public List<int>	m_bonusBossIndexs;
    public bool m_existData;
}
public class KClimbingRewardData
{
    public int	        m_rewardIndex;
    public int		m_checkFloor;
    public int		m_conditionFloor;
	public eITEM_TYPE	m_itemType;
	public eITEM_CLASS	m_itemClass;
    public int		m_itemIndex;
    public int		m_itemCount;
}


public class KMapManager : KMonoSingletonGeneratable<KMapManager>
{
    /// <summary>
    /// Destroyed by Clear together with the root's children.
    /// </summary>
    List<GameObject> m_goPaths = new List<GameObject>();
    GameObject m_goAstar;
    GameObject m_goRootBG;
    GameObject m_goGround;

    GameObject m_goLight;
    Light m_light;
    

    /// <summary>
    /// Index into m_agentZones of the zone in play. Next advances it and Clear resets it to 0.
    /// </summary>
    int m_currentZoneIndex = 0;
    /// <summary>
    /// Most recently built zone. m_prevZone holds the zone built before it for placement, and Clear
    /// leaves m_prevZone as it is.
    /// </summary>
    KAgentZone m_curZone;
    KAgentZone m_prevZone;

    const int ZONE_TYPE_COUNT = 1;
    const int ZONE_MAX_COUNT = 1;

    List<KAgentZone> m_agentZones = new List<KAgentZone>();

    /// <summary>
    /// Zone built by CreateZoneEx and replayed by Reset. It is kept out of m_agentZones, so Clear
    /// does not destroy it.
    /// </summary>
    private KAgentZone m_agentZone;

    public GameObject Root
    {
        get
        {
            return m_goRootBG;
        }
    }

    public bool Init()
    {
        return true;
    }

    public void Tick()
    {

    }

    /// <summary>
    /// Destroys the root's children, the path objects and the tracked zones, then empties the list
    /// and resets the index. Before CreateEnvironment has made the root it returns at once and
    /// leaves the list and index unchanged.
    /// </summary>
    public void Clear()
    {
        if(null == m_goRootBG)
        {
            return;
        }

        Transform tm = m_goRootBG.transform;
        NGUITools.DestroyChildren(tm);

        for(int i = 0; i < m_goPaths.Count; ++i)
        {
            GameObject go = m_goPaths[i];
            NGUITools.Destroy(go);
        }

        for(int i = 0; i < m_agentZones.Count; ++i)
        {
            KAgentZone agent = m_agentZones[i];
            NGUITools.Destroy(agent);
        }

        m_agentZones.Clear();
        m_currentZoneIndex = 0;
    }

    
	/// <summary>
	/// This and the next two getters find a named object under the root and need it to exist, since
	/// the result is dereferenced directly.
	/// </summary>
	public Transform GetBallonTransform()
	{
		GameObject go = KUtil.FindGameObjectByName(m_goRootBG, "champion", true);
		return go.transform;
	}
    

    public Transform GetPetTransform(int index)
    {
        GameObject go = KUtil.FindGameObjectByName(m_goRootBG, KString.Format("pet_{0}", index), true);
        return go.transform;
    }
    
    public Transform GetPortalTransform()
    {
        GameObject go = KUtil.FindGameObjectByName(m_goRootBG, "portal", true);
        return go.transform;
    }
    
    /// <summary>
    /// Places one hallway mesh under the root, turned -10 degrees about Y, then yields four frames
    /// before ending.
    /// </summary>
    public IEnumerator CoCreateTown()
    {
        KResourceManager resourceM = KResourceManager.Instance;
        GameObject go = resourceM.GetClone("bg/meshs/Hallway_Portal_16_A");
        KUtil.AttachNode(m_goRootBG, go);
        go.transform.localRotation = Quaternion.Euler(new Vector3(0.0f, -10.0f, 0.0f));
        
        yield return null;
        yield return null;
        yield return null;
        yield return null;
    }

    /// <summary>
    /// Builds a standalone zone from fixed zone data, outside the root and m_agentZones, and waits
    /// for its CoFx before storing it for Reset.
    /// </summary>
    public IEnumerator CreateZoneEx()
    {
        GameObject go = new GameObject("zone");

        KAgentZone agent = go.AddComponent<KAgentZone>();
        agent.Load("bg/zone_datas/10001", true);
        agent.CreateZone();

        yield return StartCoroutine(agent.CoFx());

        m_agentZone = agent;
        yield return null;
    }

	/// <summary>
	/// Replays the stored zone's CoFx with Time.timeScale at 0, so scaled-time updates halt
	/// meanwhile, then sets 1, not the earlier value. Before CreateZoneEx has finished it does
	/// nothing.
	/// </summary>
	public IEnumerator Reset()
	{
		if(null == m_agentZone)
		{
			yield break;
		}

		Time.timeScale = 0;
		yield return m_agentZone.CoFx();
		Time.timeScale = 1;
	}

    /// <summary>
    /// One zone with its monster count overridden to 1 after CoCreateZone set it.
    /// </summary>
    public IEnumerator CoCreateGuildDungeon()
    {
        Clear();

        int mapIndex = 900002;
        yield return StartCoroutine(CoCreateZone(mapIndex));
        
        KAgentZone az = GetCurrentAgentZone();
        az.SetMonsterCount(1);

        if(null != m_prevZone)
        {
            // The Z offset is the previous zone's Z plus the absolute GetDistU of the previous
            // zone and GetDistB of this one, plus 8. For example, Z 0, GetDistU -20 and GetDistB
            // 15 give 0+20+15+8 = 43.
            float dist = m_prevZone.transform.position.z + Mathf.Abs(m_prevZone.GetDistU()) + Mathf.Abs(m_curZone.GetDistB()) + 8.0f;

            Transform tm = m_curZone.gameObject.transform;
            GameObject goStart = m_prevZone.GetEndGate();
            GameObject goEnd = m_curZone.GetStartGate();
            
            // The zone rises by end-gate height minus start-gate height, e.g. an end gate at y 3
            // and a start gate at y 1 lift it by 2.
            float height = goStart.transform.position.y - goEnd.transform.position.y;
            tm.position = new Vector3(tm.position.x, tm.position.y + height, tm.position.z + dist);
        }
        
        m_prevZone = m_curZone;
        
        AstarPath.active.Scan();
        yield return null;
    }

    /// <summary>
    /// Same placement as CoCreateGuildDungeon, with 200 monsters and the map index written to
    /// KIOSystem.CurrentMap first.
    /// </summary>
    public IEnumerator CoCraeteDragonWorld()
	{
		Clear();
        
        int mapIndex = 700004;
        KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentMap = mapIndex;
		yield return StartCoroutine(CoCreateZone(mapIndex));
        
        KAgentZone az = GetCurrentAgentZone();
		az.SetMonsterCount(200);

        if(null != m_prevZone)
        {
            float dist = m_prevZone.transform.position.z + Mathf.Abs(m_prevZone.GetDistU()) + Mathf.Abs(m_curZone.GetDistB()) + 8.0f;

            Transform tm = m_curZone.gameObject.transform;
            GameObject goStart = m_prevZone.GetEndGate();
            GameObject goEnd = m_curZone.GetStartGate();
            
            float height = goStart.transform.position.y - goEnd.transform.position.y;
            tm.position = new Vector3(tm.position.x, tm.position.y + height, tm.position.z + dist);
        }

        m_prevZone = m_curZone;

        AstarPath.active.Scan();
		yield return null;
    }

    /// <summary>
    /// Builds one zone with no placement step and no monster override.
    /// </summary>
    public IEnumerator CoCreateArena()
    {
        Clear();
        
        int index = 999;
        KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentMap = index;
        yield return StartCoroutine(CoCreateZone(index));
        
        m_prevZone = m_curZone;
        
        AstarPath.active.Scan();
        yield return null;
    }

    /// <summary>
    /// Keeps the monster count that CoCreateZone took from TalreLorManager.
    /// </summary>
    public IEnumerator CoCreateTower()
	{
		Clear();

        int towerIndex = 900001;
        KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentMap = towerIndex;
		yield return StartCoroutine(CoCreateZone(towerIndex));

        if(null != m_prevZone)
        {
            float dist = m_prevZone.transform.position.z + Mathf.Abs(m_prevZone.GetDistU()) + Mathf.Abs(m_curZone.GetDistB()) + 8.0f;

            Transform tm = m_curZone.gameObject.transform;
            GameObject goStart = m_prevZone.GetEndGate();
            GameObject goEnd = m_curZone.GetStartGate();

            float height = goStart.transform.position.y - goEnd.transform.position.y;
            tm.position = new Vector3(tm.position.x, tm.position.y + height, tm.position.z + dist);
        }

        m_prevZone = m_curZone;

        AstarPath.active.Scan();
		yield return null;
    }

    /// <summary>
    /// Uses the two-argument CoCreateZone, so the zone object is named zone_0 and the data path
    /// gets a d prefix.
    /// </summary>
    public IEnumerator CoCreateLevelDungeon()
    {
        Clear();
        
        int mapIndex = 222;
        KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentMap = mapIndex;
        yield return StartCoroutine(CoCreateZone(0, mapIndex));
        
        m_prevZone = m_curZone;
        
        AstarPath.active.Scan();
        yield return null;
    }

    /// <summary>
    /// Waits two extra frames after placement before scanning, and leaves CurrentMap unchanged.
    /// </summary>
    public IEnumerator CoCreateTestMap()
    {
        Clear();
        
        int mapIndex = 103;
        yield return StartCoroutine(CoCreateZone(0, mapIndex));

        if(null != m_prevZone)
        {
            float dist = m_prevZone.transform.position.z + Mathf.Abs(m_prevZone.GetDistU()) + Mathf.Abs(m_curZone.GetDistB()) + 8.0f;
            
            Transform tm = m_curZone.gameObject.transform;
            GameObject goStart = m_prevZone.GetEndGate();
            GameObject goEnd = m_curZone.GetStartGate();
            
            float height = goStart.transform.position.y - goEnd.transform.position.y;
            tm.position = new Vector3(tm.position.x, tm.position.y + height, tm.position.z + dist);
        }

        m_prevZone = m_curZone;
        yield return null;
        yield return null;
        
        AstarPath.active.Scan();
        yield return null;
    }
    
    /// <summary>
    /// Picks a random dungeon map and loads its saved pathfinding graph instead of scanning.
    /// </summary>
    public IEnumerator CoCreateDugeon()
    {
        Clear();

		int mapIndex = 1;
        if(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.IsHeavenlyDungeon())
        {
            // Integer Random.Range excludes the maximum, so this picks 2001 to 2003 and the other
            // branch picks 1 to 10.
            mapIndex = Random.Range(2001, 2004);
        }
        else
        {
            mapIndex = Random.Range(1, 11);
        }
        KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentMap = mapIndex;
        yield return StartCoroutine(CoCreateZone(0, mapIndex));

        if(null != m_prevZone)
        {
            float dist = m_prevZone.transform.position.z + Mathf.Abs(m_prevZone.GetDistU()) + Mathf.Abs(m_curZone.GetDistB()) + 8.0f;
            
            Transform tm = m_curZone.gameObject.transform;
            GameObject goStart = m_prevZone.GetEndGate();
            GameObject goEnd = m_curZone.GetStartGate();
            
            float height = goStart.transform.position.y - goEnd.transform.position.y;
            tm.position = new Vector3(tm.position.x, tm.position.y + height, tm.position.z + dist);
        }
        
        m_prevZone = m_curZone;
        yield return null;
        yield return null;

        LoadGraph(mapIndex);
        yield return null;
    }

    /// <summary>
    /// Loads the TextAsset for mapIdx from Resources and replaces the active pathfinding graphs
    /// with its bytes. The asset must exist, because a failed load leaves asset null and
    /// asset.bytes throws.
    /// </summary>
    void LoadGraph(int mapIdx)
    {
        string file = KString.Format("bg/graphs/{0}", mapIdx);
        TextAsset asset = Resources.Load(file) as TextAsset;

        AstarPath.active.data.DeserializeGraphs(asset.bytes);
    }

    /// <summary>
    /// Creates a zone object named after mapIndex, loads and builds its zone data, and makes it
    /// current with the enemy count from TalreLorManager. It is placed at the origin under the root
    /// and appended to m_agentZones, keeping the list in build order. Every enabled Light under the
    /// root is then switched off. The directional light from CreateEnvironment is not under the
    /// root and stays on.
    /// </summary>
    public IEnumerator CoCreateZone(int mapIndex)
    {
		GameObject go = new GameObject(KString.Format("zone_{0}", mapIndex));
		KAgentZone agent = go.AddComponent<KAgentZone>();

		agent.Load(KString.Format("bg/zone_datas/{0}", mapIndex), true);
		agent.CreateZone();

		m_curZone = agent;
		m_curZone.SetMonsterCount(KMonoSingletonGeneratable<TalreLorManager>.Instance.GetEnemeyCount());

		int r = Random.Range(0, 2);
		m_curZone.m_reverse = false;

		go.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		// The root must already exist, since the light search below calls into it directly.
		KUtil.AttachNode(m_goRootBG, go);
		m_agentZones.Add(agent);

        Light[] lights = m_goRootBG.GetComponentsInChildren<Light>();
        if(null != lights)
        {
            for(int i = 0; i < lights.Length; ++i)
            {
                lights[i].enabled = false;
            }
        }

        yield return null;
	}

    /// <summary>
    /// Same as the one-argument version, except that the name comes from ID and the path puts d
    /// before index. For example, ID 0 and index 103 give an object zone_0 loading
    /// bg/zone_datas/d103.
    /// </summary>
    public IEnumerator CoCreateZone(int ID, int index)
    {
        GameObject go = new GameObject(KString.Format("zone_{0}", ID));
        KAgentZone agent = go.AddComponent<KAgentZone>();

        agent.Load(KString.Format("bg/zone_datas/d{0}", index), true);
        agent.CreateZone();

        m_curZone = agent;
        m_curZone.SetMonsterCount(KMonoSingletonGeneratable<TalreLorManager>.Instance.GetEnemeyCount());

        int r = Random.Range(0, 2);
        m_curZone.m_reverse = false;

        go.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
        KUtil.AttachNode(m_goRootBG, go);
        m_agentZones.Add(agent);

        Light[] lights = m_goRootBG.GetComponentsInChildren<Light>();
        if(null != lights)
        {
            for(int i = 0; i < lights.Length; ++i)
            {
                lights[i].enabled = false;
            }
        }

        yield return null;
    }

    public void InitAgentZone()
    {
    }

    /// <summary>
    /// Needs at least one zone, since an empty list gives index -1 and the indexer throws.
    /// </summary>
    public KAgentZone GetLastAgentZone()
    {
        return m_agentZones[m_agentZones.Count-1];
    }

    /// <summary>
    /// Null when no zones are built or Next has moved past the last one.
    /// </summary>
    public KAgentZone GetCurrentAgentZone()
    {
        if(m_currentZoneIndex >= m_agentZones.Count)
        {
            return null;
        }

        return m_agentZones[m_currentZoneIndex];
    }

    /// <summary>
    /// Needs a current zone, because a null result is dereferenced.
    /// </summary>
    public bool IsBossAppearDungon()
    {
        KAgentZone az = GetCurrentAgentZone();
        if(0 < az.GetBossCount())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Adds monster and boss indices to every built zone in the same way as SetMonsterIndexs.
    /// </summary>
    public void SetMonsterIndexs2(KMapData data)
    {
        for (int i = 0; i < m_agentZones.Count; i++)
        {
            KAgentZone azTemp = m_agentZones[i];

            for (int j = 0; j < data.m_monsterIndexs.Count; j++)
            {
                azTemp.AddMonsterIndex(data.m_monsterIndexs[j]);
            }

            if (null != data.m_bossIndexs)
            {
                for (int j = 0; j < data.m_bossIndexs.Count; j++)
                {
                    azTemp.AddBossMonsterIndex(data.m_bossIndexs[j]);
                }
            }

            if (KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber)
            {
                if (null != data.m_bonusBossIndexs)
                {
                    for (int j = 0; j < data.m_bonusBossIndexs.Count; j++)
                    {
                        azTemp.AddBossMonsterIndex(data.m_bonusBossIndexs[j]);
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// Appends the data's monster indices to every built zone, then its boss indices, then its
	/// bonus boss indices only when the cleared floor is below the current floor. For example,
	/// cleared 4 and current 5 add them, but cleared 5 and current 5 do not. Earlier indices are
	/// not cleared first.
	/// </summary>
	public void SetMonsterIndexs(KMapData data)
	{
		for(int i = 0; i < m_agentZones.Count; i++)
		{
			KAgentZone azTemp = m_agentZones[i];
            
            for(int j = 0; j < data.m_monsterIndexs.Count; j++)
            {
                azTemp.AddMonsterIndex(data.m_monsterIndexs[j]);
            }
            
			if(null != data.m_bossIndexs)
			{
                for(int j = 0; j < data.m_bossIndexs.Count; j++)
                {
                    azTemp.AddBossMonsterIndex(data.m_bossIndexs[j]);
                }
			}
            
  
            if(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_clearFloorNumber < KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber)
            {
    			if(null != data.m_bonusBossIndexs)
    			{
                    for(int j = 0; j < data.m_bonusBossIndexs.Count; j++)
                    {
                        azTemp.AddBossMonsterIndex(data.m_bonusBossIndexs[j]);
                    }
    			}
            }
		}
	}

    /// <summary>
    /// Peeks at the zone after the current one without moving the index. Returns null when the
    /// current zone is the last.
    /// </summary>
    public KAgentZone GetNextAgentZone()
    {
        int i = m_currentZoneIndex + 1;
        if(i >= m_agentZones.Count)
            return null;

        return m_agentZones[i];
    }

    /// <summary>
    /// Advances the index and starts generation and monster creation in the new zone. Past the end
    /// the index still grows and nothing starts.
    /// </summary>
    public void Next()
    {
        m_currentZoneIndex++;

        KAgentZone az = GetCurrentAgentZone();
        if (null != az)
        {
            az.ActiveGenerate();
            StartCoroutine(az.CreateMonsters());
        }
    }

    
    /// <summary>
    /// Each piece is made only if it is missing: the directional light, the root with a cloned
    /// pathfinding prefab, and a water ground 10 units down when visibleGround is true. Repeated
    /// calls reuse them, and passing false later keeps an existing ground.
    /// </summary>
    public IEnumerator CreateEnvironment(bool visibleGround = true)
    {
        if(null == m_goLight)
        {
            m_goLight = new GameObject("light");
            m_light = m_goLight.AddComponent<Light>();
            m_light.type = LightType.Directional;
            // Rotating 50 degrees about X points the light downward at that angle.
            m_light.transform.rotation = Quaternion.AngleAxis(50.0f, new Vector3(1.0f, 0.0f, 0.0f));
        }

        if(null == m_goRootBG)
        {
            m_goRootBG = new GameObject("root bg");
            m_goAstar = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("bg/Astar");
        }

        if(visibleGround && null == m_goGround)
        {
        	m_goGround = KMonoSingletonGeneratable<KResourceManager>.Instance.GetCloneResource("bg/ground/ground_water");
			m_goGround.transform.position = new Vector3(0.0f, -10.0f, 0.0f);
        }

        yield return null;
    }
}
