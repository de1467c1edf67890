/*
 * Spawns, tracks, ticks and destroys every in-game actor: the player champion, an enemy champion,
 * pets, monsters, missiles, drop items, drop money and a display mannequin. Each Create method
 * builds a GameObject under one of four root nodes, attaches a cloned model with a KAvatar and
 * usually a shadow, initialises the actor, and appends it to its typed list and usually to
 * m_actors. Tick drives each list once per call and recomputes whether every enemy is dead, while
 * the Find methods run linear scans over the same lists for targeting and pickup. The Remove
 * methods and Clear take objects out of the lists and destroy their GameObjects, so the lists and
 * the scene stay in step only through these calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class KActorManager : KMonoSingletonGeneratable<KActorManager> {

	/// <summary>
	/// Pets created by CreatePet; they are ticked and searched separately from m_units.
	/// </summary>
	public List<KPet>			m_mercenarys;
	/// <summary>
	/// Fighting units: the player champion, the enemy champion and all monsters share this list, so
	/// loops over it that mean only enemies must skip the champion by ID or by team.
	/// </summary>
	public List<KUnit>			m_units;
	public List<KMissile>		m_missiles;
	public List<KDropItem>		m_dropItems;
	public List<KDropMoney>		m_dropMoneys;
	/// <summary>
	/// Fake drop items created with fake set to true; they are ticked but never swept by
	/// UpdateRemove.
	/// </summary>
	public List<KDropItem>		m_vitualDropItems;

	/// <summary>
	/// Flat list used by Clear to destroy everything spawned in bulk; the player champion and the
	/// mannequin are never added here, so Clear leaves them alive.
	/// </summary>
	public List<KActor>			m_actors;

	/// <summary>
	/// Shared ID counter for missiles, pets and monsters, starting at 10001 so it never collides
	/// with the fixed IDs 1 (champion) and 2 (enemy champion); e.g. a monster then a pet get 10001
	/// and 10002.
	/// </summary>
	int							m_unitID		= 10001;

	GameObject					m_goRootChampion;
	GameObject					m_goRootUnit;
	GameObject					m_goRootMissile;
	GameObject					m_goRootDropItem;

	KChampion					m_champion;
	KMannequin					m_mannequin;

	/// <summary>
	/// Recomputed on every Tick; stays true when m_units holds only the champion or is empty.
	/// </summary>
	bool						m_allDieEnemy;

	public KChampion			Chamion { 
		get { 
			return m_champion; 
		} 
	}

	public KMannequin			Mannequin { 
		get { 
			return m_mannequin; 
		} 
	}

	/// <summary>
	/// Builds the four parent nodes under the manager and allocates every list; any other method
	/// called before Awake would hit null lists.
	/// </summary>
	public void Awake()
	{
		m_goRootChampion						= new GameObject( "root_champion" );
		m_goRootUnit							= new GameObject( "root_unit" );
		m_goRootMissile							= new GameObject( "root_missile" );
		m_goRootDropItem						= new GameObject( "root_dropitem" );

		KUtil.AttachNodeIdentity( gameObject, m_goRootChampion );
		KUtil.AttachNodeIdentity( gameObject, m_goRootUnit );
		KUtil.AttachNodeIdentity( gameObject, m_goRootMissile );
		KUtil.AttachNodeIdentity( gameObject, m_goRootDropItem );

		m_mercenarys			= new List< KPet >();
		m_units					= new List< KUnit >();
		m_missiles				= new List< KMissile >();
		m_dropItems				= new List< KDropItem >();
		m_dropMoneys			= new List< KDropMoney >();
		m_vitualDropItems		= new List< KDropItem >();
		m_actors				= new List< KActor >();
	}

	public bool Init()
	{
		return true;
	}

	/// <summary>
	/// The null test also skips actors destroyed earlier through a Remove method, since destroyed
	/// Unity objects compare equal to null; m_champion and m_mannequin are not reset, so a later
	/// CreateChampion reuses the same champion.
	/// </summary>
	public void Clear()
	{
		for( int i = 0; i < m_actors.Count; ++i )
		{
			KActor act = m_actors[ i ];
			if( null == act )
				continue;
			NGUITools.Destroy( act.gameObject );
		}
		m_actors.Clear();
		m_dropItems.Clear();
		m_dropMoneys.Clear();
		m_vitualDropItems.Clear();
		m_missiles.Clear();
		m_units.Clear();
		m_mercenarys.Clear();
	}

	/// <summary>
	/// Every unit on the champion's team is skipped; the enemy champion is also created with Team
	/// RED, so it is skipped as well, and only the BLUE monsters change mode.
	/// </summary>
	public void SetMonsterRageMode( bool isRangeMode )
	{
		for (int i=m_units.Count-1; i>=0; --i)
		{
			KUnit unit = m_units[i];
			// Reads m_champion.Team, so a champion must exist before this is called.
			if( unit.Team == m_champion.Team )
				continue;
			unit.SetRageMode( isRangeMode );
		}
	}

	/// <summary>
	/// Clears the target of every pet, leaving monsters' targets untouched.
	/// </summary>
	public void ClearTargetPet()
	{
		for (int i=m_mercenarys.Count-1; i>=0; --i)
		{
			KUnit unit = m_mercenarys[i];	
			unit.TagetActor = null;
		}
	}

	/// <summary>
	/// Ticks the champion, then pets, enemies, missiles, drop items, drop money, fake drops and the
	/// mannequin, in that order.
	/// </summary>
	public void Tick()
	{	
		if (null != m_champion)
		{
			m_champion.Tick();
		}

		// Each loop runs backwards so that a tick removing its own actor (through RemoveUnit or
		// RemoveMissile) shifts only entries already visited.
		for (int i=m_mercenarys.Count-1; i>=0; --i)
		{
			KUnit unit = m_mercenarys[i];
			unit.Tick();
		}

		// Starts true and is cleared by the first living enemy found; the champion is skipped by
		// ID, but the enemy champion (ID 2) counts as an enemy here.
		m_allDieEnemy = true;
		for (int i=m_units.Count-1; i>=0; --i)
		{
			KUnit unit = m_units[i];
			// Dereferences m_champion even though the check above allowed it to be null.
			if( unit.ID == m_champion.ID )
				continue;

			unit.Tick();

			if( false == unit.IsDie() )
				m_allDieEnemy = false;
		}

		for (int i=m_missiles.Count-1; i>=0; --i)
		{
			KMissile missile = m_missiles[i];
			missile.Tick();
		}
				
		for (int i=m_dropItems.Count-1; i>=0; --i)
		{
			KDropItem item = m_dropItems[i];
			item.Tick();
		}

		for (int i=m_dropMoneys.Count-1; i>=0; --i)
		{
			KDropMoney item = m_dropMoneys[i];
			item.Tick();
		}

		for (int i=m_vitualDropItems.Count-1; i>=0; --i)
		{
			KDropItem item = m_vitualDropItems[i];
			item.Tick();
		}

		if (null != m_mannequin)
		{
			m_mannequin.Tick();
		}
	}

	/// <summary>
	/// Pulls idle enemies onto the champion: only units in PATROL or STAND switch to TRACE, so
	/// fighting or dead units keep their state.
	/// </summary>
	public void Aggro()
	{
		for( int i = m_units.Count - 1; i >= 0; --i )
		{
			KUnit unit = m_units[ i ];
			if( unit.ID == m_champion.ID )
				continue;

			if( unit.CurrentState == eUNIT_STATE.PATROL || unit.CurrentState == eUNIT_STATE.STAND )
			{
				unit.TagetActor = m_champion;
				unit.SetNextState( eUNIT_STATE.TRACE );
			}
		}
	}

	/// <summary>
	/// Appends the champion without checking for it, so calling this while it is already in m_units
	/// leaves it listed twice and ticked or searched twice.
	/// </summary>
	public void AddChampion()
	{
		if( null != m_champion )
		{
			m_units.Add( ( KUnit ) m_champion );
		}
	}

	public KChampion GetChampion()
	{
		return m_champion;
	}

	/// <summary>
	/// The champion gets the state directly and, when it is also in m_units, a second time through
	/// the loop.
	/// </summary>
	public void SetNextStateAllUnit( eUNIT_STATE state ) 
	{
		m_champion.SetNextState( state );

		for( int i = m_units.Count - 1; i >= 0; --i )
		{
			KUnit unit = m_units[ i ];

			unit.SetNextState( state );
		}

		for( int i = m_mercenarys.Count - 1; i >= 0; --i )
		{
			KUnit unit = m_mercenarys[ i ];
			unit.SetNextState( state );
		}
	}

	/// <summary>
	/// Sweeps only m_dropItems; drop money and fake drops are removed through RemoveDrop and
	/// RemoveVirtualDropItem instead.
	/// </summary>
	public void UpdateRemove()
	{
		// drop item
		for (int i=m_dropItems.Count-1; i>=0; --i)
		{
			KDropItem item = m_dropItems[i];
			if( false == item.IsRemove() )
				continue;
			// Removed from the list before destruction so later scans never see the dying item;
			// m_actors still holds the reference until Clear.
			m_dropItems.RemoveAt(i);
			NGUITools.Destroy( item.gameObject );
		}
	}

	/// <summary>
	/// Lets drop items be updated on their own, outside Tick, and sweeps those flagged for removal
	/// in the same call.
	/// </summary>
	public void TickDropItem()
	{
		for (int i=m_dropItems.Count-1; i>=0; --i)
		{
			KDropItem item = m_dropItems[i];
			item.Tick();
		}

		UpdateRemove();
	}

	/// <summary>
	/// Linear search returning the first unit with the given ID, or null; champion IDs 1 and 2 are
	/// findable here once they are in m_units.
	/// </summary>
	public KUnit GetUnit( int ID )
	{
		for( int i = 0; i < m_units.Count; ++i )
		{
			if( ID != m_units[ i ].ID )
				continue;

			return m_units[ i ];
		}

		return null;
	}

	public KPet GetMercenaryByActorID( int actorId )
	{
		for (int i=0; i<m_mercenarys.Count; ++i)
		{
			if( actorId != m_mercenarys[i].ID )
				continue;

			return m_mercenarys[i];
		}

		return null;
	}

	/// <summary>
	/// Matches on the mercenary database ID (a ulong), not the runtime actor ID used by
	/// GetMercenaryByActorID.
	/// </summary>
	public KPet GetMercenaryByDBID( ulong ID )
	{
		for (int i=0; i<m_mercenarys.Count; ++i)
		{
			if( ID != m_mercenarys[i].MercenaryInfo.m_mercenaryId )
				continue;

			return m_mercenarys[i];
		}
		
		return null;
	}

	/// <summary>
	/// Returns the first pet whose m_unitIndex is 1001, or null.
	/// </summary>
	public KPet GetCat()
	{
		for (int i=0; i<m_mercenarys.Count; ++i)
		{
			if( 1001 != m_mercenarys[i].MercenaryInfo.m_unitIndex )
				continue;
			
			return m_mercenarys[i];
		}
		
		return null;
	}

	/// <summary>
	/// Returns the first pet that is not unit index 1001 and has a non-zero m_equipSlot, cast to
	/// KBattlePet.
	/// </summary>
	public KBattlePet GetEquipBattlePet()
	{
		for (int i=0; i<m_mercenarys.Count; ++i)
		{
			if( 1001 == m_mercenarys[i].MercenaryInfo.m_unitIndex )
				continue;

			if( 0 == m_mercenarys[i].MercenaryInfo.m_equipSlot )
				continue;

			return (KBattlePet) m_mercenarys[i];
		}
		return null;
	}

	/// <summary>
	/// Money drops get a random yaw and sit on the IGNORE layer, unlike item drops which use UNIT.
	/// </summary>
	public KDropMoney CreateDropMoney( Vector3 pos, int money )
	{
		GameObject go											= new GameObject( "drop_money" );	
		KUtil.AttachNode( m_goRootDropItem, go );
		
		Transform trn											= go.transform;
		trn.position											= pos;
		// Random yaw from 0 to 360 degrees about the world up axis so piles of drops don't all
		// face one way.
		trn.rotation											= Quaternion.AngleAxis( Random.Range( 0.0f, 360.0f ), Vector3.up ) ;
		
		KDropMoney dmoney										= go.AddComponent<KDropMoney>();
		dmoney.m_money											= money;

		GameObject goRes										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "model/item_drop/coin_001" );
		KAvatar avatar											= goRes.AddComponent< KAvatar >();
		KUtil.AttachNodeIdentity( go.gameObject, avatar.gameObject );
		
		GameObject goShadow										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "etc/shadow" );
		KUtil.AttachNodeIdentity( go.gameObject, goShadow.gameObject );
		// Shadow is lifted 0.1 above the root and squashed to half width and depth to suit the
		// small coin model.
		goShadow.transform.localPosition						= new Vector3( 0.0f, 0.1f, 0.0f );
		goShadow.transform.localScale							= new Vector3( 0.5f, 1.0f, 0.5f );
		goShadow.AddComponent<KShadow>();
		
		// Init runs after the model and shadow are attached, so it can rely on both children being
		// present.
		dmoney.Init();
		m_dropMoneys.Add( dmoney );
		m_actors.Add( dmoney );

		KUtil.SetLayer( go, LayerMask.NameToLayer( "IGNORE" ), true );

		return dmoney;
	}

	/// <summary>
	/// With fake set, the component is a KVirtualDropItem and goes into m_vitualDropItems;
	/// otherwise a KDropItem into m_dropItems; both also go into m_actors.
	/// </summary>
	public KDropItem CreateDropItem( int index, Vector3 pos, bool fake = false )
	{
		GameObject go											= new GameObject( "drop_item" );	
		KUtil.AttachNode( m_goRootDropItem, go );
		
		Transform trn											= go.transform;
		trn.position											= pos;
		trn.rotation											= Quaternion.AngleAxis( Random.Range( 0.0f, 360.0f ), Vector3.up ) ;
		
		KDropItem dItem											= null;
		if( fake )
		{
			dItem												= go.AddComponent<KVirtualDropItem>();
		}
		else
		{
			dItem												= go.AddComponent<KDropItem>();
		}

		// The drop table entry supplies the model file name, e.g. m_fileName "x" loads
		// "model/item_drop/x".
		KDropItemData dropData									= KMonoSingletonGeneratable<KDataManager>.Instance.GetDropItemDataByIndex( index );
		GameObject goRes										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( KString.Format( "model/item_drop/{0}", dropData.m_fileName ) );
		KAvatar avatar											= goRes.AddComponent< KAvatar >();
		KUtil.AttachNodeIdentity( go.gameObject, avatar.gameObject );

		GameObject goShadow										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "etc/shadow" );
		KUtil.AttachNodeIdentity( go.gameObject, goShadow.gameObject );
		goShadow.transform.localPosition						= new Vector3( 0.0f, 0.1f, 0.0f );
		goShadow.transform.localScale							= new Vector3( 0.5f, 1.0f, 0.5f );
		goShadow.AddComponent<KShadow>();
		
		dItem.Init();
		if( fake )
		{
			m_vitualDropItems.Add( dItem );
		}
		else
		{
			m_dropItems.Add( dItem );
		}
		m_actors.Add( dItem );

		KUtil.SetLayer( go, LayerMask.NameToLayer( "UNIT" ), true );

		return dItem;
	}

	/// <summary>
	/// Creates only an empty positioned node with a KMissile; the caller is left to add any model
	/// or setup, and must release it through RemoveMissile.
	/// </summary>
	public KMissile CreateMissile( Vector3 pos, Quaternion rot )
	{
		GameObject goRes										= new GameObject( "missile" );	
		KUtil.AttachNode( m_goRootMissile, goRes );

		Transform trn											= goRes.transform;
		trn.position											= pos;
		trn.rotation											= rot;

		KMissile missile										= goRes.AddComponent< KMissile >();
		missile.ID												= m_unitID++;
		
		m_missiles.Add( missile );
		m_actors.Add( missile );

		return missile;
	}

	/// <summary>
	/// Same as CreateMannequin except parts come from DefenceEquipItems; the previous m_mannequin
	/// is overwritten without being destroyed.
	/// </summary>
	public KMannequin CreateDefenceMannequin( Vector3 pos, Quaternion rot ) 
	{
		GameObject go											= new GameObject( "mannequin" );	
		KUtil.AttachNode( m_goRootChampion, go );
		
		Transform trn											= go.transform;
		trn.position											= pos;
		trn.rotation											= rot;

		// The mannequin is kept only in m_mannequin, not in any list, so Clear never destroys it;
		// RemoveManneguin does.
		m_mannequin												= go.AddComponent< KMannequin >();

		// resource id
		KChampionInfo champInfo									= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		KChampData champData									= KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData( champInfo.m_index );
		GameObject goRes										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( KString.Format( "model/{0}", champData.m_fileName ) );
		KAvatar avatar											= goRes.AddComponent< KAvatar >();
		KUtil.AttachNodeIdentity( m_mannequin.gameObject, avatar.gameObject );

		m_mannequin.SetModel( avatar );
		m_mannequin.Init();

		// Skin index 0 is passed, so the mannequin shows equipment parts without the equipped
		// skin.
		avatar.ChangeParts( champInfo.m_lawMakerIndex, champInfo.DefenceEquipItems, 0);

		// Every node under the mannequin is moved to the RTT layer, separating it from the UNIT
		// layer used by fighting actors.
		KUtil.SetLayer( go, LayerMask.NameToLayer( "RTT" ), true );
		
		return m_mannequin;
	}

	public KMannequin CreateMannequin( Vector3 pos, Quaternion rot ) 
	{
		GameObject go											= new GameObject( "mannequin" );	
		KUtil.AttachNode( m_goRootChampion, go );
		
		Transform trn											= go.transform;
		trn.position											= pos;
		trn.rotation											= rot;

		m_mannequin												= go.AddComponent< KMannequin >();

		// resource id
		KChampionInfo champInfo									= KMonoSingletonGeneratable<KMy>.Instance.ChampInfo;
		KChampData champData									= KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData( champInfo.m_index );
		GameObject goRes										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( KString.Format( "model/{0}", champData.m_fileName ) );
		KAvatar avatar											= goRes.AddComponent< KAvatar >();
		KUtil.AttachNodeIdentity( m_mannequin.gameObject, avatar.gameObject );

		m_mannequin.SetModel( avatar );
		m_mannequin.Init();

		avatar.ChangeParts( champInfo.m_lawMakerIndex, champInfo.CurrentEquipItems, 0);

		KUtil.SetLayer( go, LayerMask.NameToLayer( "RTT" ), true );
		
		return m_mannequin;
	}

	/// <summary>
	/// Builds an opponent from supplied champion info with the fixed ID 2 and Team RED, and
	/// registers it in both m_units and m_actors.
	/// </summary>
	public KEnemyChampion CreateEnemeyChampion( KChampionInfo champInfo, Vector3 pos, Quaternion rot )
	{
		GameObject go											= new GameObject( "enemy champion" );	
		KUtil.AttachNode( m_goRootChampion, go );
		
		Transform trn											= go.transform;
		trn.position											= pos;
		trn.rotation											= rot;

		KEnemyChampion kChampion								= go.AddComponent< KEnemyChampion >();
		
		// resource id
		KChampData champData									= KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData( champInfo.m_index );
		GameObject goRes										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( KString.Format( "model/{0}", champData.m_fileName ) );
		KUtil.AttachNodeIdentity( kChampion.gameObject, goRes );

		KAvatar avatar											= goRes.AddComponent< KAvatar >();
		// The avatar is initialised with its owner before the HP and dizzy bars are created and
		// parts are changed.
		avatar.Init( kChampion );
		avatar.CreateHPbar( KUtil.ConvertColor( 255, 197, 26 ), 2.0f );
		avatar.CreateDizzyBar( KUtil.ConvertColor( 26, 141, 255 ) );

		avatar.ChangeParts( champInfo.m_lawMakerIndex, champInfo.CurrentEquipItems, champInfo.m_equipedSkinIndex );
		kChampion.SetModel( avatar );
	
		GameObject goShadow										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "etc/shadow" );
		KUtil.AttachNodeIdentity( kChampion.gameObject, goShadow.gameObject );
		goShadow.transform.localPosition						= new Vector3( 0.0f, 0.01f, 0.0f );
		KShadow shadow											= goShadow.AddComponent<KShadow>();
		// The shadow starts disabled; the champion keeps a reference through its Shadow property.
		shadow.enabled											= false;

		kChampion.ID											= 2;
		kChampion.Index											= champInfo.m_index;
		kChampion.Shadow										= shadow;
		kChampion.Team											= eTEAM_TYPE.RED;
		kChampion.ChampionInfo									= champInfo;
		// InitAbility runs before Init, and ID, Team and ChampionInfo are set before both, so Init
		// can read them.
		kChampion.InitAbility( champInfo.m_index );
		kChampion.Init();
		
		m_units.Add( ( KUnit ) kChampion );
		m_actors.Add( kChampion );

		// 변신
		if (champInfo.m_equipedSkinIndex != 0)
		{
			kChampion.UpdateCostume(champInfo.m_equipedSkinIndex);
		}

		KUtil.SetLayer( go, LayerMask.NameToLayer( "UNIT" ), true );

		return kChampion;
	}

	/// <summary>
	/// Reuse path: when a champion already exists it is only moved, has its ability reset and
	/// avatar shown, and is appended to m_units again without a duplicate check.
	/// </summary>
	public KChampion CreateChampion( KChampionInfo champInfo, Vector3 pos, Quaternion rot )
	{
		// On this path Init, the model and the costume are not rebuilt, so changes in champInfo's
		// equipment or skin are not applied.
		if( null != m_champion )
		{
			m_champion.TM.position								= pos; 
			m_champion.TM.rotation								= rot;
			m_champion.InitAbility( champInfo.m_index );
			m_units.Add( ( KUnit ) m_champion );
			m_champion.SetVisibleAvatar( true );
			return m_champion;
		}

		GameObject go											= new GameObject( "champion" );	
		KUtil.AttachNode( m_goRootChampion, go );
		
		Transform trn											= go.transform;
		trn.position											= pos;
		trn.rotation											= rot;

		m_champion												= go.AddComponent< KChampion >();
		
		// resource id
		KChampData champData									= KMonoSingletonGeneratable<KDataManager>.Instance.GetChampData( champInfo.m_index );
		GameObject goRes										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( KString.Format( "model/{0}", champData.m_fileName ) );
		KUtil.AttachNodeIdentity( m_champion.gameObject, goRes );

		KAvatar avatar											= goRes.AddComponent< KAvatar >();
		avatar.Init( m_champion );
		avatar.CreateHPbar( KUtil.ConvertColor( 255, 197, 26 ), 2.0f );
		avatar.CreateDizzyBar( KUtil.ConvertColor( 26, 141, 255 ) );

		avatar.ChangeParts( champInfo.m_lawMakerIndex, champInfo.CurrentEquipItems, champInfo.m_equipedSkinIndex );
		m_champion.SetModel( avatar );
	
		GameObject goShadow										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetClone( "etc/shadow" );
		KUtil.AttachNodeIdentity( m_champion.gameObject, goShadow.gameObject );
		goShadow.transform.localPosition						= new Vector3( 0.0f, 0.01f, 0.0f );
		KShadow shadow											= goShadow.AddComponent<KShadow>();
		shadow.enabled											= false;

		// The player champion is always ID 1; GetMonsterCount, Tick and Aggro use this ID to tell
		// it apart from enemies.
		m_champion.ID											= 1;
		m_champion.Shadow										= shadow;
		m_champion.Team											= eTEAM_TYPE.RED;
		m_champion.ChampionInfo									= champInfo;
		m_champion.InitAbility( champInfo.m_index );
		m_champion.Init();

		// A skin index of 0 means none is equipped, so the costume update is skipped.
		if( 0 != champInfo.m_equipedSkinIndex )
		{
			m_champion.UpdateCostume( champInfo.m_equipedSkinIndex );
		}

		// Added to m_units but not m_actors, so it survives Clear and the same object is reused by
		// the next CreateChampion.
		m_units.Add( ( KUnit ) m_champion );

		KUtil.SetLayer( go, LayerMask.NameToLayer( "UNIT" ), true );

		return m_champion;
	}

	/// <summary>
	/// Two passes: the first drops every pet other than unit index 1001 from m_actors by matching
	/// IDs, the second deactivates those pets and removes them from m_mercenarys.
	/// </summary>
	public void DeleteBattlePet()
	{
		for (int i = 0; i < m_mercenarys.Count; ++i)
		{
			KPet pet										= m_mercenarys[ i ];
			if( 1001 == pet.MercenaryInfo.m_unitIndex )
				continue;

			for (int j = 0; j < m_actors.Count; ++j)
			{
				KActor actor								= m_actors[ j ];
				if( actor.ID != pet.ID )
					continue;

				// Remove is by reference and the inner loop stops at the first matching ID.
				m_actors.Remove( pet );
				break;
			}
		}

		// The index advances only when a pet is kept, because removing shifts the next pet into
		// the current slot.
		for( int i = 0; i < m_mercenarys.Count;  )
		{
			KPet pet										= m_mercenarys[ i ];
			if( 1001 == pet.MercenaryInfo.m_unitIndex )
			{
				++i;
				continue;
			}
			
			// Pets are deactivated, not destroyed, so their GameObjects remain in the scene.
			pet.gameObject.SetActive( false );
			m_mercenarys.Remove( pet );
		}
	}

	/// <summary>
	/// The pet's data row decides the component: m_isBattlePet 0 gives a plain KPet, any other
	/// value a KBattlePet.
	/// </summary>
	public KPet CreatePet( TypeDefine.W2MercenaryInfo mercenaryInfo, Vector3 pos, Quaternion rot )
	{
		GameObject go											= new GameObject( "pet" );	
		KUtil.AttachNode( m_goRootUnit, go );
		
		Transform trn											= go.transform;
		trn.position											= pos;
		trn.rotation											= rot;
		
		KPetData petData										= KMonoSingletonGeneratable<KDataManager>.Instance.GetPetData( ( int ) mercenaryInfo.m_unitIndex );
		string resName											= KString.Format( "model/{0}", petData.m_fileName );

		KPet pet											= null;
		if( 0 == petData.m_isBattlePet )
		{
			pet												= go.AddComponent< KPet >();
		}
		else
		{
			pet												= go.AddComponent< KBattlePet >();
		}

		GameObject loaded										= KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource( resName );
		GameObject goRes										= (GameObject)GameObject.Instantiate( loaded );
		KAvatar avatar											= goRes.AddComponent< KAvatar >();
		KUtil.AttachNodeIdentity( pet.gameObject, avatar.gameObject );
		// Uniform scale from the data row, e.g. m_scale 0.8 gives (0.8, 0.8, 0.8).
		avatar.gameObject.transform.localScale					= new Vector3( petData.m_scale, petData.m_scale, petData.m_scale );

		loaded													= KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource( "etc/shadow" );
		GameObject goShadow										= (GameObject)GameObject.Instantiate( loaded );
		KUtil.AttachNodeIdentity( pet.gameObject, goShadow.gameObject );
		goShadow.transform.localPosition						= new Vector3( 0.0f, 0.01f, 0.0f );
		KShadow shadow											= goShadow.AddComponent<KShadow>();
		shadow.enabled											= false;

		// Master is the current champion, which is null if no champion has been created yet.
		pet.Master												= m_champion;
		pet.MercenaryInfo										= mercenaryInfo;
		pet.Shadow												= shadow;

		pet.SetModel( avatar );
		pet.SetLevel( mercenaryInfo.m_level );
		pet.InitAbility( (int) mercenaryInfo.m_unitIndex );
		pet.Init();
		// Team and ID are set after Init, so Init sees their default values.
		pet.Team												= eTEAM_TYPE.RED;
		pet.ID													= m_unitID++;

		KUtil.SetLayer( go, LayerMask.NameToLayer( "UNIT" ), true );
		
		m_mercenarys.Add( pet );
		m_actors.Add( pet );

		return pet;
	}

	/// <summary>
	/// Creates a monster whose component type comes from m_logicName when set, or KHyperMonster
	/// otherwise; it mirrors CreateMonster step for step.
	/// </summary>
	public KHyperMonster CreateHyperMonster( int level, int index, Vector3 pos, Quaternion rot, eUNIT_GRADE unitGrade, System.Action DoCallback = null )
	{
		GameObject go											= new GameObject( "unit" );	
		KUtil.AttachNode( m_goRootUnit, go );
		
		Transform trn											= go.transform;
		trn.position											= pos;
		trn.rotation											= rot;
		
		KHyperMonster monster									= null;
		KUnitData monData										= KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData( index );



		if( false == string.IsNullOrEmpty( monData.m_logicName ) )
		{
			// The type is looked up by name at runtime; if the added component is not a
			// KHyperMonster, as yields null and the first use inside the try throws.
			monster 											= go.AddComponent( System.Type.GetType( monData.m_logicName ) ) as KHyperMonster;
		}
		else
		{
			monster 											= go.AddComponent<KHyperMonster>();
		}
		
		// A NullReferenceException anywhere below is swallowed: later steps are skipped and the
		// monster is returned as built so far, possibly absent from m_units and m_actors, or null.
		try
		{
			string resName										= KString.Format( "model/{0}", monData.m_fileName );
			
			GameObject loaded									= KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource( resName );
			GameObject goRes									= (GameObject)GameObject.Instantiate( loaded );
			KAvatar avatar										= goRes.AddComponent< KAvatar >();
			KUtil.AttachNodeIdentity( monster.gameObject, avatar.gameObject );
			avatar.gameObject.transform.localScale				= new Vector3( monData.m_scale, monData.m_scale, monData.m_scale );
			
			loaded												= KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource( "etc/shadow" );
			GameObject goShadow									= (GameObject)GameObject.Instantiate( loaded );
			KUtil.AttachNodeIdentity( monster.gameObject, goShadow.gameObject );
			goShadow.transform.localPosition					= new Vector3( 0.0f, 0.01f, 0.0f );
			KShadow shadow										= goShadow.AddComponent<KShadow>();
			shadow.enabled										= false;


			monster.UnitGrade									= unitGrade;
			monster.UnitData 									= monData;
			monster.Shadow 										= shadow;

			monster.SetModel( avatar );
			monster.SetLevel( level );
			monster.InitAbility( index );
			monster.Init();
			monster.Team										= eTEAM_TYPE.BLUE;
			// IDs come from the shared counter only after Init, so Init cannot rely on the final
			// ID.
			monster.ID 											= m_unitID++;
			
			// The shadow is deactivated as well as its KShadow component being disabled.
			goShadow.SetActive( false );
			KUtil.SetLayer( go, LayerMask.NameToLayer( "UNIT" ), true );
			m_units.Add( ( KUnit ) monster );
			m_actors.Add( monster );

			// The localised name is written back into the shared monster data row, so every
			// monster from that row sees it.
			monData.m_name										= KMonoSingletonGeneratable<KLanguageManager>.Instance.GetMonsterName( monData.m_langmonsterIdx );
			// Registers the new monster's ID, index and name with the player's champion info.
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddEnermyInfo( monster.ID, monData.m_index, monData.m_name );
			
			if( null == DoCallback )
			{
				// Without a callback, destruction is routed to TalreLorManager's DestoryEnemy.
				monster.DoDestory 								= KMonoSingletonGeneratable<TalreLorManager>.Instance.DestoryEnemy;
			}
			else
			{
				monster.DoDestory 								= DoCallback;
			}
	
			// The data row's shader is applied first and may be replaced by the grade shader
			// below.
			avatar.SHADER.SetGradeShader( monData.m_shaderType );

			// The literal "n" marks a row with no node to hide; otherwise the first matching child
			// is deactivated if found.
			if( "n" != monData.m_hideNodeName )
			{
				GameObject goHideNode							= KUtil.FindGameObjectByName( avatar.gameObject, monData.m_hideNodeName, true );
				if( null != goHideNode )
				{
					goHideNode.SetActive( false );
				}
			}

			// SPECIAL only swaps the shader; UNIQUE and EPIC both scale the model by 1.2 on top of
			// m_scale and use the UNIQUE shader, e.g. m_scale 1.5 becomes 1.8.
			switch( unitGrade )
			{
			case eUNIT_GRADE.SPECIAL:
				avatar.SHADER.SetGradeShader( eSHADER_TYPE.SPECIAL );
				break;
				
			case eUNIT_GRADE.UNIQUE:
				Vector3 scaleUnique							= avatar.gameObject.transform.localScale;
				scaleUnique *= 1.2f;
				avatar.gameObject.transform.localScale		= scaleUnique;
				avatar.SHADER.SetGradeShader( eSHADER_TYPE.UNIQUE );
				break;
				
			case eUNIT_GRADE.EPIC:
				Vector3 scaleEpic							= avatar.gameObject.transform.localScale;
				scaleEpic *= 1.2f;
				avatar.gameObject.transform.localScale		= scaleEpic;
				avatar.SHADER.SetGradeShader( eSHADER_TYPE.UNIQUE );
				break;
			}

			// The HP bar is placed at the data row's m_headupHeight and is created last, after any
			// rescale.
			avatar.CreateHPbar( Color.red, monData.m_headupHeight );
		}
		catch( System.NullReferenceException )
		{
		}
		return monster;
	}

	/// <summary>
	/// Same construction as CreateHyperMonster with KMonster as the default and required component
	/// type, including the swallowed NullReferenceException.
	/// </summary>
	public KMonster CreateMonster( int level, int index, Vector3 pos, Quaternion rot, eUNIT_GRADE unitGrade, System.Action DoCallback = null )
	{
		GameObject go											= new GameObject( "unit" );	
		KUtil.AttachNode( m_goRootUnit, go );
		
		Transform trn											= go.transform;
		trn.position											= pos;
		trn.rotation											= rot;
		
		KMonster monster										= null;
		KUnitData monData										= KMonoSingletonGeneratable<KDataManager>.Instance.GetMonData( index );
		
		
		
		if( false == string.IsNullOrEmpty( monData.m_logicName ) )
		{	
			monster 											= go.AddComponent( System.Type.GetType( monData.m_logicName ) ) as KMonster;
		}
		else
		{
			monster 											= go.AddComponent<KMonster>();
		}
		
		try
		{
			string resName										= KString.Format( "model/{0}", monData.m_fileName );
			
			GameObject loaded									= KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource( resName );
			GameObject goRes									= (GameObject)GameObject.Instantiate( loaded );
			KAvatar avatar										= goRes.AddComponent< KAvatar >();
			KUtil.AttachNodeIdentity( monster.gameObject, avatar.gameObject );
			avatar.gameObject.transform.localScale				= new Vector3( monData.m_scale, monData.m_scale, monData.m_scale );
			
			loaded												= KMonoSingletonGeneratable<KResourceManager>.Instance.GetResource( "etc/shadow" );
			GameObject goShadow									= (GameObject)GameObject.Instantiate( loaded );
			KUtil.AttachNodeIdentity( monster.gameObject, goShadow.gameObject );
			goShadow.transform.localPosition					= new Vector3( 0.0f, 0.01f, 0.0f );
			KShadow shadow										= goShadow.AddComponent<KShadow>();
			shadow.enabled										= false;
			
			
			monster.UnitGrade									= unitGrade;
			monster.UnitData 									= monData;
			monster.Shadow 										= shadow;
			
			monster.SetModel( avatar );
			monster.SetLevel( level );
			monster.InitAbility( index );
			monster.Init();
			monster.Team										= eTEAM_TYPE.BLUE;
			monster.ID 											= m_unitID++;
			
			goShadow.SetActive( false );
			KUtil.SetLayer( go, LayerMask.NameToLayer( "UNIT" ), true );
			m_units.Add( ( KUnit ) monster );
			m_actors.Add( monster );
			
			monData.m_name										= KMonoSingletonGeneratable<KLanguageManager>.Instance.GetMonsterName( monData.m_langmonsterIdx );
			KMonoSingletonGeneratable<KMy>.Instance.ChampInfo.AddEnermyInfo( monster.ID, monData.m_index, monData.m_name );
			
			if( null == DoCallback )
			{
				monster.DoDestory 								= KMonoSingletonGeneratable<TalreLorManager>.Instance.DestoryEnemy;
			}
			else
			{
				monster.DoDestory 								= DoCallback;
			}
			
			avatar.SHADER.SetGradeShader( monData.m_shaderType );
			
			if( "n" != monData.m_hideNodeName )
			{
				GameObject goHideNode							= KUtil.FindGameObjectByName( avatar.gameObject, monData.m_hideNodeName, true );
				if( null != goHideNode )
				{
					goHideNode.SetActive( false );
				}
			}
			
			switch( unitGrade )
			{
			case eUNIT_GRADE.SPECIAL:
				avatar.SHADER.SetGradeShader( eSHADER_TYPE.SPECIAL );
				break;
				
			case eUNIT_GRADE.UNIQUE:
				Vector3 scaleUnique							= avatar.gameObject.transform.localScale;
				scaleUnique *= 1.2f;
				avatar.gameObject.transform.localScale		= scaleUnique;
				avatar.SHADER.SetGradeShader( eSHADER_TYPE.UNIQUE );
				break;
				
			case eUNIT_GRADE.EPIC:
				Vector3 scaleEpic							= avatar.gameObject.transform.localScale;
				scaleEpic *= 1.2f;
				avatar.gameObject.transform.localScale		= scaleEpic;
				avatar.SHADER.SetGradeShader( eSHADER_TYPE.UNIQUE );
				break;
			}
			
			avatar.CreateHPbar( Color.red, monData.m_headupHeight );
		}
		catch( System.NullReferenceException )
		{
		}
		return monster;
	}

	/// <summary>
	/// Destroys the current mannequin's GameObject but leaves m_mannequin pointing at it.
	/// </summary>
	public void RemoveManneguin()
	{
		NGUITools.Destroy( m_mannequin.gameObject );
	}

	/// <summary>
	/// Looks in m_units first, then in pets, destroying and removing only the first match; m_actors
	/// keeps its reference.
	/// </summary>
	public void RemoveUnit( KUnit unit )
	{
		for( int i = m_units.Count - 1; i >= 0; --i )
		{
			KUnit find											= m_units[ i ];
			if( find != unit )
				continue;
			
			m_units.RemoveAt( i );
			NGUITools.Destroy( unit.gameObject );
			
			return;
		}

		for (int i=m_mercenarys.Count-1; i>=0; --i)
		{
			KUnit find											= m_mercenarys[ i ];
			if( find != unit )
				continue;
			
			m_mercenarys.RemoveAt( i );
			NGUITools.Destroy( unit.gameObject );
			
			return;
		}
	}

	/// <summary>
	/// Searches backwards and destroys only the first match; an unknown missile is ignored and not
	/// destroyed.
	/// </summary>
	public void RemoveMissile( KMissile missile )
	{
		for( int i = m_missiles.Count - 1; i >= 0; --i )
		{
			KMissile find										= m_missiles[ i ];
			if( find != missile )
				continue;
			
			m_missiles.RemoveAt( i );
			NGUITools.Destroy( missile.gameObject );
			
			return;
		}
	}
	
	/// <summary>
	/// Clears the pickup claim on every item drop so later scans may assign it again; money drops
	/// keep theirs.
	/// </summary>
	public void PickupUnitAllClear()
	{
		for (int i=m_dropItems.Count-1; i>=0; --i)
		{
			KDropItem item				= m_dropItems[i];		
			item.SetPickupUnit( null );
		}
	}

	/// <summary>
	/// Destroys and empties item and money drops only; fake drops and m_actors entries are left in
	/// place.
	/// </summary>
	public void RemoveAllDropObj()
	{
		for (int i=m_dropItems.Count-1; i>=0; --i)
		{
			KDropItem item				= m_dropItems[i];		
			NGUITools.Destroy( item.gameObject );
		}
		m_dropItems.Clear();

		for (int i=m_dropMoneys.Count-1; i>=0; --i)
		{
			KDropMoney item				= m_dropMoneys[i];		
			NGUITools.Destroy( item.gameObject );
		}
		m_dropMoneys.Clear();
	}

	/// <summary>
	/// Tries the item list first and the money list second, stopping at the first reference match
	/// in either.
	/// </summary>
	public void RemoveDrop( KDropItem item )
	{
		for( int i = m_dropItems.Count - 1; i >= 0; --i )
		{
			KDropItem find										= m_dropItems[ i ];
			if( find != item )
				continue;
			
			m_dropItems.RemoveAt( i );
			NGUITools.Destroy( item.gameObject );
			
			return;
		}

		for( int i = m_dropMoneys.Count - 1; i >= 0; --i )
		{
			KDropMoney find										= m_dropMoneys[ i ];
			if( find != item )
				continue;
			
			m_dropMoneys.RemoveAt( i );
			NGUITools.Destroy( item.gameObject );
			
			return;
		}
	}

	/// <summary>
	/// Destroys the object even when it wasn't in the list, since the result of Remove is ignored.
	/// </summary>
	public void RemoveVirtualDropItem( KVirtualDropItem item )
	{
		m_vitualDropItems.Remove( item );
		NGUITools.Destroy( item.gameObject );	
	}

	/// <summary>
	/// Picks the closest item drop whose class is enabled in the settings; with possibleCheck
	/// false, items not currently pickable also count.
	/// </summary>
	public KDropItem FindNearDropItem( KUnit unit, bool possibleCheck = true )
	{
		// Compared against squared distances, so only items within 1000 units (1000 squared is
		// 1000000) can be chosen.
		float distance											= 1000000.0f;
		KDropItem nearItem										= null;
		for( int i = m_dropItems.Count - 1; i >= 0; --i )
		{
			KDropItem item										= m_dropItems[ i ];
			if( possibleCheck && false == item.IsPossiblePickup )
				continue;

			// Classes outside these four are not filtered by any setting.
			switch( item.Item.m_class )
			{
			case eITEM_CLASS.NORMAL:
				if( false == KMonoSingletonGeneratable<KSettingManager>.Instance.GetNormal )
					continue;
				break;
				
			case eITEM_CLASS.RARE:
				if( false == KMonoSingletonGeneratable<KSettingManager>.Instance.GetRare )
					continue;
				break;
				
			case eITEM_CLASS.LEGEND:
				if( false == KMonoSingletonGeneratable<KSettingManager>.Instance.GetLegend )
					continue;
				break;
				
			case eITEM_CLASS.SET:
				if( false == KMonoSingletonGeneratable<KSettingManager>.Instance.GetSet )
					continue;
				break;
			}


			// Squared distance avoids a square root and keeps the nearest-first order unchanged.
			float dist											= Vector3.SqrMagnitude( item.transform.position - unit.transform.position );
			if( dist < distance )
			{
				distance										= dist;
				nearItem										= item;
			}
		}

		return nearItem;
	}

	/// <summary>
	/// Unlike the other searches this uses true distance, compared directly with the unit's sight
	/// distance.
	/// </summary>
	public KChampion FindNearChampion( KUnit unit )
	{
		if( null == m_champion )
			return null;
		
		if( false == m_champion.IsPossibleHit() )
			return null;

		if( Vector3.Distance( m_champion.transform.position, unit.transform.position ) <= ( float )unit.Ablility.m_sightDistance )
		{
			return m_champion;
		}
		return null;
	}

	/// <summary>
	/// The distance argument is compared with squared distances, so a radius of 4 must be passed as
	/// 16.
	/// </summary>
	public KUnit FindRandomEnemy( KUnit myUnit, float distance )
	{
		List< KUnit > units										= new List< KUnit >();

		for( int i = 0; i < m_units.Count; ++i )
		{
			KUnit unit											= m_units[ i ];

			if( false == unit.IsPossibleHit() )
				continue;

			if( myUnit.Team == unit.Team )
				continue;
			
			float dist											= Vector3.SqrMagnitude( unit.transform.position - myUnit.transform.position );
			if( dist < distance )
			{
				units.Add( unit );
			}
		}
		
		if( units.Count > 0 )
		{
			// Random.Range with int bounds excludes the upper bound, giving an index from 0 to
			// Count - 1.
			int rd												= Random.Range( 0, units.Count );
			return units[ rd ];
		}
		
		return null;
	}
	
	/// <summary>
	/// Nearest hittable unit on another team, limited to 1000 units by the squared starting value
	/// of 1000000.
	/// </summary>
	public KUnit FindNearEnemey( KUnit myUnit )
	{
		float distance											= 1000000.0f;
		KUnit nearUnit											= null;
		for( int i = 0; i < m_units.Count; ++i )
		{
			KUnit unit											= m_units[ i ];

			if( false == unit.IsPossibleHit() )
				continue;

			if( myUnit.Team == unit.Team )
				continue;
			
			float dist											= Vector3.SqrMagnitude( unit.transform.position - myUnit.transform.position );
			if( dist < distance )
			{
				distance										= dist;
				nearUnit										= unit;
			}
		}

		return nearUnit;
	}
	
	/// <summary>
	/// sight is a plain radius and is squared for the test, e.g. sight 5 accepts squared distances
	/// below 25; the null check lets the first unit in range win before distance starts tracking
	/// squared values.
	/// </summary>
	public KUnit FindNearEnemeyBySight( KUnit myUnit, float sight )
	{
		float distance											= sight;
		KUnit nearUnit											= null;
		for( int i = 0; i < m_units.Count; ++i )
		{
			KUnit unit											= m_units[ i ];
			
			if( false == unit.IsPossibleHit() )
				continue;
			
			if( myUnit.Team == unit.Team )
				continue;
			
			float dist											= Vector3.SqrMagnitude( unit.transform.position - myUnit.transform.position );
			if( dist < ( sight * sight ) && ( null == nearUnit || dist < distance ) )
			{
				distance										= dist;
				nearUnit										= unit;
			}
		}
		
		return nearUnit;
	}

	/// <summary>
	/// Claims every pickable money drop for the unit with no distance check.
	/// </summary>
	public void FindPossiblePickupMoney( KUnit myUnit )
	{
		for( int i = m_dropMoneys.Count - 1; i >= 0; --i )
		{
			KDropMoney item											= m_dropMoneys[ i ];
			if( false == item.IsPossiblePickup )
				continue;

			item.SetPickupUnit( myUnit );
		}
	}

	/// <summary>
	/// Claims only consumable drops whose item index already appears in stackItems and that lie
	/// within the given distance of the unit.
	/// </summary>
	public void FindPossiblePickupStackItem( KUnit myUnit, float distance, List< KItem > stackItems )
	{
		for( int j = m_dropItems.Count - 1; j >= 0; --j )
		{
			KDropItem item											= m_dropItems[ j ];
			if( false == item.IsPossiblePickup )
				continue;

			if( eITEM_TYPE.CONSUMABLE == item.Item.m_type )
			{
				bool isFind											= false;

				for( int i = 0; i < stackItems.Count; ++i )
				{
					if( item.Item.m_index != stackItems[ i ].m_index )
						continue;

					isFind											= true;
					break;
				}

				if( isFind && KUtil.IsInsideDistance( item.transform.position, myUnit.transform.position, distance ) )
				{
					item.SetPickupUnit( myUnit );
				}
			}
		}
	}

	/// <summary>
	/// Claims at most slotCount pickable drops in range with an enabled class; iterating backwards
	/// means the most recently dropped items are claimed first.
	/// </summary>
	public void FindPossiblePickupItem( KUnit myUnit, float distance, int slotCount, bool getNormal = true, bool getRare = true, bool getLegend = true, bool getSet = true )
	{
		for( int i = m_dropItems.Count - 1; i >= 0; --i )
		{
			KDropItem item												= m_dropItems[ i ];
			if( false == item.IsPossiblePickup )
				continue;

			switch( item.Item.m_class )
			{
			case eITEM_CLASS.NORMAL:
				if( false == getNormal )
					continue;
				break;

			case eITEM_CLASS.RARE:
				if( false == getRare )
					continue;
				break;

			case eITEM_CLASS.LEGEND:
				if( false == getLegend )
					continue;
				break;

			case eITEM_CLASS.SET:
				if( false == getSet )
					continue;
				break;
			}

			if( KUtil.IsInsideDistance( item.transform.position, myUnit.transform.position, distance ) && slotCount > 0  )
			{
				item.SetPickupUnit( myUnit );
				// slotCount is a local copy, so the caller's count is unchanged; with slotCount 0
				// nothing is claimed.
				--slotCount;
			}
		}
	}

	/// <summary>
	/// Returns the value cached by the last Tick, not a fresh scan.
	/// </summary>
	public bool IsAllDieEnemy()
	{
		return m_allDieEnemy;
	}

	/// <summary>
	/// Counts living units in m_units other than the champion, so the enemy champion is included;
	/// requires m_champion to be set.
	/// </summary>
	public int GetMonsterCount()
	{
		int count												= 0;
		for (int i=m_units.Count-1; i>=0; --i)
		{
			KUnit unit											= m_units[i];
			if( unit.ID == m_champion.ID )
				continue;

			if (unit.IsDie())
				continue;

			++count;
		}
		return count;
	}
}
