/*
 * Moves a map piece into place once the champion comes near. Init records the resting position and
 * offsets the object vertically by height. CoGenerateTile then checks each frame until the
 * champion is within CHECK_DISTANCE on the ground plane, and tweens the object back to rest.
 * CoGenerateObject does the same but tweens to a point above rest after a 0.5 second delay, then
 * calls Spring on this object.
 */
using UnityEngine;
using System.Collections;

public class KMapObject : MonoBehaviour
{
    public Transform m_tm;
    public Transform m_targetTM;
	public Vector3 m_originPos = Vector3.zero;
	public bool m_active = false;
    const float CHECK_DISTANCE = 15.0f;

    public bool Init(float height)
    {
        m_tm = transform;
		m_originPos = m_tm.position;

        m_tm.position = new Vector3(m_tm.position.x, m_tm.position.y + height, m_tm.position.z);
        return true;
    }

    public IEnumerator CoGenerateTile()
    {
        if(null == m_targetTM)
        {
            // The target is looked up only if none was assigned, and then it follows the
            // champion's transform.
            m_targetTM = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.gameObject.transform;
        }
        while(true)
        {
            Vector3 pos1 = m_tm.position;
            Vector3 pos2 = m_targetTM.position;
            // Heights are zeroed so only horizontal distance counts, e.g. a piece 40 units above
            // the champion still triggers when directly over it.
            pos1.y = 0.0f;
            pos2.y = 0.0f;
            if(KUtil.IsInsideDistance(pos1, pos2, CHECK_DISTANCE))
            {
                // A random 0.5 to 1 second duration staggers pieces that trigger together.
                // m_active is cleared and the loop ends after a single trigger.
                float time = Random.Range(0.5f, 1.0f);
                m_active = false;
				iTween.MoveTo(gameObject, iTween.Hash("position", m_originPos, "time", time, "easetype", iTween.EaseType.easeInOutQuart));
                yield break;
            }

            yield return null;
        }
    }

    public IEnumerator CoGenerateObject()
    {
        if(null == m_targetTM)
        {
            m_targetTM = KMonoSingletonGeneratable<KActorManager>.Instance.Chamion.gameObject.transform;
        }

        while(true)
        {
            Vector3 pos1 = m_tm.position;
            Vector3 pos2 = m_targetTM.position;
            pos1.y = 0.0f;
            pos2.y = 0.0f;

            // The destination sits KSpring.SPRING_HEIGHT above the resting position recorded in
            // Init.
            Vector3 springPos = new Vector3(m_originPos.x, m_originPos.y + KSpring.SPRING_HEIGHT, m_originPos.z);
            if(KUtil.IsInsideDistance(pos1, pos2, CHECK_DISTANCE))
            {
                float time = Random.Range(0.5f, 1.0f);
                m_active = false;
                iTween.MoveTo(gameObject, iTween.Hash("position", springPos, "time", time, "delay", 0.5f, "easetype", iTween.EaseType.easeInCubic,
                    "oncomplete", "Spring", "oncompletetarget", gameObject));
                yield break;
            }

            yield return null;
        }
    }

    IEnumerator CoFallSound(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        KSoundManager soundM = KMonoSingletonGeneratable<KSoundManager>.Instance;
        soundM.PlaySoundFx("kfx_landing_0001");
    }

    IEnumerator CoRiseSound(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        KSoundManager soundM = KMonoSingletonGeneratable<KSoundManager>.Instance;
        soundM.PlaySoundFx("kfx_rise_0001");
    }
}
