/*
 * Shows reload progress. The gun sets timeOfReload to its reloadingTime when a reload starts, and
 * each frame this script counts it down. While time remains, it fills the Blur image by the
 * remaining fraction and turns the light red; once the count passes zero, it clears the fill and
 * turns the light green.
 */
using UnityEngine.UI;
using UnityEngine;

public class ReloadIndicator : MonoBehaviour
{
    [SerializeField]
    public Image Blur;

    [SerializeField]
    public Image Light;

    [SerializeField]
    public GameObject Gun; 

    public float timeOfReload; 
    public float maxReload;

    private void Start() {
        Gun = GameObject.Find("Player").transform.GetChild(0).GetChild(1).gameObject;
        maxReload = Gun.GetComponent<SpawnBulletOnLeftClick>().reloadingTime;
        Blur.fillAmount = 0f;
        Light.color = Color.green;
    }

    void Update()
    {
        Reloading(); 
    }

    public void Reloading() {
        timeOfReload -= Time.deltaTime;
        if(timeOfReload < 0) {
            Blur.fillAmount = 0;
            Light.color = Color.green;
        } else {
            // Example: maxReload 2 with 0.5 s left gives a fill of 0.25.
            Blur.fillAmount = timeOfReload / maxReload;
            Light.color = Color.red;
        }
    }
}
