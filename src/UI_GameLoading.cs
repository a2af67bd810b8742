/*
 * Shows and dismisses an eleven-part loading overlay. Show activates it, sets every part to half
 * alpha and records the length of the fade clip. Hide plays that fade on all parts and deactivates
 * the overlay once the recorded length has passed.
 */
using UnityEngine;
using System.Collections;

public class UI_GameLoading : MonoBehaviour {

    /// <summary>
    /// Static, so every instance shares it; it holds 0 until Show runs.
    /// </summary>
    public static float disapperTime = 0;

    public GameObject part1;
    public GameObject part2;
    public GameObject part3;
    public GameObject part4;
    public GameObject part5;
    public GameObject part6;
    public GameObject part7;
    public GameObject part8;
    public GameObject part9;
    public GameObject part10;
    public GameObject part11;

    

    private void Update()
    {

    }

    public void Show()
    {
        // Cancels a pending DisableLoading from an earlier Hide so it cannot switch off the
        // overlay that was just shown.
        StopAllCoroutines();
        this.gameObject.SetActiveRecursively(true);

        // Read before Hide changes the speed, so this is the clip length at normal speed.
        disapperTime = part1.animation["LoadingDisappear"].length;

        Color c1 = part1.guiTexture.color;
        // Only alpha changes; each part keeps its own colour.
        c1.a = 0.5F;
        part1.guiTexture.color = c1;

        c1 = part2.guiTexture.color;
        c1.a = 0.5F;
        part2.guiTexture.color = c1;

        c1 = part3.guiTexture.color;
        c1.a = 0.5F;
        part3.guiTexture.color = c1;

        c1 = part4.guiTexture.color;
        c1.a = 0.5F;
        part4.guiTexture.color = c1;

        c1 = part5.guiTexture.color;
        c1.a = 0.5F;
        part5.guiTexture.color = c1;

        c1 = part6.guiTexture.color;
        c1.a = 0.5F;
        part6.guiTexture.color = c1;

        c1 = part7.guiTexture.color;
        c1.a = 0.5F;
        part7.guiTexture.color = c1;

        c1 = part8.guiTexture.color;
        c1.a = 0.5F;
        part8.guiTexture.color = c1;

        c1 = part9.guiTexture.color;
        c1.a = 0.5F;
        part9.guiTexture.color = c1;

        c1 = part10.guiTexture.color;
        c1.a = 0.5F;
        part10.guiTexture.color = c1;

        c1 = part11.guiTexture.color;
        c1.a = 0.5F;
        part11.guiTexture.color = c1;

    }

    public void Hide()
    {
        // Only part1 plays faster. A 1.2 s clip at speed 1.2 ends after 1.0 s, while
        // DisableLoading still waits the full 1.2 s before deactivating.
        part1.animation["LoadingDisappear"].speed = 1.2f;
        part1.animation.CrossFade("LoadingDisappear", 0.1f);
        part2.animation.CrossFade("LoadingDisappear", 0.1f);
        part3.animation.CrossFade("LoadingDisappear", 0.1f);
        part4.animation.CrossFade("LoadingDisappear", 0.1f);
        part5.animation.CrossFade("LoadingDisappear", 0.1f);
        part6.animation.CrossFade("LoadingDisappear", 0.1f);
        part7.animation.CrossFade("LoadingDisappear", 0.1f);
        part8.animation.CrossFade("LoadingDisappear", 0.1f);
        part9.animation.CrossFade("LoadingDisappear", 0.1f);
        part10.animation.CrossFade("LoadingDisappear", 0.1f);
        part11.animation.CrossFade("LoadingDisappear", 0.1f);
        
        StartCoroutine(DisableLoading(disapperTime));

    }

    IEnumerator DisableLoading(float time)
    {
        
        yield return new WaitForSeconds(time);
        this.gameObject.SetActiveRecursively(false);
    }

  
  
}
