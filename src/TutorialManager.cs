/*
 * Shows a sequence of tutorial panels, one at a time, and records progress in PlayerPrefs so it
 * survives restarts. Start shows or hides the tutorial root according to the finished flag. Each
 * frame, Update reads the saved stage, shows that panel and hides the one before it.
 * TutorialAdvance only moves the stage on, and Update applies the change on the next frame.
 * Reaching stage 8 hides the last panel and sets the finished flag.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject tutorial;
    public GameObject[] tutorials;

    void Start()
    {
      // A missing key reads as 0, so on a first run the tutorial is shown.
      if(PlayerPrefs.GetInt("TutorialFinished")== 1){
            tutorial.SetActive(false);
        }
      else{
            tutorial.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
      if(PlayerPrefs.GetInt("TutorialFinished")==0){
          // Stages 0–7 index panels, so tutorials needs at least eight entries; stages above 8
          // match no branch and change nothing.
          int stage = PlayerPrefs.GetInt("TutorialStage");
            if(stage== 0){
                tutorials[stage].SetActive(true);
            }
              else if(stage==1){
                tutorials[stage].SetActive(true);
                // Only the panel directly before is hidden; for example, moving to stage 3 hides
                // tutorials[2].
                tutorials[stage-1].SetActive(false);
            }
            else if(stage==2){
                tutorials[stage].SetActive(true);
                tutorials[stage-1].SetActive(false);
            }
            else if(stage==3){
                tutorials[stage].SetActive(true);
                tutorials[stage-1].SetActive(false);
            }
            else if(stage==4){
                tutorials[stage].SetActive(true);
                tutorials[stage-1].SetActive(false);
            }
            else if(stage==5){
                tutorials[stage].SetActive(true);
                tutorials[stage-1].SetActive(false);
            }
            else if(stage==6){
                tutorials[stage].SetActive(true);
                tutorials[stage-1].SetActive(false);
            }
            else if(stage==7){
                tutorials[stage].SetActive(true);
                tutorials[stage-1].SetActive(false);
            }
            else if( stage== 8){
                // Stage 8 has no panel of its own; it hides tutorials[7], and the finished flag
                // stops both Update and TutorialAdvance from doing anything more.
                tutorials[stage-1].SetActive(false);
                PlayerPrefs.SetInt("TutorialFinished", 1);
            }
        }
    }
    /// <summary>
    /// Each call adds one to the saved stage; for example, 2 becomes 3, and the next Update shows
    /// tutorials[3].
    /// </summary>
    public void TutorialAdvance(){
        if(PlayerPrefs.GetInt("TutorialFinished") == 0){
            PlayerPrefs.SetInt("TutorialStage", PlayerPrefs.GetInt("TutorialStage") + 1);
        }
    }
}
