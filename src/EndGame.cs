/*
 * Handles reaching the finish trigger. It flags the end of a single-player run or reports a
 * multiplayer finish, then unlocks the next level or scene and saves progress.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {
	public bool endGame;

        // Use this for initialization
        void Start () 
        {
                
        }
        
        // Update is called once per frame
        void Update ()
        {
         // Prints on every frame once the flag is set, not just once.
         if(endGame == true)
         {   
             print("WIN");
             
        }
        }

        void OnTriggerEnter(Collider other)
        {
            // Only objects whose parent name contains "CAR" count as finishing.
            if(other.collider.gameObject.transform.parent != null && other.collider.gameObject.transform.parent.name.Contains("CAR"))
            {   
                if(PlayerPrefs.GetString("gameMode")=="single")
                {
                    DataStatic.end_game = true;
                    endGame = true;
                }
                
            // Checked separately from single mode, so the unlocking below runs in either mode.
            if(PlayerPrefs.GetString("gameMode")=="multi")
            {
                NextperManager.playerDied( 0);

            }
            //next level
            if(Meniu_all.sceneSelected <= 6)
            {
                // Levels with index below 9 unlock their successor; index 9 instead unlocks the
                // next scene and its first level, so finishing scene 2 level 9 opens scene 3 level
                // 0.
                if(((Level)((Scene)Meniu_all.scenes[Meniu_all.sceneSelected]).levels[Meniu_all.levelSelected]).index<9)
                    {
                        ((Level)((Scene)Meniu_all.scenes[Meniu_all.sceneSelected]).levels[Meniu_all.levelSelected+1]).locked=false;
                    }
                    else{
                        ((Scene)Meniu_all.scenes[Meniu_all.sceneSelected+1]).locked=false;
                        ((Level)((Scene)Meniu_all.scenes[Meniu_all.sceneSelected+1]).levels[0]).locked=false;
                    }
                    Meniu_all.writePrefs();
            }
            else
            {
                print ("No more scenes!!");
            }
            }
        }
        
    
}
