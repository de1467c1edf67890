/*
 * Owns one instance of every scene component, all added to the manager's own GameObject, and
 * switches between them. Init fills the table indexed by eSCENE_TYPE, starts from the empty NONE
 * scene and at once changes to TITLE. A change runs the current scene's OnExit to completion,
 * swaps the current scene, then runs the new OnEnter, with m_isChanging set for the whole
 * sequence. Tick forwards to whichever scene is current, including during a change.
 */
using UnityEngine;
using System.Collections;

public class KSceneManager : KMonoSingletonGeneratable<KSceneManager>
{
	private KScene m_currentScene = null;
	private KScene[] m_scenes = new KScene[(int) eSCENE_TYPE.MAX];
	private bool m_isChanging = false;

	public bool IsChaging
	{
		get { return m_isChanging; }
	}

	public bool Init()
	{
		m_scenes[(int) eSCENE_TYPE.NONE] = gameObject.AddComponent<KNoneScene>();
		m_scenes[(int) eSCENE_TYPE.TITLE] = gameObject.AddComponent<KTitleScene>();
        m_scenes[(int)eSCENE_TYPE.CREDIT] = gameObject.AddComponent<KCreditScene>();
		m_scenes[(int) eSCENE_TYPE.LOBBY] = gameObject.AddComponent<KLobbyScene>();
		m_scenes[(int) eSCENE_TYPE.GAME] = gameObject.AddComponent<TalreLorScene>();
		m_scenes[(int) eSCENE_TYPE.TOWER] = gameObject.AddComponent<KTowerScene>();
        m_scenes[(int)eSCENE_TYPE.DRAGONWORLD] = gameObject.AddComponent<KDragonWorldScene>();
        m_scenes[(int)eSCENE_TYPE.CHALLENGE] = gameObject.AddComponent<KChallengeScene>();
        m_scenes[(int)eSCENE_TYPE.LEVELDUNGEON] = gameObject.AddComponent<KLevelDungeonScene>(); 
        m_scenes[(int)eSCENE_TYPE.GUILDDUNGEON] = gameObject.AddComponent<KGuildDungeonScene>(); 

		// Every index below MAX must have been filled above; an empty slot would throw a null
		// reference here.
		for(int i=0; i < (int)eSCENE_TYPE.MAX; ++i)
			m_scenes[i].SceneType = (eSCENE_TYPE)i;
		
		m_currentScene = m_scenes[(int)eSCENE_TYPE.NONE];
		ChangeScene(eSCENE_TYPE.TITLE);

		return true;
	}

	public void Tick()
	{
		m_currentScene.Tick();
	}

	public void ChangeScene(eSCENE_TYPE scene)
	{
		StartCoroutine(CoChangeScene(scene));
	}

	IEnumerator CoChangeScene(eSCENE_TYPE scene)
	{
		m_isChanging = true;
		yield return m_currentScene.OnExit();
		
		m_currentScene = m_scenes[(int)scene];
		yield return m_currentScene.OnEnter();

		m_isChanging = false;
    }

	public KScene GetCurrentScene()
	{
		return m_currentScene;
	}


	public eSCENE_TYPE GetCurrentSceneType()
	{
		return m_currentScene.GetSceneType();
	}

	public void SetTitleMsg(string msg)
	{
		// The cast holds because Init stores KTitleScene in the TITLE slot; these helpers reach
		// the title scene even when it is not current.
		KTitleScene titleScene = (KTitleScene)m_scenes[(int)eSCENE_TYPE.TITLE];
		titleScene.SetTitleMsg(msg);
	}

	public void StopConnectMsg()
	{
		KTitleScene titleScene = (KTitleScene)m_scenes[(int)eSCENE_TYPE.TITLE];
		titleScene.StopConnectMsg();
	}

	public void StartEnterWorldMsg()
	{
		KTitleScene titleScene = (KTitleScene)m_scenes[(int)eSCENE_TYPE.TITLE];
		titleScene.StartEnterWorldMsg();
	}

	public void StopEnterWorldMsg()
	{
		KTitleScene titleScene = (KTitleScene)m_scenes[(int)eSCENE_TYPE.TITLE];
		titleScene.StopEnterWorldMsg();
	}
}
