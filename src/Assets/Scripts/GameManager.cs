/*
 * Holds the level's health and coin counts and shows them on text fields, toggles a menu with
 * Escape, shows timed hint messages and quits the application. Other scripts reach it through the
 * static Instance, which is assigned in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    [SerializeField]
    private Text healthTxt;
    [SerializeField]
    private Text coinTxt;
    [SerializeField]
    private int coin;
    [SerializeField]
    private int health;
    [SerializeField]
    private Text guid;
    [SerializeField]
    private GameObject menu;
    bool onMenu = false;
    List<GameObject> coinsList = new List<GameObject>();
    int coins;
    int currentLevel;
    public static GameManager Instance;

    private void Start()
    {
        currentLevel = SceneManager.GetActiveScene().buildIndex;
        // Counts the objects tagged Coin at level start into coins; the list serves only this
        // count and is cleared right after.
        coinsList.AddRange(GameObject.FindGameObjectsWithTag("Coin"));
        coins = coinsList.Count;
        coinsList.Clear();
        healthTxt.text = health.ToString();
        coinTxt.text = coin.ToString();
        Instance = this;
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!onMenu)
            {
                menu.SetActive(true);
                onMenu = true;
            } else
            {
                menu.SetActive(false);
                onMenu = false;
            }
        }
    }
    public void AddCoin()
    {
        coin++;
        coinTxt.text = coin.ToString();
        coins--;
    }
    public void GetDamage()
    {
        health--;
        healthTxt.text = health.ToString();
        // At zero health the current scene is reloaded, restarting the level.
        if (health <= 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }
    }

    public IEnumerator TextGuide(string message)
    {
        guid.text = message;
        yield return new WaitForSeconds(3f);
        guid.text = "";
    }
    public void Exit()
    {
        Application.Quit();
    }
}
