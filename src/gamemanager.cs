/*
 * Shows the running score and moves through the gameplay sections, hiding the current one and
 * moving the camera to the next. It plays the completion effects and panels, or stops the vehicle
 * on failure. Next and Replay load a scene and sometimes show a fullscreen ad first. Next also
 * saves the next build index under LevelBuildIndex.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gamemanager : MonoBehaviour
{
    public static gamemanager instance;
    public GameObject levelcomplet;
    public GameObject levelfail,Ingame;
    public int totalScore, scoreConstant = 20;
    public Text scoreTxt;
    public GameObject[] gameplay;
    public GameObject currentGamePlayObj;
    public Vector3 cameraPos;
    public int currentGamePlaNum,lastegamenum = 4;
    public GameObject p1, p2, p3;
    void Awake()
    {
        // The instance is set on every Awake, so the newest gamemanager replaces any earlier one.
        instance = this;
    }
    void Start()
    {
        // gameplay must not be empty, and currentGamePlaNum must be a valid index into it.
        currentGamePlayObj = gameplay[currentGamePlaNum];
    }

    // Update is called once per frame
    void Update()
    {
        scoreTxt.text = totalScore + "";
    }
    public IEnumerator LevelComplete()
    {
        Ingame.SetActive(false);

        // The particles appear after 0.5 s at the Finish-tagged object, and the panel appears 1.5
        // s after that, 2 s in all.
        yield return new WaitForSeconds(0.5f);
        Vector3 pos = GameObject.FindGameObjectWithTag("Finish").transform.position;
        Instantiate(p1, pos, Quaternion.identity);
        Instantiate(p2, pos, Quaternion.identity);
        Instantiate(p3, pos, Quaternion.identity);
        yield return new WaitForSeconds(1.5f);
        levelcomplet.SetActive(true);
    }
    public void LevleFail()
    {
        FindObjectOfType<VehicleMovement>().enabled = false;
        levelfail.SetActive(true);
        Ingame.SetActive(false);
    }

    public void NextButton()
    {
        // The integer Range(1, 6) returns 1 to 5, so the ad has a 1 in 5 chance.
        if (UnityEngine.Random.Range(1, 6) >= 5)
        {
            if (FindObjectOfType<Example>())
            {
                FindObjectOfType<Example>().ShowFullScreenVideoAd();
            }
        }

        PlayerPrefs.SetInt("LevelBuildIndex", SceneManager.GetActiveScene().buildIndex + 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void ReplayButton()
    {
        // Range(1, 3) returns 1 or 2, so the ad has a 1 in 2 chance here.
        if (UnityEngine.Random.Range(1, 3) >= 2)
        {
            if (FindObjectOfType<Example>())
            {
                FindObjectOfType<Example>().ShowFullScreenVideoAd();
            }
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void Privacyolicy()
    {
    }
    /// <summary>
    /// The camera's rotation is set right away. After 0.85 s it moves over one second to the
    /// coordinates of the first child's localPosition in the new section.
    /// </summary>
    public IEnumerator Nextgamepoint()
    {
        GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
        if (currentGamePlaNum < gameplay.Length - 1)
        {
            gameplay[currentGamePlaNum].SetActive(false);
            currentGamePlaNum += 1;
            currentGamePlayObj = gameplay[currentGamePlaNum];
            Vector3 pos = currentGamePlayObj.transform.GetChild(0).localPosition;
            Quaternion rot = currentGamePlayObj.transform.GetChild(0).rotation;
            currentGamePlayObj.SetActive(true);
            camera.transform.rotation = rot;
            yield return new WaitForSeconds(0.85f);
            iTween.MoveTo(camera, iTween.Hash("x", pos.x, "y", pos.y, "z", pos.z, "time", 1f, "easeType", iTween.EaseType.linear));

        }
        else if (currentGamePlaNum == lastegamenum && Ingame.activeSelf)
        {
            StartCoroutine("LevelComplete");
        }
    }
}
