using UnityEngine;

public class KDestroyWall : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Destroys whatever enters this trigger, with no filtering by type or tag.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
