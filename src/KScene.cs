/*
 * Base class for scenes driven by KSceneManager: coroutine enter and exit hooks, a per-frame Tick,
 * and the scene type the manager assigns.
 */
using UnityEngine;
using System.Collections;

public abstract class KScene : MonoBehaviour
{
	protected eSCENE_TYPE m_type;
	protected bool m_active;

	public abstract IEnumerator OnEnter();
	public abstract void Tick();
	public abstract IEnumerator OnExit();

	public IEnumerator CoFrameSkip(int frameCount)
	{
		for(int ii = 0; ii <frameCount; ++ii)
		{
			yield return null;
		}
	}

	public eSCENE_TYPE GetSceneType()
	{
		return m_type;
	}

	public eSCENE_TYPE SceneType
	{
		set
		{
			m_type = value;
		}
	}
}
