using UnityEngine;

public class AiSeparation : MonoBehaviour
{
    public GameObject[] ai;
    public float spaceBetween;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Rebuilt every frame, so enemies spawned or destroyed since the last frame are included
        // without registration.
        ai = GameObject.FindGameObjectsWithTag("Enemy");

        foreach (GameObject a in ai)
        {
            if (a != gameObject)
            {
                if (Vector2.Distance(a.transform.position, transform.position) <= spaceBetween)
                {
                    // Points away from the neighbour; its length grows with distance, so the push
                    // is weakest when the two are closest.
                    Vector2 direction = transform.position - a.transform.position;
                    transform.Translate(direction * Time.deltaTime);
                }
            }
        }
    }
}
