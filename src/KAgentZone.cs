/*
 * Holds one map zone: it reads and writes the zone's binary layout file, builds the zone's scene
 * objects from that data, and spawns the champion, pets and monsters into it. Load (or the Add*
 * methods) fills the tile, object and spot data lists. CreateZone then turns these into cloned
 * geometry plus "gate" and "gen" marker objects, and every spawn coroutine and gate lookup depends
 * on those markers. Monster spawning shares m_monsterCount and m_goGens across calls. Each call
 * consumes the first gen point, so repeated calls walk the gen points in order until the last one
 * also places the bosses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using TypeDefine;

public class KAgentZone : MonoBehaviour {

	/// <summary>
	/// Written after the header by Save; Load rejects any file whose stored version is greater than
	/// this.
	/// </summary>
	private const int VERSION = 1;
	/// <summary>
	/// Magic bytes at the start of the file, encoded with Encoding.Default; Load compares the same
	/// number of leading bytes against it.
	/// </summary>
	private const string HEADER = "ZONE";
	/// <summary>
	/// Tile and object placement records, filled by Load or by AddTileData/AddObjectData and
	/// consumed by CreateZone.
	/// </summary>
	public List<KMapObjectData> m_tileDatas = new List<KMapObjectData>();

	public List<KMapObjectData> m_objectDatas = new List<KMapObjectData>();
    
	/// <summary>
	/// Distances along local Z for the "U" and "B" marker children made in CreateZone;
	/// GetDistU/GetDistB swap them when the zone is reversed.
	/// </summary>
	public float m_distU = 0.0f;
	public float m_distB = 0.0f;
	/// <summary>
	/// When set, start and end gates, start and end spots, and the U/B distances are all read in
	/// swapped order.
	/// </summary>
	public bool m_reverse = false;
	public bool m_active = false;

	public eZONE_STATE m_state = eZONE_STATE.NONE;

	/// <summary>
	/// Clones made by CreateZone from m_tileDatas and m_objectDatas; SetVisible, InitMapObject and
	/// CoFx act on them.
	/// </summary>
	public List<GameObject> m_goTiles = new List<GameObject>();
	public List<GameObject> m_goObjects = new List<GameObject>();
	public List<GameObject> m_goCreateTiles = new List<GameObject>();
	public List<GameObject> m_goCreateObjects = new List<GameObject>();

	/// <summary>
	/// m_spotDatas keeps every spot in load order and is what Save writes; AddSpotData also files
	/// each spot into m_gateSpots or m_monsterSpots by type.
	/// </summary>
	public List<KSpotData> m_spotDatas = new List<KSpotData> ();
	public List<KSpotData> m_gateSpots = new List<KSpotData> ();
	public List<KSpotData> m_monsterSpots = new List<KSpotData> ();
    
	/// <summary>
	/// Gate and gen marker objects built by CreateZone from the gate and monster spot lists, in the
	/// same order as those lists.
	/// </summary>
	public List<GameObject> m_goGates = new List<GameObject> ();
	/// <summary>
	/// Monsters still to be spawned or alive in this zone; spawn coroutines subtract what they
	/// create, and IsClear treats any value below 1 as cleared.
	/// </summary>
	public int m_monsterCount = 0;
	public List<GameObject> m_goGens = new List<GameObject> ();
	public int m_currentSpotIndex = 0;
    
	/// <summary>
	/// Extra path objects registered through AddPath; they are shown, hidden and initialised
	/// together with the tiles.
	/// </summary>
	public List<GameObject> m_goPaths = new List<GameObject> ();

    /// <summary>
    /// Unit indices for ordinary monsters and for bosses; spawning picks from the first list and
    /// places every entry of the second at the last gen point.
    /// </summary>
    public List<int> m_monsterIndexs = new List<int>();
	public List<int> m_bossMonsterIndexs = new List<int>();


	/// <summary>
	/// Stored in the file as a length-prefixed string; Load skips it when isLoadImage is false.
	/// </summary>
	public string m_minimapImagePath;

	/// <summary>
	/// Also true for negative counts, which can occur when a spawn routine subtracts a fixed batch
	/// size.
	/// </summary>
	public bool IsClear() {
		if( m_monsterCount < 1 )
			return true;

		return false;
	}

	public int GetBossCount() {
		return m_bossMonsterIndexs.Count;
	}
	
	#region MONSTER
	/// <summary>
	/// Mirrors the new boss total into KIOSystem after every add, so that value stays equal to this
	/// list's count.
	/// </summary>
	public void AddBossMonsterIndex( int index ) {
		m_bossMonsterIndexs.Add (index);
		KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentBossCount = m_bossMonsterIndexs.Count;
	}

	public void AddMonsterIndex( int index ) {
        m_monsterIndexs.Add( index );
	}

	/// <summary>
	/// Needs a non-empty m_monsterIndexs: with zero entries Random.Range(0, 0) returns 0 and the
	/// indexer throws.
	/// </summary>
	int GetRandomMonsterIndex() {
		int rnd = UnityEngine.Random.Range (0, m_monsterIndexs.Count);
		int id = m_monsterIndexs [rnd];

		return id;
	}
	
	/// <summary>
	/// Takes indices in list order and falls back to a random entry once index runs past the end;
	/// for example, with 3 entries, index 5 gives a random one of the 3.
	/// </summary>
	int GetMonsterIndex( int index ) {	
		if( m_monsterIndexs.Count <= index )
			return GetRandomMonsterIndex();

		int id = m_monsterIndexs [index];
		
		return id;
	}

	/// <summary>
	/// The count is mirrored into KIOSystem only here; the decrements done while spawning do not
	/// update it.
	/// </summary>
	public void SetMonsterCount( int count )
	{
		m_monsterCount = count;
		KMonoSingletonGeneratable<KIOSystem>.Instance.CurrentMonsterCount = m_monsterCount;
	}
	#endregion

	public void AddPath( GameObject go) {
		m_goPaths.Add (go);
	}


	/// <summary>
	/// Only the data lists are reset; m_spotDatas and the spawned GameObject lists keep their
	/// contents.
	/// </summary>
	public void Clear() {
		m_tileDatas.Clear();
        m_objectDatas.Clear();
		m_gateSpots.Clear ();
		m_monsterSpots.Clear ();
	}
	
	/// <summary>
	/// Spawns each equipped mercenary at the start gate, raised 0.06 on Y and facing 135 degrees.
	/// It then repositions every mercenary known to KActorManager, not just the new ones, and
	/// switches each to auto action and calls Init. Needs CreateZone to have built at least one
	/// gate.
	/// </summary>
	public IEnumerator CreatePet() {
		List<W2MercenaryInfo> listMercenary = KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.GetEquipMercenaryList();

		if( listMercenary.Count == 0 )
			yield break;
		
		GameObject goStartGate = GetStartGate();
		Transform tmGate = goStartGate.transform;
		Vector3 pos = tmGate.position;
		// Small lift above the gate marker; the same 0.06 offset is used for every spawn point in
		// this class.
		pos.y += 0.06f;

		for (int i = 0; i < listMercenary.Count; ++i) {
            W2MercenaryInfo charData = listMercenary[i];
			
			KMonoSingletonGeneratable<KActorManager>.Instance.CreatePet( charData, pos, Quaternion.Euler(new Vector3(0.0f, 135.0f, 0.0f)) );
		}

		for (int i = 0; i < KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys.Count; ++i) {
			KUnit unit = KMonoSingletonGeneratable<KActorManager>.Instance.m_mercenarys[i];
			unit.TM.position = pos;
			// Avatar is offset 3 units below the unit's root transform.
			unit.Avatar.gameObject.transform.localPosition = new Vector3( 0.0f, -3.0f, 0.0f );

			unit.TM.rotation = Quaternion.Euler(0.0f, 135.0f, 0.0f);
            unit.AutoAction = true;
            unit.Init();
		}

        yield return null;
	}

	/// <summary>
	/// Spawns an opposing champion's mercenaries at the first gen point on the BLUE team. Their
	/// attack ability is scaled by the local player's champion level, not the opponent's. Needs a
	/// gen point to exist, since the returned marker is used without a null check.
	/// </summary>
	public IEnumerator CreateEnermyPet( KChampionInfo info )
	{
		List<W2MercenaryInfo> listMercenary = info.m_mercenarys;

		if( listMercenary.Count == 0 )
			yield break;
		
		GameObject goEnemySpot = GetCurrentGenPoint();
		Vector3 pos = goEnemySpot.transform.position;
		pos.y += 0.06f;

		for (int i = 0; i < listMercenary.Count; ++i) {
			W2MercenaryInfo charData = listMercenary[i];
			
			KPet pet = KMonoSingletonGeneratable<KActorManager>.Instance.CreatePet( charData, pos, Quaternion.identity );
			pet.TM.position = pos;
			pet.Avatar.gameObject.transform.localPosition = new Vector3( 0.0f, -3.0f, 0.0f );
			
			pet.TM.rotation = Quaternion.Euler(0.0f, 135.0f, 0.0f);
            pet.Team = eTEAM_TYPE.BLUE;
            pet.AutoAction = true;
			pet.Init();

			// Units with this index are spawned and initialised but skip the attack-ability step
			// below.
			if( pet.MercenaryInfo.m_unitIndex == 1001 )
				continue;

			// Only pets that are actually KBattlePet receive the level-based attack ability; other
			// pet types are left as created.
			KBattlePet battlePet = pet as KBattlePet;
			if( null != battlePet )
				battlePet.SetAttackAbility( KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_level, false );
		}
		
		yield return null;
	}

    /// <summary>
    /// Places the opposing champion at the first gen point, on the BLUE team. Its shadow is hidden
    /// and InitAbility is given 1. Init runs before the avatar offset and rotation are applied.
    /// </summary>
    public IEnumerator CreateEnemyChampion(KChampionInfo info)
    {
        GameObject goEnemySpot = GetCurrentGenPoint();
        Vector3 pos = goEnemySpot.transform.position;
        pos.y += 0.06f;

        KEnemyChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.CreateEnemeyChampion(info, pos, Quaternion.identity);
        champ.TM.position = pos;
        champ.Init();
        champ.InitAbility(1);
        champ.Avatar.gameObject.transform.localPosition = new Vector3(0.0f, -3.0f, 0.0f);
        champ.Shadow.gameObject.SetActive(false);
        champ.AutoAction = true;

        champ.TM.rotation = Quaternion.Euler(0.0f, 135.0f, 0.0f);
        champ.Team = eTEAM_TYPE.BLUE;
        yield return null;
    }

    /// <summary>
    /// Creates the player's champion at the start gate and, when a second gate exists, gives it the
    /// end gate's position as its destination. The value read from KActorManager.Chamion is
    /// replaced straight away by the newly created champion.
    /// </summary>
    public IEnumerator CreateChampion() {
		KChampion champ = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion;
	
		GameObject goStartGate = GetStartGate();
		GameObject goEndGate = GetEndGate();

		Transform tmGate = goStartGate.transform;
		Vector3 pos = tmGate.position;
		pos.y += 0.06f;

		champ = KMonoSingletonGeneratable < KActorManager>.Instance.CreateChampion(KMonoSingletonGeneratable<KMy>.Instance.ChampInfo, pos, Quaternion.identity );
		champ.TM.position = pos;

		if( null != goEndGate )
			champ.SetEndPosition(goEndGate.transform.position);

		yield return null;
	}
	
	/// <summary>
	/// Preloads the model resource of every queued monster index through KResourceManager, so later
	/// spawns can clone it without loading first.
	/// </summary>
	public IEnumerator LoadMonster() {
		for (int i = 0; i < m_monsterIndexs.Count; ++i) {
			int monsterIndex = m_monsterIndexs[i];
			KUnitData monData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(monsterIndex);

            string modelPath = KString.Format("model/{0}", monData.m_fileName);
            KMonoSingletonGeneratable<KResourceManager>.Instance.Load(modelPath);
		}

		yield return null;
	}

	/// <summary>
	/// Spawns a fixed batch of 5 monsters at a random gen point within ±5 units on X and Z. On
	/// floors divisible by 100, every unit is swapped for one of the listed boss indices. Defeats
	/// are reported to KTowerManager.DestoryEnemy.
	/// </summary>
	public IEnumerator CreateTowerMonstersEx(int level)
	{
		GameObject goGen = GetRandomGenPoint();
		Vector3 genPos = goGen.transform.position;
		int count = 5;
		
		float randomRange = 5.0f;

		List<KUnitGroupData> groupDatas = KMonoSingletonGeneratable<KDataManager>.Instance.GetRandomUntiGroupData();
		List<int> bossIndexs = new List<int>();
		bossIndexs.Add(203002);
		bossIndexs.Add(303002);
		bossIndexs.Add(305001);
		bossIndexs.Add(404001);

		for (int i = 0; i < count; ++i) {

			eUNIT_GRADE grade = eUNIT_GRADE.NORMAL;
			// Grade roll over 0–100: at most 1 gives UNIQUE, up to 5 gives SPECIAL, anything else
			// NORMAL. A roll of 3.2, for example, yields SPECIAL, so the split is about 1% and 4%.
			float rate = UnityEngine.Random.Range(0.0f, 100.0f);
			if( rate <= 1.0f )
				grade = eUNIT_GRADE.UNIQUE;
			else if( rate <= 5.0f ) 
				grade = eUNIT_GRADE.SPECIAL;
			else
				grade = eUNIT_GRADE.NORMAL;

			
			float x = UnityEngine.Random.Range(genPos.x - randomRange, genPos.x + randomRange);
			float z = UnityEngine.Random.Range(genPos.z - randomRange, genPos.z + randomRange);
			Vector3 pos = new Vector3( x, genPos.y, z );


			// Picks a random unit group and then a random unit within it; both lists must be
			// non-empty.
			int rnd = UnityEngine.Random.Range(0, groupDatas.Count);
			KUnitGroupData groupData = groupDatas[rnd];

			rnd = UnityEngine.Random.Range(0, groupData.m_unitIndexs.Count);
			int unitIndex = groupData.m_unitIndexs[rnd];

			if( level % 100 == 0 )
				unitIndex = bossIndexs[ UnityEngine.Random.Range(0, bossIndexs.Count) ];

			KMonster mob = KMonoSingletonGeneratable < KActorManager>.Instance.CreateMonster(level, unitIndex, pos, Quaternion.identity, grade, KMonoSingletonGeneratable<KTowerManager>.Instance.DestoryEnemy );
			mob.UnitInfo = null;
			// Monsters start with their avatar 50 units above the root, the same offset the other
			// monster spawners use.
			mob.Avatar.gameObject.transform.localPosition = new Vector3( 0.0f, 50.0f, 0.0f );
            mob.ChangeUpdateImmediate(eUNIT_STATE.READY);
			mob.Ablility.m_sightDistance = 1000.0f;
		}

		// Subtracts the whole batch even if m_monsterCount was smaller, which can leave it
		// negative and make IsClear report the zone as cleared.
		m_monsterCount -= count;
		yield return null;
	}


	
	/// <summary>
	/// Builds one tower floor from its KTowerData: an optional main boss, data.m_addBossCount extra
	/// bosses with tower buffs, and data.m_minionCount minions with three champion buffs each.
	/// Every unit's HP, attack range and defense come from KUtil.GetPercentValue applied to the
	/// floor's health, attack and defense values and the unit's base stats. Extra bosses and
	/// minions are picked from the monster table without repeats.
	/// </summary>
	public IEnumerator CreateTowerMonsters( int floor )
	{
		KTowerData data = KMonoSingletonGeneratable<KDataManager>.Instance.GetTowerData (floor);

		GameObject goGen = GetRandomGenPoint();
		Vector3 genPos = goGen.transform.position;
		float x = genPos.x;
		float z = genPos.z; 

		int level = data.m_level;

		int genCount = 5;
		int count = m_monsterCount/genCount;
		if( 1 == genCount )
			count = m_monsterCount - m_bossMonsterIndexs.Count;

		float randomRange = 5.0f;

		KEnemyAbilityByLevel abilityData = KMonoSingletonGeneratable<KDataManager>.Instance.GetEnemyAbilityByLevel(level);
        
		// 보스 생성
		if( 0 != data.m_bossIndex )
		{
			int unitIndex = data.m_bossIndex;			
			
			Vector3 pos = new Vector3( x, genPos.y, z );
			KMonster mob = KMonoSingletonGeneratable < KActorManager>.Instance.CreateMonster(level, unitIndex, pos, Quaternion.identity, eUNIT_GRADE.NORMAL, null );
			mob.Avatar.gameObject.transform.localPosition = new Vector3( 0.0f, 50.0f, 0.0f );
            mob.SetNextState(eUNIT_STATE.READY );
			
			KUnitData monData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(unitIndex);
            
			float health = (float)data.m_health;
            mob.Ablility.HP = KUtil.GetPercentValue(health, monData.m_HP);
			float attack = (float)data.m_attack;
			mob.Ablility.m_attackMinDamage = (float)KUtil.GetPercentValue(attack, monData.m_minATK);
			mob.Ablility.m_attackMaxDamage = (float)KUtil.GetPercentValue(attack, monData.m_maxATK);
			float deffense = (float)data.m_defense;
			mob.Ablility.m_defense = (float)KUtil.GetPercentValue(deffense, monData.m_DEF);
			
			// Scatter range for the following units: ±5 on X and Z around the gen point.
			x = UnityEngine.Random.Range(genPos.x - randomRange,  genPos.x + randomRange);
			z = UnityEngine.Random.Range(genPos.z - randomRange,  genPos.z + randomRange);
		}

		List<int> bossIndexs = new List<int>();
		List<int> monIndexs = new List<int>();
        // Sorts the whole monster table by contents type: 0x01 entries form the minion pool, and
        // 0x02 entries other than this floor's main boss form the extra-boss pool.
        Dictionary<int, KUnitData>.Enumerator it = KMonoSingletonGeneratable<KDataManager>.Instance.m_monDatas.GetEnumerator();
		while( it.MoveNext() )
		{
			KUnitData monData = it.Current.Value;
			if( 0x01 == monData.m_contentsType )
				monIndexs.Add(monData.m_index);
			else if( 0x02 == monData.m_contentsType && monData.m_index != data.m_bossIndex )
				bossIndexs.Add(monData.m_index);
		}




		// 보스 추가 몬스터 생성
		for (int i = 0; i < data.m_addBossCount; ++i) {
			// Each pick is removed from the pool, so extra bosses never repeat. A count larger
			// than the pool makes Random.Range(0, 0) return 0 on an empty list, and the indexer
			// throws.
			int rnd = UnityEngine.Random.Range(0, bossIndexs.Count);
			int bossIndex = bossIndexs[rnd];
			bossIndexs.Remove(bossIndex);
			
			x = UnityEngine.Random.Range(genPos.x - randomRange,  genPos.x + randomRange);
			z = UnityEngine.Random.Range(genPos.z - randomRange,  genPos.z + randomRange);
			Vector3 pos = new Vector3( x, genPos.y, z );
			
			KMonster mob = KMonoSingletonGeneratable < KActorManager>.Instance.CreateMonster(level, bossIndex, pos, Quaternion.identity, eUNIT_GRADE.NORMAL, null );
			mob.Avatar.gameObject.transform.localPosition = new Vector3( 0.0f, 50.0f, 0.0f );
            mob.SetNextState(eUNIT_STATE.READY );
			
			KUnitData monData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(bossIndex);
			
			float health = (float)data.m_health;
            mob.Ablility.HP = KUtil.GetPercentValue(health, monData.m_HP);
			float attack = (float)data.m_attack;
			mob.Ablility.m_attackMinDamage = (float)KUtil.GetPercentValue(attack, monData.m_minATK);
			mob.Ablility.m_attackMaxDamage = (float)KUtil.GetPercentValue(attack, monData.m_maxATK);
			float deffense = (float)data.m_defense;
			mob.Ablility.m_defense = (float)KUtil.GetPercentValue(deffense, monData.m_DEF);
			
			// Rebuilt for every extra boss: tower-flagged buffs grouped by m_typeIndex, with
			// keySeq recording the group keys in the order first seen.
			Dictionary<int,List<KBuffData>> allBuffDatas = new Dictionary<int, List<KBuffData>>();
            List<int> keySeq = new List<int>();
			var it2 = KMonoSingletonGeneratable<KDataManager>.Instance.m_buffDatas.GetEnumerator();
			while (it2.MoveNext()) {
				KBuffData buffData = it2.Current.Value;
				if (buffData.m_isTower) {
					
					List<KBuffData> datas;
                    if ( !allBuffDatas.TryGetValue(buffData.m_typeIndex, out datas) ) {
						datas = new List<KBuffData>();
						allBuffDatas.Add(buffData.m_typeIndex, datas);
						keySeq.Add(buffData.m_typeIndex);
					}

					datas.Add(buffData);
				}
			}
            
            
			// Each iteration removes one whole type group and draws one buff from it, so a boss
			// never gets two buffs of the same type group. There must be at least
			// m_addBossBuffCount groups.
			for (int j = 0; j < data.m_addBossBuffCount; ++j) {
				List<KBuffData> buffDatas;
				int rndKey = UnityEngine.Random.Range(0, keySeq.Count);
				int key = keySeq[rndKey];
                keySeq.Remove(key);
				allBuffDatas.TryGetValue(key, out buffDatas);
				allBuffDatas.Remove(key);
				
				int rndValue = UnityEngine.Random.Range(0, buffDatas.Count);
				KBuffData buff = buffDatas[rndValue];
				buffDatas.Remove (buff);
				
				// Buff values equal to 0 are left out, so the list given to AddBuff holds zero,
				// one or two values.
				List<ObscuredFloat> list = new List<ObscuredFloat> ();
				if (buff.m_value1 != 0.0f) {
					list.Add ((ObscuredFloat)buff.m_value1);
				}
				if (buff.m_value2 != 0.0f) {
					list.Add ((ObscuredFloat)buff.m_value2);
				}
				
				mob.AgentBuff.AddBuff (buff.m_type, mob, buff.m_duration, list, false);
				
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Add Buff = {0}", buff.m_type.ToString()));
			}
		}

		// 몬스터 생성
		for (int i = 0; i < data.m_minionCount; ++i) {
			// Minion indices are also drawn without replacement, so data.m_minionCount cannot
			// exceed the size of the minion pool.
			int rnd = UnityEngine.Random.Range(0, monIndexs.Count);
			int monsterIndex = monIndexs[rnd];
			monIndexs.Remove(monsterIndex);
			
			// 보스와 채팝이가 겹쳐서.....
			x = UnityEngine.Random.Range(genPos.x - randomRange,  genPos.x + randomRange);
			z = UnityEngine.Random.Range(genPos.z - randomRange,  genPos.z + randomRange);
			Vector3 pos = new Vector3( x, genPos.y, z );
			
			KMonster mob = KMonoSingletonGeneratable < KActorManager>.Instance.CreateMonster(level, monsterIndex, pos, Quaternion.identity, eUNIT_GRADE.NORMAL, null );
			mob.Avatar.gameObject.transform.localPosition = new Vector3( 0.0f, 50.0f, 0.0f );
            mob.SetNextState(eUNIT_STATE.READY );
			
			KUnitData monData = KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData(monsterIndex);
			
            float health = (float)data.m_health;
            mob.Ablility.HP = KUtil.GetPercentValue(health, monData.m_HP);
			float attack = (float)data.m_attack;
			mob.Ablility.m_attackMinDamage = (float)KUtil.GetPercentValue(attack, monData.m_minATK);
			mob.Ablility.m_attackMaxDamage = (float)KUtil.GetPercentValue(attack, monData.m_maxATK);
			float deffense = (float)data.m_defense;
			mob.Ablility.m_defense = (float)KUtil.GetPercentValue(deffense, monData.m_DEF);
			

			
			
			// Same grouping as for the extra bosses, but using champion-flagged buffs; it is
			// rebuilt for each minion so every minion draws on its own.
			Dictionary<int,List<KBuffData>> allBuffDatas = new Dictionary<int, List<KBuffData>>();
            List<int> keySeq = new List<int>();
			var it2 = KMonoSingletonGeneratable<KDataManager>.Instance.m_buffDatas.GetEnumerator();
			while (it2.MoveNext()) {
				KBuffData buffData = it2.Current.Value;
				if (buffData.m_isChampion) {
					
					List<KBuffData> datas;
                    if ( !allBuffDatas.TryGetValue(buffData.m_typeIndex, out datas) ) {
						datas = new List<KBuffData>();
						allBuffDatas.Add(buffData.m_typeIndex, datas);
						keySeq.Add(buffData.m_typeIndex);
					}

					datas.Add(buffData);
				}
			}

			// Always applies exactly 3 buffs from 3 different type groups, which needs at least 3
			// champion buff groups.
			for (int j = 0; j < 3; ++j) {
				List<KBuffData> buffDatas;
				int rndKey = UnityEngine.Random.Range(0, keySeq.Count);
				int key = keySeq[rndKey];
                keySeq.Remove(key);
				allBuffDatas.TryGetValue(key, out buffDatas);
				allBuffDatas.Remove(key);
				
				int rndValue = UnityEngine.Random.Range(0, buffDatas.Count);
				KBuffData buff = buffDatas[rndValue];
				buffDatas.Remove (buff);
				
				List<ObscuredFloat> list = new List<ObscuredFloat> ();
				if (buff.m_value1 != 0.0f) {
					list.Add ((ObscuredFloat)buff.m_value1);
				}
				if (buff.m_value2 != 0.0f) {
					list.Add ((ObscuredFloat)buff.m_value2);
				}
				
				mob.AgentBuff.AddBuff (buff.m_type, mob, buff.m_duration, list, false);
				
				KMonoSingletonGeneratable<KChattingManager>.Instance.AddDebugMessage(KString.Format("Add Buff = {0}", buff.m_type.ToString()));
			}

			
			
		}

        yield return null;
	}

	/// <summary>
	/// Spawns this gen point's share of the zone's monsters. The level is read from
	/// KMy.m_secretDugenLevel, which is then raised by 50 for the next call. At the last gen point
	/// the level becomes 1000 and the bosses are added. The result is capped at DUGEON_MAX_FLOOR,
	/// and defeats go to KDragonWorldManager.DestoryEnemy.
	/// </summary>
	public IEnumerator CreateDragons() {
		GameObject goGen = GetCurrentGenPoint();
		Vector3 genPos = goGen.transform.position;

		int genCount = GetGenPointCount();
		// Splits the remaining count evenly across the gen points left; the last point takes
		// everything except the bosses. For example, 10 monsters over 3 points spawns 3, then 7/2
		// = 3, then 4 minus 1 boss = 3 plus the boss.
		int count = m_monsterCount/genCount;
        if (1 == genCount)
            count = m_monsterCount - m_bossMonsterIndexs.Count;
		

		float randomRange = 5.0f;

		int level = KMonoSingletonGeneratable<KMy>.Instance.m_secretDugenLevel;
		KMonoSingletonGeneratable<KMy>.Instance.m_secretDugenLevel += 50;

        if (1 == genCount)
            level = 1000;
		
		if( level > DEFINE.DUGEON_MAX_FLOOR )
			level = DEFINE.DUGEON_MAX_FLOOR;

		for (int i = 0; i < count; ++i) {
			float x = UnityEngine.Random.Range(genPos.x - randomRange,  genPos.x + randomRange);
			float z = UnityEngine.Random.Range(genPos.z - randomRange,  genPos.z + randomRange);
			Vector3 pos = new Vector3( x, genPos.y, z );

			
			W2MonsterInfo monsterInfo = KMonoSingletonGeneratable<KDragonWorldManager>.Instance.PopMonsterInfo();
			
			eUNIT_GRADE grade = eUNIT_GRADE.NORMAL;
			
			// Grade comes from the popped monster info when there is one; EPIC is downgraded to
			// NORMAL and no info means NORMAL.
			if( null != monsterInfo )
				grade = (eUNIT_GRADE)monsterInfo.m_monsterType;
			if( eUNIT_GRADE.EPIC == grade )
				grade = eUNIT_GRADE.NORMAL;

			KMonster mob = KMonoSingletonGeneratable < KActorManager>.Instance.CreateMonster(level, GetRandomMonsterIndex(), pos, Quaternion.identity, grade, KMonoSingletonGeneratable<KDragonWorldManager>.Instance.DestoryEnemy );
			mob.UnitInfo = monsterInfo;
			mob.Avatar.gameObject.transform.localPosition = new Vector3( 0.0f, 50.0f, 0.0f );
            mob.SetNextState(eUNIT_STATE.READY );
		}
		m_monsterCount -= count;

        if (1 == genCount)
        {
            Vector3 pos = genPos;
            
            // Bosses all stand on the gen point itself and pop their own monster info; each one
            // subtracts 1 from the remaining count.
            for (int i = 0; i < m_bossMonsterIndexs.Count; i++)
            {
                W2MonsterInfo monsterInfo = KMonoSingletonGeneratable<KDragonWorldManager>.Instance.PopMonsterInfo();

                KMonster mob = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMonster(level, m_bossMonsterIndexs[i], pos, Quaternion.identity, eUNIT_GRADE.NORMAL, KMonoSingletonGeneratable<KDragonWorldManager>.Instance.DestoryEnemy);
                mob.UnitInfo = monsterInfo;
                mob.Avatar.gameObject.transform.localPosition = new Vector3(0.0f, 50.0f, 0.0f);
                mob.SetNextState(eUNIT_STATE.READY);
                m_monsterCount -= 1;
            }
        }

		// Removing the used gen point makes the next call start from the next point and shrinks
		// the divisor in the split above.
		m_goGens.Remove(goGen);

		yield return null;
	}

	/// <summary>
	/// Same per-gen-point split and boss placement as CreateDragons, but at the given level, with a
	/// ±2 scatter, monster info from KLevelDungeonManager, and a background music switch for each
	/// boss. It returns at once when no gen points are left.
	/// </summary>
	public IEnumerator CreateMonstersLevelDungeon( int level )
	{
		GameObject goGen = GetCurrentGenPoint();

		if( null == goGen )
			yield break;

		Vector3 genPos = goGen.transform.position;

		int genCount = GetGenPointCount();
		int count = m_monsterCount/genCount;
        if (1 == genCount)
            count = m_monsterCount - m_bossMonsterIndexs.Count;

		float randomRange = 2.0f;

		for (int i = 0; i < count; ++i) {
			float x = UnityEngine.Random.Range(genPos.x - randomRange,  genPos.x + randomRange);
			float z = UnityEngine.Random.Range(genPos.z - randomRange,  genPos.z + randomRange);
			Vector3 pos = new Vector3( x, genPos.y, z );
			
			W2MonsterInfo monsterInfo = KMonoSingletonGeneratable<KLevelDungeonManager>.Instance.PopMonsterInfo();
			
			eUNIT_GRADE grade = eUNIT_GRADE.NORMAL;
			
			if( null != monsterInfo )
				grade = (eUNIT_GRADE)monsterInfo.m_monsterType;
			if( eUNIT_GRADE.EPIC == grade )
				grade = eUNIT_GRADE.NORMAL;
			
			KMonster mob = KMonoSingletonGeneratable < KActorManager>.Instance.CreateMonster(level, GetRandomMonsterIndex(), pos, Quaternion.identity, grade, KMonoSingletonGeneratable<KLevelDungeonManager>.Instance.DestoryEnemy );
            mob.UnitInfo = monsterInfo;
			mob.Avatar.gameObject.transform.localPosition = new Vector3( 0.0f, 50.0f, 0.0f );
			mob.ChangeUpdateImmediate(eUNIT_STATE.READY );
		}
		m_monsterCount -= count;

        if (1 == genCount)
        {
            Vector3 pos = genPos;
            
            for (int i = 0; i < m_bossMonsterIndexs.Count; i++)
            {
                W2MonsterInfo monsterInfo = KMonoSingletonGeneratable<KLevelDungeonManager>.Instance.PopMonsterInfo();

                KMonster mob = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMonster(level, m_bossMonsterIndexs[i], pos, Quaternion.identity, eUNIT_GRADE.NORMAL, KMonoSingletonGeneratable<KLevelDungeonManager>.Instance.DestoryEnemy);
                mob.UnitInfo = monsterInfo;
                mob.Avatar.gameObject.transform.localPosition = new Vector3(0.0f, 50.0f, 0.0f);
                mob.SetNextState(eUNIT_STATE.READY);
                KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM("kblack_and_white");
                KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("kblack_and_white_1");
                m_monsterCount -= 1;
            }
        }
		
		m_goGens.Remove(goGen);

		yield return null;
	}

	/// <summary>
	/// Uses the player's current floor number as the level for a single gen point's batch.
	/// </summary>
	public IEnumerator CreateMonsters() {
		int level = (int)KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.m_floorNumber;
        yield return StartCoroutine(CreateMonsters(level));
	}

    /// <summary>
    /// Repeats CreateMonsters until every gen point has been consumed, so the whole zone is
    /// populated across successive frames.
    /// </summary>
    public IEnumerator CreateMonsters2(int level)
    {
        while (0 < GetGenPointCount())
        {
            yield return CreateMonsters(level);
        }
        yield return null;
    }

    /// <summary>
    /// Spawns one gen point's share of the remaining monsters with a ±2 scatter; from
    /// HEAVENLY_DUGEON_FLOOR upward the hyper variants are used. Monster indices follow list order
    /// through GetMonsterIndex. At the last gen point it also places every boss at 1.5 times scale,
    /// switches the background music, disables the portal button and shows a message. DoCallback is
    /// handed to every created monster.
    /// </summary>
    public IEnumerator CreateMonsters(int level, Action DoCallback = null)
    {
        GameObject goGen = GetCurrentGenPoint();

        if (null == goGen)
            yield break;

        Vector3 genPos = goGen.transform.position;

        int genCount = GetGenPointCount();
        // Same split as in CreateDragons: for example, 12 monsters over 4 points gives 3 per
        // point, and the last point spawns what remains minus the bosses.
        int count = m_monsterCount / genCount;
        if (1 == genCount)
            count = m_monsterCount - m_bossMonsterIndexs.Count;

        float randomRange = 2.0f;

        for (int i = 0; i < count; ++i)
        {
            float x = UnityEngine.Random.Range(genPos.x - randomRange, genPos.x + randomRange);
            float z = UnityEngine.Random.Range(genPos.z - randomRange, genPos.z + randomRange);
            Vector3 pos = new Vector3(x, genPos.y, z);

            W2MonsterInfo monsterInfo = KMonoSingletonGeneratable<TalreLorManager>.Instance.PopMonsterInfo();

            eUNIT_GRADE grade = eUNIT_GRADE.NORMAL;

            if (null != monsterInfo)
                grade = (eUNIT_GRADE)monsterInfo.m_monsterType;
            if (eUNIT_GRADE.EPIC == grade)
                grade = eUNIT_GRADE.NORMAL;

            // 초월 몬스터
            KMonster mob = null;
            if (level >= DEFINE.HEAVENLY_DUGEON_FLOOR)
            {
                // GetMonsterIndex(i) restarts at 0 for every gen point, so each batch begins with
                // the same leading indices.
                mob = KMonoSingletonGeneratable<KActorManager>.Instance.CreateHyperMonster(level, GetMonsterIndex(i), pos, Quaternion.identity, grade, DoCallback);
            }
            // 일반 몬스터
            else
            {
                mob = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMonster(level, GetMonsterIndex(i), pos, Quaternion.identity, grade, DoCallback);
            }

            mob.UnitInfo = monsterInfo;
            mob.Avatar.gameObject.transform.localPosition = new Vector3(0.0f, 50.0f, 0.0f);
            mob.ChangeUpdateImmediate(eUNIT_STATE.READY);
        }
        m_monsterCount -= count;

        if (1 == genCount)
        {
            Vector3 pos = genPos;

            for (int i = 0; i < m_bossMonsterIndexs.Count; i++)
            {
                W2MonsterInfo monsterInfo = KMonoSingletonGeneratable<TalreLorManager>.Instance.PopMonsterInfo();

                // 초월 몬스터
                KMonster mob = null;
                if (level >= DEFINE.HEAVENLY_DUGEON_FLOOR)
                {
                    mob = KMonoSingletonGeneratable<KActorManager>.Instance.CreateHyperMonster(level, m_bossMonsterIndexs[i], pos, Quaternion.identity, eUNIT_GRADE.NORMAL, DoCallback);
                }
                // 일반 몬스터
                else
                {
                    mob = KMonoSingletonGeneratable<KActorManager>.Instance.CreateMonster(level, m_bossMonsterIndexs[i], pos, Quaternion.identity, eUNIT_GRADE.NORMAL, DoCallback);
                }

                // Bosses are scaled up 1.5 times from the prefab's avatar scale.
                Vector3 localScale = mob.Avatar.gameObject.transform.localScale;
                localScale *= 1.5f;
                mob.Avatar.gameObject.transform.localScale = localScale;

                mob.UnitInfo = monsterInfo;
                mob.Avatar.gameObject.transform.localPosition = new Vector3(0.0f, 50.0f, 0.0f);
                mob.SetNextState(eUNIT_STATE.READY);
                mob.m_isBoss = true;
                KMonoSingletonGeneratable<KSoundManager>.Instance.StopBGM("kblack_and_white");
                KMonoSingletonGeneratable<KSoundManager>.Instance.PlayBGM("kblack_and_white_1");
                m_monsterCount -= 1;

                // The portal button is touched only while a game window exists; the message is
                // shown in either case.
                if (KMonoSingletonGeneratable<KGUI>.Instance.GameWindow)
                {
                    KMonoSingletonGeneratable<KGUI>.Instance.GameWindow.SetActivePortalButton(false);
                }
                KMonoSingletonGeneratable<KGUI>.Instance.AddSimpleMessage(KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(135), KMonoSingletonGeneratable<KLanguageManager>.Instance.GetText(136));
            }
        }

        m_goGens.Remove(goGen);

        yield return null;
    }

	int GetGenPointCount() {
		return m_goGens.Count;
	}

	/// <summary>
	/// Needs at least one gen point; with none, Random.Range(0, 0) gives 0 and the indexer throws.
	/// </summary>
	public GameObject GetRandomGenPoint() {
		int rnd = UnityEngine.Random.Range(0, m_goGens.Count);
		return m_goGens[rnd];
	}

    /// <summary>
    /// Returns null instead of throwing when no gen points remain, which the spawners use as their
    /// stop signal.
    /// </summary>
    public GameObject GetCurrentGenPoint()
    {
        if (null == m_goGens)
            return null;

        if (m_goGens.Count < 1)
            return null;

        return m_goGens[0];
    }

	public float GetDistU() {
		if (m_reverse)
			return m_distB;

		return m_distU;
	}

	public float GetDistB() {
		if (m_reverse)
			return m_distU;
	
		return m_distB;
	}

	/// <summary>
	/// Needs two gates when reversed and one otherwise; unlike GetEndGate it does not check the
	/// count.
	/// </summary>
	public GameObject GetStartGate() {
		if (m_reverse)
			return m_goGates [1];
	
		return m_goGates [0];
	}

	public GameObject GetEndGate() {
		if (m_goGates.Count < 2)
			return null;

        if (m_reverse)
			return m_goGates[0];
		
		return m_goGates[1];
	}
	
	/// <summary>
	/// Reads the gate spot data rather than the built markers, so it can be used before CreateZone;
	/// it needs at least two gate spots.
	/// </summary>
	public KSpotData GetStartSpot()
	{
		if( m_reverse )
			return m_gateSpots [1];
		
		return m_gateSpots [0];
	}
	
	public KSpotData GetEndSpot()
	{
		if( m_reverse )
			return m_gateSpots [0];
		
		return m_gateSpots [1];
	}
    
	/// <summary>
	/// Every spot created here gets id 0. GATE, START and GOAL spots also become gates, and GEN and
	/// ENEMY spots become monster spawn points, so their order sets the order of m_goGates and
	/// m_goGens.
	/// </summary>
	public KSpotData AddSpotData( eSPOT_TYPE type, Vector3 pos )
	{
		KSpotData data = new KSpotData ();
		data.Init (0, type, pos);
		
		m_spotDatas.Add (data);
		
		switch (type) {
		case eSPOT_TYPE.GATE:
		case eSPOT_TYPE.START:
		case eSPOT_TYPE.GOAL: {
			m_gateSpots.Add (data);
		} 
			break;
		case eSPOT_TYPE.GEN:
		case eSPOT_TYPE.ENEMY: {
			m_monsterSpots.Add (data);
		} 
			break;
		default:
			break;
		}
		return data;
	}

    public void AddTileData(KMapObjectData data )
    {
        m_tileDatas.Add(data);
    }

    public void AddObjectData(KMapObjectData data)
    {
        m_objectDatas.Add(data);
    }
    
    
    /// <summary>
    /// Writes the file in this order: header bytes, version, minimap path, the two distances, then
    /// count-prefixed tile, object and spot records. Load reads fields in the same order, so both
    /// must change together. FileMode.Create overwrites any file already there.
    /// </summary>
    public bool Save( string path )
    {
        if (string.IsNullOrEmpty(path))
            return false;

        FileStream fs = new FileStream(path, FileMode.Create);
        if (null == fs)
            return false;
        
        byte[] header = System.Text.Encoding.Default.GetBytes(HEADER);
        fs.Write(header, 0, header.Length );

        fs.Write(System.BitConverter.GetBytes(VERSION), 0, 4);
        
        // String fields are stored as a 4-byte length followed by the Encoding.Default bytes; Load
        // reads the length as a byte count.
        fs.Write(System.BitConverter.GetBytes(m_minimapImagePath.Length), 0, 4);
        byte[] imagePath = System.Text.Encoding.Default.GetBytes(m_minimapImagePath);
        fs.Write(imagePath, 0, imagePath.Length);
        
        
        // Floats and ints go through BitConverter, 4 bytes each in the machine's native byte
        // order.
        fs.Write(System.BitConverter.GetBytes(m_distU), 0, 4);
        fs.Write(System.BitConverter.GetBytes(m_distB), 0, 4);

        int tileCount = m_tileDatas.Count;
        fs.Write(System.BitConverter.GetBytes(tileCount), 0, 4);
        for (int i = 0; i < m_tileDatas.Count; ++i) {
            KMapObjectData tileData = m_tileDatas[i];
            
            fs.Write(System.BitConverter.GetBytes(tileData.m_fileName.Length), 0, 4);
            byte[] fileNameData = System.Text.Encoding.Default.GetBytes(tileData.m_fileName);
            fs.Write(fileNameData, 0, fileNameData.Length);
            
            fs.Write(System.BitConverter.GetBytes(tileData.m_shaderName.Length), 0, 4);
            fileNameData = System.Text.Encoding.Default.GetBytes(tileData.m_shaderName);
            fs.Write(fileNameData, 0, fileNameData.Length);
            
            // Each record holds position then Euler rotation, three floats each, so 24 bytes
            // follow the two strings.
            fs.Write(System.BitConverter.GetBytes(tileData.m_pos.x), 0, 4);
            fs.Write(System.BitConverter.GetBytes(tileData.m_pos.y), 0, 4);
            fs.Write(System.BitConverter.GetBytes(tileData.m_pos.z), 0, 4);
            
            fs.Write(System.BitConverter.GetBytes(tileData.m_rot.x), 0, 4);
            fs.Write(System.BitConverter.GetBytes(tileData.m_rot.y), 0, 4);
            fs.Write(System.BitConverter.GetBytes(tileData.m_rot.z), 0, 4);

        }

        fs.Write(System.BitConverter.GetBytes(m_objectDatas.Count), 0, 4);
        for (int i = 0; i < m_objectDatas.Count; ++i)
        {
            KMapObjectData objectData = m_objectDatas[i];

            fs.Write(System.BitConverter.GetBytes(objectData.m_fileName.Length), 0, 4);
            byte[] fileNameData = System.Text.Encoding.Default.GetBytes(objectData.m_fileName);
            fs.Write(fileNameData, 0, fileNameData.Length);
            
            fs.Write(System.BitConverter.GetBytes(objectData.m_shaderName.Length), 0, 4);
            fileNameData = System.Text.Encoding.Default.GetBytes(objectData.m_shaderName);
            fs.Write(fileNameData, 0, fileNameData.Length);
            
            fs.Write(System.BitConverter.GetBytes(objectData.m_pos.x), 0, 4);
            fs.Write(System.BitConverter.GetBytes(objectData.m_pos.y), 0, 4);
            fs.Write(System.BitConverter.GetBytes(objectData.m_pos.z), 0, 4);
            
            fs.Write(System.BitConverter.GetBytes(objectData.m_rot.x), 0, 4);
            fs.Write(System.BitConverter.GetBytes(objectData.m_rot.y), 0, 4);
            fs.Write(System.BitConverter.GetBytes(objectData.m_rot.z), 0, 4);
        }

        int spotCount = m_spotDatas.Count;
        fs.Write(System.BitConverter.GetBytes(spotCount), 0, 4);
        for (int i = 0; i < m_spotDatas.Count; ++i)
        {
            KSpotData spotData = m_spotDatas[i];

            // A spot record is 20 bytes: id, type as int, then the three position floats.
            fs.Write(System.BitConverter.GetBytes(spotData.m_ID), 0, 4);

            fs.Write(System.BitConverter.GetBytes((int)spotData.m_type), 0, 4);

            fs.Write(System.BitConverter.GetBytes(spotData.m_pos.x), 0, 4);
            fs.Write(System.BitConverter.GetBytes(spotData.m_pos.y), 0, 4);
            fs.Write(System.BitConverter.GetBytes(spotData.m_pos.z), 0, 4);
        }

        fs.Close();
        
        return true;
    }

    /// <summary>
    /// Parses a zone file into the data lists; it spawns nothing, and CreateZone must follow to
    /// build the scene. In play mode the path is a Resources path to a TextAsset, while in the
    /// editor it is read straight from disk. It returns false for an empty path, empty data, a
    /// wrong header or a newer version. Other malformed data makes BitConverter or GetString throw
    /// part-way, after the lists have already been cleared.
    /// </summary>
    public bool Load( string path, bool isLoadImage = true )
    {
        if (string.IsNullOrEmpty(path))
            return false;

        byte[] data = null;

        if (Application.isPlaying)
        {
            TextAsset ta = Resources.Load(path) as TextAsset;
            data = ta.bytes;
        }
        else
        {
            FileStream fs = new FileStream(path, FileMode.Open);
            if (null == fs)
                return false;

            data = new byte[fs.Length];
            fs.Read(data, 0, (int)fs.Length);
            fs.Close();
        }

        if (null == data)
            return false;

        if (data.Length == 0)
            return false;

        // Clearing happens only after the data is in hand, so an unreadable path leaves the
        // existing lists untouched.
        Clear();

        int currentIndexer = 0;
        int headerLength = System.Text.Encoding.Default.GetByteCount(HEADER);
        string header = System.Text.Encoding.Default.GetString(data, 0, headerLength);
        currentIndexer += headerLength;
        
        if (false == header.Equals(HEADER)) {
            return false;
        }

        int version = System.BitConverter.ToInt32(data, currentIndexer);
        currentIndexer += 4;
        // Older or equal versions are accepted; all of them are parsed with the current layout.
        if (version > VERSION) {
            return false;
        }

        if( isLoadImage )
        {
            int imageLength = System.BitConverter.ToInt32(data, currentIndexer);
            currentIndexer += 4;
            m_minimapImagePath = System.Text.Encoding.Default.GetString(data, currentIndexer, imageLength);
            currentIndexer += imageLength;
        }
        else
        {
            // Skips the 4-byte length and then that many path bytes, leaving m_minimapImagePath
            // unchanged.
            currentIndexer += 4 + System.BitConverter.ToInt32(data, currentIndexer);
        }
        
        m_distU = System.BitConverter.ToSingle(data, currentIndexer);
        currentIndexer += 4;
        m_distB = System.BitConverter.ToSingle(data, currentIndexer);
        currentIndexer += 4;
        
        int tileCount = System.BitConverter.ToInt32(data, currentIndexer);
        currentIndexer += 4;
        
        for (int i = 0; i < tileCount; ++i) {
            int fileNameLength = System.BitConverter.ToInt32(data, currentIndexer);
            currentIndexer += 4;
            string fileName = System.Text.Encoding.Default.GetString(data, currentIndexer, fileNameLength);
            currentIndexer += fileNameLength;
            
            int shaderNameLength = System.BitConverter.ToInt32(data, currentIndexer);
            currentIndexer += 4;
            string shaderName = System.Text.Encoding.Default.GetString(data, currentIndexer, shaderNameLength);
            currentIndexer += shaderNameLength;
            
            Vector3 pos = Vector3.zero;
            Vector3 rot = Vector3.zero;
            
            pos.x = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            pos.y = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            pos.z = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            
            rot.x = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            rot.y = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            rot.z = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            
            // Tiles go through AddZoneObject, which creates the record and adds it to m_tileDatas.
            AddZoneObject(fileName, shaderName, pos, rot);
        }

        int objectCount = System.BitConverter.ToInt32(data, currentIndexer);
        currentIndexer += 4;

        for (int i = 0; i < objectCount; ++i)
        {
            int fileNameLength = System.BitConverter.ToInt32(data, currentIndexer);
            currentIndexer += 4;
            string fileName = System.Text.Encoding.Default.GetString(data, currentIndexer, fileNameLength);
            currentIndexer += fileNameLength;

            int shaderNameLength = System.BitConverter.ToInt32(data, currentIndexer);
            currentIndexer += 4;
            string shaderName = System.Text.Encoding.Default.GetString(data, currentIndexer, shaderNameLength);
            currentIndexer += shaderNameLength;

            Vector3 pos = Vector3.zero;
            Vector3 rot = Vector3.zero;

            pos.x = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            pos.y = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            pos.z = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;

            rot.x = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            rot.y = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            rot.z = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;

            KMapObjectData objectData = new KMapObjectData();
            objectData.Init(fileName, shaderName, pos, rot);
            AddObjectData(objectData);
        }

        
        int spotCount = System.BitConverter.ToInt32(data, currentIndexer);
        currentIndexer += 4;
        for (int i = 0; i < spotCount; ++i) {
            // The stored id is read to advance the cursor; AddSpotData is not given it.
            int id = System.BitConverter.ToInt32(data, currentIndexer);
            currentIndexer += 4;
            
            eSPOT_TYPE type = (eSPOT_TYPE)System.BitConverter.ToInt32(data, currentIndexer);
            currentIndexer += 4;
            
            Vector3 pos = Vector3.zero;
            pos.x = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            pos.y = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            pos.z = System.BitConverter.ToSingle(data, currentIndexer);
            currentIndexer += 4;
            
            // Spots are sorted into gate or monster lists by type, so the file's spot order
            // decides gate and gen order.
            KSpotData spotData = AddSpotData(type, pos);
        }
        return true;
    }

    void AddZoneObject( string name, string shaderName, Vector3 pos, Vector3 rot ) {
        KMapObjectData data = new KMapObjectData();
        data.Init(name, shaderName, pos, rot);
        AddTileData(data); 
    }

	/// <summary>
	/// Attaches a KMapObject to every tile, path and object clone. Tiles and paths get -30 and
	/// objects get 50, the same vertical offsets CoFx starts them from.
	/// </summary>
	public void InitMapObject() {
		for (int i = 0; i < m_goTiles.Count; ++i) {
			GameObject goTile = m_goTiles[i];
			KMapObject mapObject = goTile.AddComponent<KMapObject>();
			mapObject.Init( -30.0f );
		}

		for (int i = 0; i < m_goPaths.Count; ++i) {
			GameObject goTile = m_goPaths[i];
			KMapObject mapObject = goTile.AddComponent<KMapObject>();
			mapObject.Init( -30.0f );
		}

		for (int i = 0; i < m_goObjects.Count; ++i) {
			GameObject goTile = m_goObjects[i];
			KMapObject mapObject = goTile.AddComponent<KMapObject>();
			mapObject.Init( 50.0f );
		}
	}

	public void ActiveGenerate() {
	}



	public void CreateZone() {
		for (int i = 0; i < m_tileDatas.Count; ++i) {
			KMapObjectData tileData = m_tileDatas[i];

            GameObject objClone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("bg/geoms/{0}", tileData.m_fileName));
			if( null == objClone )
				continue;
			
			Transform tmClone = objClone.transform;			
			// Tiles and objects use world position and rotation, while the markers further down
			// are placed in this object's local space.
			tmClone.position = tileData.m_pos;
			tmClone.rotation = Quaternion.Euler(tileData.m_rot);
			
			MeshRenderer renderer = objClone.GetComponentInChildren<MeshRenderer>();
			
			KUtil.AttachNode( this.gameObject, objClone );
			KUtil.SetLayer(objClone, LayerMask.NameToLayer("BG"), true);

			m_goTiles.Add (objClone);
		}


		for (int i = 0; i < m_objectDatas.Count; ++i)
		{
			KMapObjectData objectData = m_objectDatas[i];
            
            GameObject objClone = KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone(KString.Format("bg/geoms/{0}", objectData.m_fileName));
			if( null == objClone )
				continue;
			
			Transform tmClone = objClone.transform;			
			tmClone.position = objectData.m_pos;
			tmClone.rotation = Quaternion.Euler(objectData.m_rot);
			
			MeshRenderer renderer = objClone.GetComponentInChildren<MeshRenderer>();
			
            KUtil.AttachNode(this.gameObject, objClone);
			KSpring spring = objClone.GetComponent<KSpring>();
            if( null == spring )
				objClone.AddComponent<KSpring>();

            m_goObjects.Add(objClone);
		}
        

		// The U and B markers sit on this object's local Z axis at the stored distances; they are
		// not swapped by m_reverse.
		GameObject goDistU = new GameObject("U");
		KUtil.AttachNodeIdentity(this.gameObject, goDistU);
		goDistU.transform.localPosition = new Vector3( 0.0f, 0.0f, m_distU );
		
		GameObject goDistB = new GameObject("B");
		KUtil.AttachNodeIdentity(this.gameObject, goDistB);
		goDistB.transform.localPosition = new Vector3( 0.0f, 0.0f, m_distB );		
		

		for (int i = 0; i < m_gateSpots.Count; ++i) {
			GameObject go = new GameObject("gate");
			KUtil.AttachNodeIdentity(this.gameObject, go);
			go.transform.localPosition = m_gateSpots[i].m_pos;
			
			m_goGates.Add(go);
		}
		
		for (int i = 0; i < m_monsterSpots.Count; ++i) {
			GameObject go = new GameObject("gen");
			KUtil.AttachNodeIdentity(this.gameObject, go);
			go.transform.localPosition = m_monsterSpots[i].m_pos;
			
			m_goGens.Add(go);
		}
	}

    /// <summary>
    /// Toggles tiles, paths and objects only; the gate, gen and U/B markers keep their state.
    /// </summary>
    public void SetVisible( bool visible )
    {
        
        for (int i = 0; i < m_goTiles.Count; ++i)
        {
            GameObject goTile = m_goTiles[i];
            goTile.SetActive(visible);
        }

        for ( int i = 0; i < m_goPaths.Count; ++i )
        {
            GameObject goTile = m_goPaths[i];
			goTile.SetActive(visible);
		}


		for ( int i = 0; i < m_goObjects.Count; ++i ) {
			GameObject goTile = m_goObjects[i];
			goTile.SetActive(visible);
		}
    }

    /// <summary>
    /// Plays the zone's entry animation. Each tile starts 30 units lower at 1% scale and tweens
    /// back to its position and full size over 1–2 seconds. Each object drops from 50 units above
    /// to its position plus KSpring.SPRING_HEIGHT after a 0.5 second delay, then "Spring" is called
    /// on it. The coroutine finishes after 10 frames, long before the tweens end.
    /// </summary>
    public IEnumerator CoFx()
    {
        for (int i = 0; i < m_goTiles.Count; ++i)
        {
            GameObject goTile = m_goTiles[i];
            goTile.SetActive(true);
            Transform tm = goTile.transform;
            // The original position is captured before the object is moved, because it is the
            // tween's target.
            Vector3 pos = tm.position;
            tm.position = new Vector3(pos.x, pos.y - 30.0f, pos.z);
            tm.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            float sec = UnityEngine.Random.Range(1.0f, 2.0f);
            iTween.MoveTo(goTile, iTween.Hash("position", pos, "time", sec, "easetype", iTween.EaseType.easeInOutQuart));
            iTween.ScaleTo(goTile, iTween.Hash("scale", UnityEngine.Vector3.one, "time", sec, "easetype", iTween.EaseType.easeInOutQuart));
        }

        for (int i = 0; i < m_goObjects.Count; ++i)
        {
            GameObject goTile = m_goObjects[i];
            goTile.SetActive(true);
            Transform tm = goTile.transform;
            Vector3 pos = tm.position;
            Vector3 newPos = new Vector3(pos.x, pos.y + KSpring.SPRING_HEIGHT, pos.z);
            tm.position = new Vector3(pos.x, pos.y + 50.0f, pos.z);

            float sec = UnityEngine.Random.Range(1.0f, 2.0f);

            // Objects stop SPRING_HEIGHT above their resting point; the "Spring" message sent when
            // the tween completes acts on the object itself.
            iTween.MoveTo(goTile, iTween.Hash("position", newPos, "time", sec, "delay", 0.5f, "easetype", iTween.EaseType.easeInCubic, "oncomplete", "Spring", "oncompletetarget", goTile));
        }

        for (int i = 0; i < 10; ++i)
        {
            yield return null;
        }
    }
}
