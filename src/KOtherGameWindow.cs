/*
 * Wires click handlers to three child objects of this window.
 */
using UnityEngine;

public class KOtherGameWindow : KWindow
{
    #region Base Unity Method
    public KOtherGameWindow()
	{		
	}
	
	/// <summary>
	/// Init finds the children named FF, CN and BZ and gives each its own handler through
	/// UIEventListener. This replaces any onClick delegate already on those listeners.
	/// </summary>
	public override bool Init()
	{
		base.Init();

        GameObject go = KUtil.FindGameObjectByName(gameObject, "FF");
        UIEventListener.Get(go).onClick = this.OnClickFF;
        
        go = KUtil.FindGameObjectByName(gameObject, "CN");
        UIEventListener.Get(go).onClick = this.OnClickCN;

        go = KUtil.FindGameObjectByName(gameObject, "BZ");
        UIEventListener.Get(go).onClick = this.OnClickBZ;

        return true;
	}

    #endregion

    #region Custom Method
    void OnClickFF(GameObject go)
    {            
    }
    void OnClickCN(GameObject go)
    {            
    }
    void OnClickBZ(GameObject go)
    {
    }
    #endregion
}
