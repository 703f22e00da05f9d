/*
 * Lets the player throw a knife with E and a bomb with Q, each spawned at throwPoint. Each throw
 * is gated by its own cooldown timer, which counts up from zero after a throw. Update checks both
 * keys, then advances each timer until it passes its cooldown and fills the matching UI image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class Throwables : MonoBehaviour
{
    public GameObject[] throwables;
    public Transform throwPoint;
    public float cooldownKnife;
    public float currentCooldownKnife;
    public float cooldownBomb;
    public float currentCooldownBomb;
    public Image bombUI;
    public Image knifeUI;

    // Update is called once per frame
    void Update()
    {
        ThrowKnife();
        ThrowBomb();
        if (currentCooldownKnife <= cooldownKnife)
        {
            currentCooldownKnife += Time.deltaTime;
            // The fill uses a fixed 15 s scale, e.g. 7.5 s after a throw gives 0.5.
            knifeUI.fillAmount = currentCooldownKnife / 15f;
        }
        if (currentCooldownBomb <= cooldownBomb)
        {
            currentCooldownBomb += Time.deltaTime;
            bombUI.fillAmount = currentCooldownBomb / 60f;
        }
    }

    void ThrowKnife()
    {
        if (Input.GetKeyDown(KeyCode.E) && currentCooldownKnife >= cooldownKnife)
        {
            FindObjectOfType<AudioManager>().Play("KnifeThrow");
            Instantiate(throwables[0], throwPoint.position, throwPoint.rotation);
            currentCooldownKnife = 0f;
        }
    }

    void ThrowBomb()
    {
        if (Input.GetKeyDown(KeyCode.Q) && currentCooldownBomb >= cooldownBomb)
        {
            Instantiate(throwables[1], throwPoint.position, throwPoint.rotation);
            currentCooldownBomb = 0f;
        }
    }
}
