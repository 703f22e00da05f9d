using UnityEngine;

public class ParticleDelete : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removes effect objects after 5 seconds so spent particles do not pile up.
        Destroy(gameObject, 5);
    }
}
