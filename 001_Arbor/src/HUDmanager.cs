using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Runs HUD effects. Two dial transforms follow the main camera's rotation and show it in degrees.
/// A name is typed in or erased letter by letter together with fade triggers. The health and ammo
/// slider values are copied into fill images.
/// </summary>
public class HUDmanager : MonoBehaviour {

    public Animator HitCanvas;
    public Slider healthSLD;
    public Slider ammoSLD;
    public Image[] ammoImg;
    public Image[] healthImg;

    public Text name_txt;
    public string nameStr;

    public Transform mobilePartHUD_Yrotation;
    public Transform mobilePartHUD_Xrotation;

    Animator anim;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
	}
    private void FixedUpdate()
    {
        // rotationY holds the camera's Euler X angle and rotationX its Euler Y angle. Each one
        // drives a Z rotation below, and the Euler angles lie between 0 and 360.
        float rotationY = Camera.main.transform.rotation.eulerAngles[0];
        float rotationX = Camera.main.transform.rotation.eulerAngles[1];

        // A Lerp factor of 0.1 closes 10% of the remaining angle gap on each physics step, which
        // smooths the dial.
        mobilePartHUD_Yrotation.localRotation = Quaternion.Lerp(
            mobilePartHUD_Yrotation.localRotation,
            Quaternion.Euler(0, 0, rotationY),
            0.1f);

        mobilePartHUD_Xrotation.localRotation = Quaternion.Lerp(
            mobilePartHUD_Xrotation.localRotation,
            Quaternion.Euler(0, 0, rotationX),
            0.1f);


        // Each dial's first child must hold a Text. A value such as 359.6 is shown as 360.
        Text childTextX = mobilePartHUD_Xrotation.GetChild(0).GetComponent<Text>();
        Text childTextY = mobilePartHUD_Yrotation.GetChild(0).GetComponent<Text>();
        childTextX.text = Mathf.Round(rotationX).ToString();
        childTextY.text = Mathf.Round(rotationY).ToString();
    }

    /// <summary>
    /// For the name "Cow", the text shows "C", then "Co", then "Cow", with 0.1 seconds between
    /// steps.
    /// </summary>
    IEnumerator writeNameLeterByLeter()
    {
        string containter = "";
        for (int ii = 0; ii < nameStr.Length; ii++)
        {
            containter += nameStr[ii];
            name_txt.text = containter;
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// The string is rebuilt from the first ii + 1 characters on each step. For "Cow" this shows
    /// "Cow", "Co", "C", then an empty string.
    /// </summary>
    IEnumerator UNwriteNameLeterByLeter()
    {
        string containter = nameStr;
        for (int ii = nameStr.Length - 1; ii >= 0; ii--)
        {
            containter = "";
            for (int jj = 0; jj <= ii; jj++)
            {
                containter += nameStr[jj];
            }
            name_txt.text = containter;
            yield return new WaitForSeconds(0.1f);
        }
        name_txt.text = "";
    }

    /// <summary>
    /// Fires the fadeIn trigger and types in the name of the given object.
    /// </summary>
    public void showName(GameObject go)
    {
        anim.SetTrigger("fadeIn");

        nameStr = go.name;
        StartCoroutine(writeNameLeterByLeter());

    }

    public void hideName(GameObject go)
    {
        anim.SetTrigger("fadeOut");

        nameStr = go.name;
        StartCoroutine(UNwriteNameLeterByLeter());
    }

    public void getHit()
    {
        HitCanvas.SetTrigger("GetHit");
    }

    public void updateHealthSLD()
    {
        // Only the first two images are updated, so each array needs at least two entries.
        for (int ii = 0; ii < 2; ii++)
        {
            healthImg[ii].fillAmount = healthSLD.value;
        }
    }
    public void updateAmmo()
    {
        for (int ii = 0; ii < 2; ii++)
        {
            ammoImg[ii].fillAmount = ammoSLD.value;
        }
    }
}
