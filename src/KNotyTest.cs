/*
 * Pressing F1 passes every BoxCollider object under m_selectPanel to UICamera.AddNotiBlockObj.
 * Pressing F2 passes the same objects to UICamera.RemoveNotiBlockObj.
 */
using UnityEngine;

public class KNotyTest : MonoBehaviour
{
    public UIPanel  m_selectPanel;


	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
        if( Input.GetKeyDown( KeyCode.F1 ) )
        {
            // Passing true includes colliders on inactive objects, so hidden parts of the panel
            // are also covered.
            BoxCollider[] bcs = m_selectPanel.gameObject.GetComponentsInChildren<BoxCollider>( true );

            if (bcs == null)
                return;

            for (int i = 0; i < bcs.Length; ++i)
            {
                BoxCollider bc = bcs[i];
                UICamera.AddNotiBlockObj(bc.gameObject);
            }
        }
        if (Input.GetKeyDown(KeyCode.F2))
        {
            BoxCollider[] bcs = m_selectPanel.gameObject.GetComponentsInChildren<BoxCollider>(true);

            if (bcs == null)
                return;

            for (int i = 0; i < bcs.Length; ++i)
            {
                BoxCollider bc = bcs[i];
                UICamera.RemoveNotiBlockObj(bc.gameObject);
            }

        }
	}
}
