/*
 * Debug keys F1 to F7 strip and re-equip parts on m_character. To equip, the code makes a
 * temporary copy of a prefab or Resources asset at the origin. Each SkinnedMeshRenderer in that
 * copy is rebuilt as a new child of m_character, with its bones re-linked by name to m_character's
 * own skeleton. The copy is then destroyed. Removal finds a named transform under the character
 * and destroys it. F4 to F7 remove first and then add, so a part is replaced rather than stacked.
 */
using UnityEngine;

public class FTestChangeEquipment : MonoBehaviour
{
    public GameObject m_character;
    public GameObject m_body001;
    public GameObject m_body012;
    public GameObject m_body008;
    
    // Update is called once per frame
    private void Update()
    {
        UpdateTest();
    }

    private void UpdateTest()
    {
        // body 장비 제거
        if( Input.GetKeyUp( KeyCode.F1 ) )
        {
            RemoveEquipment("body");
        }

        // 모듈 001 장착
        if (Input.GetKeyUp(KeyCode.F2))
        {
            AddEquipment(m_body001);
        }
        // 모듈 012 장착
        if (Input.GetKeyUp(KeyCode.F3))
        {
            AddEquipment(m_body012);
        }

        // 모듈 001 장착 (기존 장비 제거 후)
        if (Input.GetKeyUp(KeyCode.F4))
        {
            RemoveEquipment("body");
            AddEquipment(m_body001);
        }
        // 모듈 012 장착 (기존 장비 제거 후)
        if (Input.GetKeyUp(KeyCode.F5))
        {
            RemoveEquipment("body");
            AddEquipment(m_body012);
        }
        // 모듈 008 장착 (기존 장비 제거 후)
        if (Input.GetKeyUp(KeyCode.F6))
        {
            RemoveEquipment("body");
            AddEquipment(m_body008);
        }
        if (Input.GetKeyUp(KeyCode.F7))
        {
            RemoveEquipment("hair");
            AddEquipment("character/parts/hair_001");
        }
    }

    private void RemoveEquipment(string name)
    {
        // If nothing named this way is found, the method returns and nothing is destroyed.
        Transform findTrans = FUtil.GetTransformByName(m_character.transform, name);
        if (null == findTrans)
            return;

        Destroy(findTrans.gameObject);
    }

    private void AddEquipment(string path)
    {
        GameObject go = Resources.Load(path) as GameObject;
        AddEquipment(go);

    }
    private void AddEquipment(GameObject go)
    {
        // The copy only supplies renderers, meshes and bone names. It is destroyed at the end of
        // the method, so nothing from it stays in the scene.
        GameObject newGo = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
        newGo.name = go.name;
        
        SkinnedMeshRenderer[] renderers = newGo.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer r in renderers)
        {
            ProcessBonedObject(r);
        }

        Destroy(newGo);

    }

    private void ProcessBonedObject(SkinnedMeshRenderer ThisRenderer)
    {
        // The new object takes the renderer's object name, and that name is what a later
        // RemoveEquipment call has to match.
        GameObject childObj = new GameObject(ThisRenderer.gameObject.name);
        childObj.transform.parent = m_character.transform;
        SkinnedMeshRenderer mySkinnedMesh = childObj.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;

        // setting up bones
        Transform[] myBones = new Transform[ThisRenderer.bones.Length];
        for (int j = 0; j < ThisRenderer.bones.Length; j++)
        {
            // Bones are matched by name in the same order as the source array. This keeps the
            // mesh's bone indices valid, but a name missing from the character leaves a null
            // entry.
            myBones[j] = FindChildByName(ThisRenderer.bones[j].name, m_character.transform);
        }
        mySkinnedMesh.bones = myBones;

        mySkinnedMesh.sharedMesh = ThisRenderer.sharedMesh;
        mySkinnedMesh.materials = ThisRenderer.materials;
    }

    private Transform FindChildByName(string ThisName, Transform ThisGObj)
    {
        Transform ReturnObj;
        // This is a depth-first pre-order search. The node itself is checked before its children,
        // and the first match wins.
        if (ThisGObj.name == ThisName) return ThisGObj.transform;
        foreach (Transform child in ThisGObj)
        {
            ReturnObj = FindChildByName(ThisName, child);
            if (ReturnObj != null) return ReturnObj;
        }
        return null;
    }
}
