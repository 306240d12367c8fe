using UnityEngine;
using TMPro;
using UnityEngine.UI;
/// <summary>
/// Shows the dash cooldown as a radial fill, a rounded countdown and a red or green light.
/// </summary>
public class DashIndicator : MonoBehaviour
{
    [SerializeField] public Image Blur;
    [SerializeField] public Image Light;
    [SerializeField] public TextMeshProUGUI CooldwonTimer;
    [SerializeField] public GameObject PlayerScript;

    public float cooldownTime = 0;
    public float Maxcooldown;
    // Start is called before the first frame update
    void Start()
    {
        //get the player object
        PlayerScript = GameObject.Find("Player");
        //get the max cooldown time from the player
        Maxcooldown = PlayerScript.GetComponent<PlayerMovement>().dashCooldown;
        //set the cooldown timer off
        CooldwonTimer.gameObject.SetActive(false);
        //set the indicator to not show
        Blur.fillAmount = 0;
        cooldownTime = 0;
        Light.color = Color.green;
    }
    //Update is called every frame
    void Update()
    {
        // Counts down every frame; PlayerMovement sets cooldownTime when a dash starts.
        StartCooldown();
    }
    //check if the time is up and reset the indicator
    public void StartCooldown()
    {
        cooldownTime -= Time.deltaTime;
        // Once below zero the value keeps falling, which is harmless because only the ready state
        // is shown.
        if (cooldownTime < 0f)
        {
            CooldwonTimer.gameObject.SetActive(false);
            Blur.fillAmount = 0f;
            Light.color = Color.green;
        }
        else
        {
            // Rounds to the nearest second: 1.4 shows as 1 and 0.6 shows as 1.
            CooldwonTimer.text = Mathf.RoundToInt(cooldownTime).ToString();
            CooldwonTimer.gameObject.SetActive(true);
            // Fill shrinks from 1 to 0; with 3 seconds max and 1.5 left it is 0.5.
            Blur.fillAmount = cooldownTime/ Maxcooldown;
            Light.color = Color.red;
        }
    }
}
