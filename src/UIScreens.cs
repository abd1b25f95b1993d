/*
 * Switches screens and keeps a back list. setScreen hides the current screen, shows the new one
 * and records the previous index once in screenList. BackPressed returns to the last recorded
 * index and removes it from the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScreens : MonoBehaviour {
    public GameObject[] ref_screens;
    int prev_Screen;
    int current_Screen;
    List<int> screenList;
    void OnEnable()
    {
        ActionHandler.ref_UIScreens += setScreen;
		Time.timeScale = 1;
    }
    void OnDisable()
    {
        ActionHandler.ref_UIScreens -= setScreen;
    }
    void Start()
    {
        screenList = new List<int>();
        Singleton<Game_Controller>.Instance.ref_UIScreens = this;
    }
    public void setScreen(int screenIndex)
    {
       
        prev_Screen = current_Screen;
        current_Screen = screenIndex;
        ref_screens[prev_Screen].SetActive(false);

        ref_screens[current_Screen].SetActive(true);
        // Example: going from 0 to 3 to 4 leaves [0, 3]; Back then shows 3 and leaves [0].
        if (!screenList.Contains(prev_Screen) && prev_Screen != screenIndex)
            screenList.Add(prev_Screen);
    }



    public void BackPressed()
    {
        int temp = screenList.Count - 1;
        if (temp <= 0)
            temp = 0;
        prev_Screen = current_Screen;
        current_Screen = screenList[temp];
            ref_screens[prev_Screen].SetActive(false);
            ref_screens[current_Screen].SetActive(true);
        screenList.Remove(current_Screen);
    }
}
