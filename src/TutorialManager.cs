/*
 * Drives a step-by-step tutorial from the single popUpIndex counter. Every frame it shows only the
 * explanation text at that index and runs that index's step method, and each step advances the
 * counter once its condition holds. The first step waits for taps on both sides and restarts when
 * the map reports the player dead. Later steps pass a state number to the tree map and advance
 * when it sets currTutorialDone, which is cleared first so the next step starts with the flag
 * false.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Current tutorial step; values 0 to 8 select a step, and any other value runs none.
    /// </summary>
    public int popUpIndex = 0;

    public Text[] expText;

    public TutorialTouchHandler thandler;
    public TutorialTreeMap treemap;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // If popUpIndex is at or past the end of expText, every text is hidden.
        for(int i =0; i<expText.Length; i++)
        {
            if (i == popUpIndex)
            {
                expText[popUpIndex].gameObject.SetActive(true);
            }
            else
            {
                expText[i].gameObject.SetActive(false);
            }
        }
        if (popUpIndex == 0)
        {
            //Tutorial Part 1
            TutorialPartOne();
        }
        else if(popUpIndex == 1)
        {
            // Indices 1 and 2 both run part two, and 3 and 4 both run part three, so one step
            // method spans two popups.
            TutorialPartTwo();
        }
        else if (popUpIndex == 2)
        {
            TutorialPartTwo();
        }
        else if (popUpIndex == 3)
        {
            TutorialPartThree();
        }
        else if (popUpIndex == 4)
        {
            TutorialPartThree();
        }
        else if (popUpIndex == 5)
        {
            TutorialPartFour();
        }
        else if(popUpIndex == 6)
        {
            TutorialPartFive();
        }
        else if (popUpIndex == 7)
        {
            TutorialPartFiveTwo();
        }
        else if (popUpIndex == 8)
        {
            TutorialPartSix();
        }
    }

    public void TutorialPartOne()
    {
        if(thandler.getBothTapDone() == true && TutorialTreeMap.PlayerDead == false)
        {
            popUpIndex++;
        }
        // Checked after the advance, so a dead player sends the tutorial back to 0 and clears both
        // recorded taps even if part one just completed.
        if(TutorialTreeMap.PlayerDead == true)
        {
            popUpIndex = 0;
            thandler.resetPartOne();
            TutorialTreeMap.setPlayerAlive();
        }
    }

    public void TutorialPartTwo()
    {
        if(treemap.orkSpawnDone == false)
        {
            treemap.incTutorialState(1);
        }
        if(treemap.currTutorialDone == true)
        {
            treemap.incTutorialState(2);
        }
        // Read again after the state 2 call, so advancing depends on the flag as it stands after
        // that call.
        if(treemap.currTutorialDone == true)
        {
            treemap.currTutorialDone = false;
            popUpIndex++;
        }
    }

    public void TutorialPartThree()
    {
        if (treemap.archerSpawnDone == false)
        {
            treemap.incTutorialState(3);
        }
        if (treemap.currTutorialDone == true)
        {
            treemap.incTutorialState(4);
        }
        if (treemap.currTutorialDone == true)
        {
            treemap.currTutorialDone = false;
            popUpIndex++;
        }
    }

    public void TutorialPartFour()
    {
        treemap.incTutorialState(5);
        if (treemap.currTutorialDone == true)
        {
            treemap.currTutorialDone = false;
            popUpIndex++;
        }
    }

    public void TutorialPartFive()
    {
        treemap.incTutorialState(6);
        if (treemap.currTutorialDone == true)
        {
            treemap.currTutorialDone = false;
            popUpIndex++;
        }
    }

    public void TutorialPartFiveTwo()
    {
        treemap.incTutorialState(7);
        if (treemap.currTutorialDone == true)
        {
            treemap.currTutorialDone = false;
            popUpIndex++;
        }
    }

    /// <summary>
    /// The last step clears the flag but never advances popUpIndex, so the tutorial stays on index
    /// 8.
    /// </summary>
    public void TutorialPartSix()
    {
        treemap.incTutorialState(8);
        if (treemap.currTutorialDone == true)
        {
            treemap.currTutorialDone = false;
        }
    }
}
