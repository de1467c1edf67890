using UnityEngine;

public class KTestMissile : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            // Constant velocity of 7 units per second along +Z; needs a Rigidbody on this object.
            Vector3 target = new Vector3(0, 0, 1);
            target.Normalize();

            target *= 7;

            Rigidbody rb = gameObject.GetComponent<Rigidbody>();

            rb.velocity = target;
        }
    }
}
