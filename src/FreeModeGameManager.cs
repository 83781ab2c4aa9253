/*
 * Holds the level's scene references and score, and publishes the last awoken instance statically.
 * LevelComplete finishes a level by saving pointget as the Earning preference and then showing the
 * completion panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModeGameManager : MonoBehaviour
{
    public GameObject[] checkpoints;
    public GameObject finishoint;
    public Image parkingimage;
    public GameObject Loader;
    public GameObject controls;
    public GameObject OutSideCamera;
    public GameObject GameOverPanel;
    public GameObject LevelCompletePanel;
    public int pointget;
    public bool modcheck;

    public static FreeModeGameManager instance;

    private void Awake()
    {
        instance = this;
    }

    // The earnings go to PlayerPrefs before the panel appears, as in GameOver.
    public void LevelComplete()
    {
        PlayerPrefs.SetInt("Earning", pointget);
        LevelCompletePanel.SetActive(true);
    }
}
