/*
 * Holds the game's shared static data and persists it. Cars and scenes are lists handed in from
 * outside, and unlocking them saves through Meniu_all.writePrefs. Checkpoints are kept in a table
 * from world name to a list of Vector2 positions. The table is stored in the PlayerPrefs key
 * "prefs" in the form world@x_y#x_y$world@x_y. The table starts empty, so getCheckpoint and
 * getCheckpoints find nothing until readcheckprefs or setCheckpoint fills it. Every setCheckpoint
 * call rewrites the whole saved string.
 */
using UnityEngine;
using System.Collections;


public class Scene{
	public int index;
	public string name;
	public string description;
	public int cost;
	public bool locked;
	public Texture2D button;
	public ArrayList levels=new ArrayList();
	
	/// <summary>
	/// Chains to the full constructor with index -1, no name, unlocked, no levels and cost 0.
	/// setTexture then loads the path ending in "teren_-1b".
	/// </summary>
	public Scene():this(-1,null,false,null, null, 0){
	}
	
	/// <summary>
	/// Copies the Level references into this scene's own list, so later changes to the caller's
	/// ArrayList don't affect it. A null _levels leaves the list empty.
	/// </summary>
	public Scene(int _index, string _name, bool _locked, string _description,  ArrayList _levels, int _cost){
		index=_index;
		name=_name;
		description=_description;
		cost=_cost;
		locked=_locked;
		if(_levels!=null){
			foreach(Level l in _levels){
				levels.Add(l);
			}
		}
		setTexture();
	}
	
	/// <summary>
	/// Unlike the full constructor, this one has no null check, so _levels must not be null. Cost,
	/// name and description are looked up from the index.
	/// </summary>
	public Scene(int _index, bool _locked, ArrayList _levels){
		index=_index;
		locked=_locked;
		foreach(Level l in _levels){
			levels.Add(l);
		}
		setCost(_index);
		setNameDesc(_index);
		setTexture();
	}
	
	
	/// <summary>
	/// Indexes -2 and 7 share the highest price, and 0 and 1 share the lowest. Any other index
	/// costs 0.
	/// </summary>
	private void setCost(int _index){
		switch(_index){
		case -2: cost=440000;break;
		case 1: cost=30000;break;
		case 0: cost=30000;break;
		case 2: cost=70000;break;
		case 3: cost=120000;break;
		case 4: cost=170000;break;
		case 5: cost=220000;break;
		case 6: cost=270000;break;
		case 7: cost=440000;break;
		default: cost=0;break;
		}
	}
	
	private void setNameDesc(int _index){
		switch(_index){
		case -2: name="Get them all!"; description="Get all scenes!";break;
		case 0: name="Mountain"; description="Mountain description"; break;
		case 1: name="City"; description="City description  30000";break;
		case 2: name="Snow"; description="Snow description   70000";break;
		case 3: name="Desert"; description="Canyon description   120000";break;
		case 4: name="Moon"; description="Moon description   170000";break;
		case 5: name="Forest"; description="Forest description  220000";break;
		case 6: name="Mars"; description="Mars description   270000";break;
		case 7: name="Get them all!"; description="Get all scenes!";break;
		default: name="WrongIndex"; description="WrongIndex description";break;
		}
	}	
	
	/// <summary>
	/// Must be called again whenever locked changes, as unlockAllScenes does. For example, index 3
	/// loads "teren_3b" when unlocked and "teren_3" when locked. Index -2 never gets the "b"
	/// suffix.
	/// </summary>
	public void setTexture(){
		string n = "Grafica/Meniu/Meniu_Poze_Teren2/teren_"+index;
			
		if(!locked && index!=-2)n+="b";
		
		button = (Texture2D)Resources.Load(n);
	}

}

public class Staticinfo
{
	/// <summary>
	/// Both lists stay null until setCars or setScenes runs, and every accessor below dereferences
	/// them.
	/// </summary>
	public static ArrayList cars;
	public static ArrayList scenes;
	
	public static bool editortouchreload=false;
	public static Vector3[] editorTouchPozitii;
	public static int editorTouchPoz;
    
    /// <summary>
    /// Maps a world name (a string) to an ArrayList of Vector2 checkpoint positions.
    /// </summary>
    private static Hashtable checkpoints = new Hashtable();
    
    public static int nrKills=0;
   
    public static void setCars(ArrayList _cars){
    	cars=_cars;
    }
    
    public static void setScenes(ArrayList _scenes){
    	scenes=_scenes;
    }
	
	public static ArrayList getCars(){
		
		return cars;
	}
    /// <summary>
    /// Refreshes each car's texture after unlocking it, then saves once at the end.
    /// </summary>
    static public void unlockAllCars(){
    	foreach (Car c in cars){
    		c.locked=false;
    		c.setTexture();
    	}
  		Meniu_all.writePrefs();
    }
    
    static public void unlockAllScenes(){
    	foreach (Scene s in scenes){
    		s.locked=false;
    		s.setTexture();
    	}
  		Meniu_all.writePrefs();
    }
	
	public static ArrayList getScenes(){
	
		return scenes;
	}
	
	/// <summary>
	/// Does nothing while the loaded level's name contains "Editor". The index must lie within
	/// scenes.
	/// </summary>
	public static void unlockScene(int _index){
      if(!Application.loadedLevelName.Contains("Editor")){     
			Scene scn=(Scene)scenes[_index];
			scn.locked=false;
			Meniu_all.writePrefs();
		}
	}
		public static void unlockNextScene(){
		if(!Application.loadedLevelName.Contains("Editor")){ 
			// The selected scene must not be the last one, or the indexer throws.
			Scene scn=(Scene)scenes[Meniu_all.sceneSelected+1];
			scn.locked=false;
			Meniu_all.writePrefs();
		}
	}
	public static Car getCar(int _index){
		// Returns null only for an empty list; an out-of-range index on a non-empty list still
		// throws.
		if(cars.Count > 0)
			return (Car)cars[_index];		
		else return null;
	}
	
	public static Scene getScene(int _index){
		if(scenes.Count>0)
		return (Scene)scenes[_index];
		else return null;
	}
	
	public static Upgrade getUpgrade(int _indexCat, int _indexUpgrade){
	if(cars.Count > 0)
		return (Upgrade)((Car)cars[_indexCat]).upgrades[_indexUpgrade];
		else return null;
	}
	
	public static void setCheckpoint(string world, float positionX, float positionY)
    {
        if (checkpoints.Contains(world))
        {
            // In a known world, a position is added only if no stored checkpoint has the same
            // whole-number x.
            if(!checkpointexists(world,positionX,positionY))((ArrayList)(checkpoints[world])).Add(new Vector2(positionX, positionY));
        }
        else
        {
            ArrayList positions=new ArrayList();
            // The first checkpoint of a new world is stored 1.0 higher than passed. For example,
            // ("w", 12.7, 3) stores (12.7, 4). A second call with x 12.2 is then skipped, because
            // both x values truncate to 12.
            positions.Add(new Vector2(positionX, positionY+1.0f));
            checkpoints.Add(world, positions);
        }
        // Saves even when the duplicate check added nothing.
        writecheckprefs();
        Debug.Log("Checkpoint aded! "+positionX);
    }
	
	public static bool checkpointexists(string world, float positionX, float positionY){
		if(checkpoints.Contains(world)){
		foreach(Vector2 poz in (ArrayList)(checkpoints[world])){
	        	// Compares only the truncated x; y is ignored. An unknown world returns false.
	        	if((int)poz.x==(int)positionX)
	        	{
	        		return true;
	        	}
	        }
		
		}
		Debug.Log("Checkpoint exists! "+positionX);
		
		
		return false;
	}
	
	public static void readcheckprefs(){
		checkpoints.Clear();
		// The default "xx" contains neither "$" nor "@", so the table stays empty.
		string prefs=PlayerPrefs.GetString("prefs", "xx");
		Debug.Log(prefs+" read");
		if(prefs.Contains("$"))
		{
		string[] worlds=prefs.Split('$');
		foreach(string world in worlds){
			ArrayList pos=new ArrayList();
			string w=world.Split('@')[0];
			// Splits "world@positions" into the name and the "#"-separated "x_y" pairs. A
			// duplicate world name makes Hashtable.Add throw.
			string[] positions=world.Split('@')[1].Split('#');
			foreach(string p in positions){
				string[] Coords=p.Split('_');
				Vector2 position=new Vector2(float.Parse(Coords[0]),float.Parse(Coords[1]));
				pos.Add(position);
			}
			checkpoints.Add(w,pos);
		}}
		else if(prefs.Contains("@"))
		{	
				ArrayList pos=new ArrayList();
				string w=prefs.Split('@')[0];
				string[] positions=prefs.Split('@')[1].Split('#');
				foreach(string p in positions){
					string[] Coords=p.Split('_');
					Vector2 position=new Vector2(float.Parse(Coords[0]),float.Parse(Coords[1]));
					pos.Add(position);
				}
				checkpoints.Add(w,pos);
		}
		Debug.Log("Found "+checkpoints.Count+" checkpoints "+prefs);
	}
	
	private static void writecheckprefs(){
				
		int nr_worlds=checkpoints.Count;
		int act_world=0;
		string checkpref="";
		// Worlds come out in Hashtable enumeration order, not insertion order.
		foreach(string world in checkpoints.Keys)
		{
			checkpref+=world+"@";
			int j=0; int w=((ArrayList)(checkpoints[world])).Count;
			foreach(Vector2 poz in (ArrayList)(checkpoints[world]))
			{
				checkpref+=poz.x+"_"+poz.y;
				j++;
				// Separators go only between items, so none trail. For example, A: (1,2),(3,4) and
				// B: (5,6) give "A@1_2#3_4$B@5_6".
				if(j<w)checkpref+="#";
			}
			act_world++;
			if(act_world<nr_worlds)checkpref+="$";
		}
		Debug.Log("Wrote: "+checkpref);
		PlayerPrefs.SetString("prefs",checkpref );
	}
	
	public static Vector2 getCheckpoint(string world)
    {
		if(checkpoints.Contains(world)){
	        // Returns the first stored position. An unknown world gives Vector2.zero, which looks
	        // the same as a real checkpoint at (0,0).
	        return ((Vector2)((ArrayList)(checkpoints[world]))[0]);
	    }
        else
        {
            return Vector2.zero;
        }
    }
    
    public static ArrayList getCheckpoints(string world)
    {
    	if(checkpoints.Contains(world))
    	{
    		if(((ArrayList)(checkpoints[world])).Count==0)return null;
	        // Returns the stored list itself, not a copy, so a caller that reorders it also
	        // reorders the table. An empty list is reported as null, the same as an unknown world.
	        return ((ArrayList)(checkpoints[world]));
	    }
        return null;
    }
}
