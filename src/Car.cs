using UnityEngine;
using System.Collections;

/// <summary>
/// One selectable car in the menu, shaped like Scene. The name, description and cost come from the
/// index; index -2 is the "Get them all!" entry, bought in-app.
/// </summary>
public class Car{
	public int index;
	public string name;
	public string description;
	public int cost;
	public bool locked;
	public Texture2D button;
	public ArrayList upgrades=new ArrayList();
	
	public Car(int _index, bool _locked, ArrayList _upgrades){
		index=_index;
		locked=_locked;
		foreach(Upgrade u in _upgrades){
			upgrades.Add(u);
		}
		setCost(_index);
		setNameDesc(_index);
		setTexture();
	}
	
	private void setCost(int _index){
		switch(_index){
		case 0: cost=0;break;
		case 1: cost=5000;break;
		case 2: cost=10000;break;
		case 3: cost=20000;break;
		case 4: cost=35000;break;
		case 5: cost=50000;break;
		case 6: cost=70000;break;
		case 7: cost=90000;break;
		case 8: cost=120000;break;
		case 9: cost=150000;break;
		default: cost=0;break;
		}
	}
	
	private void setNameDesc(int _index){
		name=getName(_index);
		if(_index==-2) description="Get all cars!";
		else description=name+" description";
	}
	
	/// <summary>
	/// The cars in the order of NextperManager's ghost prefabs.
	/// </summary>
	static string getName(int _index){
		switch(_index){
		case -2: return "Get them all!";
		case 0: return "Police";
		case 1: return "Military";
		case 2: return "SchoolBus";
		case 3: return "FireTruck";
		case 4: return "BigTruck";
		case 5: return "Hummer";
		case 6: return "Tractor";
		case 7: return "Buggy";
		case 8: return "Jeep";
		case 9: return "OffRoadTruck";
		default: return "WrongIndex";
		}
	}
	
	public void setTexture(){
		string n = "Grafica/Meniu/Meniu_Poze3/car_"+index;
		if(!locked && index!=-2)n+="b";
		button = (Texture2D)Resources.Load(n);
	}
	
	/// <summary>
	/// The resource path of the car's prefab, e.g. "Prefabs/Cars/Police" for index 0.
	/// </summary>
	public static string pathToInstantiate(int _index){
		return "Prefabs/Cars/"+getName(_index);
	}
}
