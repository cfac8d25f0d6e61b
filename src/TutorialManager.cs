using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject tutorial;
    public GameObject[] tutorials;

    void Start()
    {
      // A missing key reads as 0, so a fresh install shows the tutorial.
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
      // Runs every frame until stage 8 sets the finished flag, so each panel switch repeats
      // harmlessly.
      if(PlayerPrefs.GetInt("TutorialFinished")==0){
          // Stage N shows panel N and hides panel N-1; the array needs at least 8 panels.
          int obj = PlayerPrefs.GetInt("TutorialStage");
            if(obj== 0){
                tutorials[obj].SetActive(true);
            }
              else if(obj==1){
                tutorials[obj].SetActive(true);
                tutorials[obj-1].SetActive(false);
            }
            else if(obj==2){
                tutorials[obj].SetActive(true);
                tutorials[obj-1].SetActive(false);
            }
            else if(obj==3){
                tutorials[obj].SetActive(true);
                tutorials[obj-1].SetActive(false);
            }
            else if(obj==4){
                tutorials[obj].SetActive(true);
                tutorials[obj-1].SetActive(false);
            }
            else if(obj==5){
                tutorials[obj].SetActive(true);
                tutorials[obj-1].SetActive(false);
            }
            else if(obj==6){
                tutorials[obj].SetActive(true);
                tutorials[obj-1].SetActive(false);
            }
            else if(obj==7){
                tutorials[obj].SetActive(true);
                tutorials[obj-1].SetActive(false);
            }
            else if( obj== 8){
                // Stage 8 has no panel of its own; it hides the last one and ends the tutorial for
                // later sessions.
                tutorials[obj-1].SetActive(false);
                PlayerPrefs.SetInt("TutorialFinished", 1);
            }
        }
    }
    public void TutorialAdvance(){
        if(PlayerPrefs.GetInt("TutorialFinished") == 0){
            // Further calls after finishing do nothing, so the stage never passes 8 through this
            // method.
            PlayerPrefs.SetInt("TutorialStage", PlayerPrefs.GetInt("TutorialStage") + 1);
        }
    }
}
