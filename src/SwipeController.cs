/*
 * Switches between the five menu tabs. A button click saves the tab index, animates a marker and
 * the list holder toward that tab, and highlights its label. param is the static tab position that
 * the animation moves and goPos applies. Start restores the last saved tab without animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SwipeController : MonoBehaviour
{
    public static float param = 0f;
    public Text[] buttonTexts;
    public Transform start;
    public Transform end;
    static Color textColor = ColorManager.Color(65, 84, 128);
    static Color textColorSelected = Color.white;
    public Transform marker;
    public RectTransform listHolder;

    private float startPos;
    private float endPos;

    void Awake()
    {
        // vSync is turned off because Unity ignores targetFrameRate while vSync is on.
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 0;
        FirebaseController.LogScreen();
    }

    // Use this for initialization
    void Start()
    {
        startPos = 375;
        endPos = 0;
        param = GetLastTab();
        goPos(param);
        changeColors((int)param);
    }

    public void onEasyClicked()
    {
        int index = 0;
        buttonClick(index);
    }

    public void onMediumClicked()
    {
        int index = 1;
        buttonClick(index);
    }

    public void onHardClicked()
    {
        int index = 2;
        buttonClick(index);
    }

    public void onExpertClicked()
    {
        int index = 3;
        buttonClick(index);
    }

    public void onDailyClicked()
    {
        int index = 4;
        buttonClick(index);
    }

    void buttonClick(int index)
    {
        SaveLastTab(index);
        goToPosition(index);
        changeColors(index);
        FirebaseController.LogScreen();
    }

    void changeColors(int index)
    {

        foreach (var item in buttonTexts)
        {
            item.color = textColor;
        }

        buttonTexts[index].color = textColorSelected;
    }

    void goToPosition(float par)
    {

        StartCoroutine(goAnim(par));
    }

    void goPos(float par)
    {
        // The marker is placed from the static param rather than par; every caller passes param,
        // so both values agree.
        marker.transform.position = Vector3.LerpUnclamped(start.position, end.position, param);
        Vector2 ap = listHolder.anchoredPosition;
        // Each tab shifts the list 375 units left: x = 0 + (0 − 375) × par, so tab 2 puts it at
        // −750.
        ap.x = endPos + (endPos - startPos) * par;

        listHolder.anchoredPosition = ap;
    }

    IEnumerator goAnim(float e)
    {

        float animTime = .3f;
        float t = 0;

        while (t < animTime)
        {
            float par = t / animTime;
            // Each frame, param moves a growing fraction of the remaining gap, which gives an
            // ease-out. Halfway through the animation, it closes half of what is left.
            param += (e - param) * (par);

            goPos(param);

            t += Time.deltaTime;
            yield return null;
        }
        // The loop stops after 0.3 s near the target, so param is snapped to it.
        param = e;
        goPos(param);

    }
    public static void SaveLastTab(int index)
    {
        Debug.Log("last diff  " + index);
        PlayerPrefs.SetInt("menu_tab", index);
        PlayerPrefs.Save();
    }

    public static int GetLastTab()
    {
        return PlayerPrefs.GetInt("menu_tab", 0);
    }
}
