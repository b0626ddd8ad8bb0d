/*
 * Describes one car upgrade by name, description, level, a price table and an icon. Each of the
 * three constructors converts between names and indexes 0 to 4 (Engine, 4WD, Suspension, Tires,
 * Stability). Unmatched input sets index -1. Every constructor then calls setPrices and
 * setTexture, which read the resolved index.
 */
using UnityEngine;

public class Upgrade {
	public int index;
	public string name;
	public string description;
	public int level;
	public int[] prices;
	public Texture2D button;
	
	public Upgrade(string name, string description, int level) {
		this.name=name;
		this.description=description;
		this.level=level;
	// The match is case-sensitive. An unknown name keeps the given name but gets index -1.
	switch (name)
	{
	case "Engine":
		this.index=0;
		break;
	case "4WD":
		this.index=1;
		break;
	case "Suspension":
		this.index=2;
		break;
	case "Tires":
		this.index=3;
		break;
	case "Stability":
		this.index=4;
		break;
	default:
		index=-1;
		break;
	}
		setPrices();
		setTexture();
	}
	
	public Upgrade(int _index, string _description, int _level){
		index=_index;
		description=_description;
		level=_level;
		
		switch (_index)
		{
		case 0:
			name="Engine";
			break;
		case 1:
			name="4WD";
			break;
		case 2:
			name="Suspension";
			break;
		case 3:
			name="Tires";
			break;
		case 4:
			name="Stability";
			break;
		// An unknown index also clears the name.
		default:
			name=null;
			index=-1;
			break;
		}
			setPrices();
			setTexture();
	}
	
	/// <summary>
	/// Also supplies the fixed description for each known upgrade.
	/// </summary>
	public Upgrade(int _index, int _level){
		index=_index;
		level=_level;
		switch (_index)
		{
		case 0:
			name="Engine";
			description="Better Engine helps a lot, Just try it Now !";
			break;
		case 1:
			name="4WD";
			description="Become the King of the road, try it Now !";
			break;
		case 2:
			name="Suspension";
			description="Improve your Stability Now and don't Crash so often !";
			break;
		case 3:
			name="Tires";
			description="Climb Easy the Hills, try it Now !";
			break;
		case 4:
			name="Stability";
			description="Get much better Stability Now !";
			break;
		default:
			name=null;
			description=null;
			index=-1;
			break;
		}
			setPrices();
			setTexture();
	}
	
	private void setPrices()
	{
		// Every branch, the default included, assigns the same 15 prices starting at 0. Each
		// upgrade gets its own array.
		switch(index){
		case 0: 
			 prices=new int[15] {0 , 250, 3000, 9000, 15000, 21000, 27000, 33000, 39000, 45000, 51000, 57000, 63000, 69000, 75000};       
			 break;
		case 1: 
			 prices=new int[15] {0 , 250, 3000, 9000, 15000, 21000, 27000, 33000, 39000, 45000, 51000, 57000, 63000, 69000, 75000};       
			 break;
		case 2: 
			 prices=new int[15] {0 , 250, 3000, 9000, 15000, 21000, 27000, 33000, 39000, 45000, 51000, 57000, 63000, 69000, 75000};       
			 break;
		case 3: 
			 prices=new int[15] {0 , 250, 3000, 9000, 15000, 21000, 27000, 33000, 39000, 45000, 51000, 57000, 63000, 69000, 75000};       
			 break;
		case 4: 
			 prices=new int[15] {0 , 250, 3000, 9000, 15000, 21000, 27000, 33000, 39000, 45000, 51000, 57000, 63000, 69000, 75000};      
			 break;
		default: 
			 prices=new int[15] {0 , 250, 3000, 9000, 15000, 21000, 27000, 33000, 39000, 45000, 51000, 57000, 63000, 69000, 75000};       
			 break;
		}
	}
	
	private void setTexture(){
		// Index -1 produces the path "icon_-1".
		string n = "Grafica/Meniu/Upgrades/icon_"+index;
		button = (Texture2D)Resources.Load(n);
	}
	
}
