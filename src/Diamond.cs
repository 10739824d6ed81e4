using UnityEngine;

/// <summary>
/// A diamond on the fruit. When a knife collects it, or the level completes, it flies off and is destroyed.
/// </summary>
public class Diamond : MonoBehaviour
{
    private void OnEnable()
    {
        EventsManager.OnTheLevelCompletion += addforcerandom;
    }
    private void OnDisable()
    {
        EventsManager.OnTheLevelCompletion -= addforcerandom;
    }

    public void addforcerandom()
    {
        // Detaches the diamond's parent from the fruit, so it no longer turns with it.
        transform.parent.parent = null;
        Vector3 forceDirection = Quaternion.AngleAxis(Random.Range(0, 360), Vector3.forward) * Vector3.right;

        GetComponent<Collider2D>().enabled = false;
        GetComponent<Rigidbody2D>().gravityScale = 2;
        GetComponent<Rigidbody2D>().AddForce(forceDirection * 200);
        GetComponent<Rigidbody2D>().AddTorque(Random.Range(-500, 500));
        Invoke("DestroythisObject", 3);
    }
    //destroy gameobject after 3 sec
    void DestroythisObject()
    {
        Destroy(gameObject);
    }
}
