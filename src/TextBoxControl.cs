/*
 * Runs the dialogue box. Each conversation method shows one TMP_Text from stories, indexed by
 * curStrNum, and ends the talk when the index reaches that conversation's limit. NPC scripts call
 * OpenTalkBox and then a talk method. After that, each E press here advances curStrNum and
 * re-calls the method recorded in curStorie.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextBoxControl : MonoBehaviour
{
    // Start is called before the first frame update

    public Image textBox;
    public Image ccman;
    public Image flowerMan;
    public Image boss;
    public Player player;
    public BossScript bossScript;
    public int curStrNum;
    /// <summary>
    /// 0 means no talk has started; 1 to 5 select bossTalk1, ccmanTalk1, ccmanTalk2, flmTalk1 and
    /// bossTalk2 in Update.
    /// </summary>
    public int curStorie;

    public bool isStorieEnds;

    public List<TMP_Text> stories;

    void Start()
    {
        curStrNum = 0;
        curStorie = 0;
        // The box starts hidden, so this Update only runs while a talk is open.
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            Debug.Log("EEE");
            curStrNum++;
            

            switch (curStorie)
            {
                case 1:
                    bossTalk1();
                    break;
                case 2:
                    ccmanTalk1();
                    break;
                case 3:
                    ccmanTalk2();
                    break;
                case 4:
                    flmTalk1();
                    break;
                case 5:
                    bossTalk2();
                    break;
            }

        }

    }

    public void bossTalk1()
    {

        curStorie = 1;
        if (curStrNum >= 3)
        {
            curStrNum = 3;
            stories[2].gameObject.SetActive(false);
            if (player.playerRigid.velocity.x == 0)
            {
                player.isPushed = true;
                player.playerRigid.AddForce(Vector3.right * 20, ForceMode2D.Impulse);
            }
            
            EndTalk();
        }
        else
        {
            stories[curStrNum].gameObject.SetActive(true);
            if (curStrNum != 0)
            {
                stories[curStrNum - 1].gameObject.SetActive(false);
            }
        }
    }

    public void bossTalk2()
    {

        curStorie = 5;
        if (curStrNum >= 10)
        {
            curStrNum = 10;
            stories[9].gameObject.SetActive(false);
            EndTalk();
        }
        else
        {
            stories[curStrNum].gameObject.SetActive(true);
            stories[curStrNum - 1].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// curStrNum is never reset, so each talk continues from the previous one. Opened at 3, this
    /// talk shows stories 3 to 6 and ends at 7, then shows the tip message.
    /// </summary>
    public void ccmanTalk1()
    {
        Debug.Log("ccm1");
        curStorie = 2;
        if (curStrNum >= 7)
        {
            curStrNum = 7;
            stories[6].gameObject.SetActive(false);
            player.tip.SetActive(true);
            player.gt();
            EndTalk();

        }
        else
        {
            stories[curStrNum].gameObject.SetActive(true);
            stories[curStrNum - 1].gameObject.SetActive(false);
        }
    }

    public void ccmanTalk2()
    {
        Debug.Log("ccmantalk");
        curStorie = 3;
        if (curStrNum >= 8)
        {
            curStrNum = 8;
            stories[7].gameObject.SetActive(false);
            EndTalk();
        }
        else
        {
            stories[curStrNum].gameObject.SetActive(true);
            stories[curStrNum - 1].gameObject.SetActive(false);
            // Shows the water message alongside the line.
            player.gw();

        }
    }

    public void flmTalk1()
    {
        curStorie = 4;
        if (curStrNum >= 9)
        {
            curStrNum = 9;
            stories[8].gameObject.SetActive(false);
            EndTalk();
        }
        else
        {
            stories[curStrNum].gameObject.SetActive(true);
            stories[curStrNum - 1].gameObject.SetActive(false);
            
        }
    }

    /// <summary>
    /// Only hides the box; curStrNum keeps its clamped value, so the next conversation continues
    /// from it.
    /// </summary>
    public void EndTalk()
    {
        Debug.Log(curStrNum);
        Debug.Log("EndTalk");
        isStorieEnds = true;
        
        gameObject.SetActive(false);
    }
}
