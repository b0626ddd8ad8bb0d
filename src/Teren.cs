/*
 * Builds a level at scene start by chaining terrain prefabs end to end, placing each piece at the
 * previous piece's "Point_A" child. With no network, and on a network server, BuildLevel_2 builds
 * a random track; the server also saves the piece numbers as a '#'-separated string in
 * PlayerPrefs. A network client rebuilds the track from the static randomgen string instead, in
 * Start if the string is already set, otherwise in the first Update after it arrives. havemap
 * keeps a client from building twice.
 */
using UnityEngine;
using System.Linq;

public class Teren : MonoBehaviour {
	/// <summary>
	/// Map string for a network client; an empty string means no map has arrived yet.
	/// </summary>
	public static string randomgen=string.Empty;
	/// <summary>
	/// Slot of the end piece; Piese_teren gets piese + 1 slots.
	/// </summary>
	public int piese;
	
	public GameObject MasinaPolice,MasinaJeep,MasinaSLK;
	public GameObject[] Piese_teren_prefab ;
	
	public GameObject Piesa_Start,Piesa_End;
	
	
	private GameObject[] Piese_teren ;
	
	private float[] Piese_teren_prefab_marime;
	public float Piesa_Start_marime,Piesa_END_marime;
	
	public Vector2 Start_Poz_Piesa;
	public Vector2 Pozitie_Curenta;
	
	public float PozitieZ,PozitieY;
	
	bool havemap;
	
	
	public int Marime;
	public GameObject LastA,CurrentB;
	private Car carUsed;
	
	int pozitie_curenta=0;

	/// <summary>
	/// Width of each prefab by index, used only by BuildLevel to advance x.
	/// </summary>
	float[] SizeObj=new float[23];
	
	// Use this for initialization
	void Start () {
		
		carUsed = Staticinfo.getCar (Meniu_all.carSelected);
		
		SizeObj [0] = 40.96f;
		SizeObj [1] = 40.97f;
		SizeObj [2] = 40.92f;
		SizeObj [3] = 40.97f;
		SizeObj [4] = 40.96f;
		SizeObj [5] = 40.96f;
		SizeObj [6] = 41.19f;
		SizeObj [7] = 40.76f;
		SizeObj [8] = 40.81f;
		SizeObj [9] = 40.98f;
		SizeObj [10] = 40.94f;
		SizeObj [11] = 41.03f;
		SizeObj [12] = 40.98f;
		SizeObj [13] = 40.97f;
		SizeObj [14] = 40.96f;
		SizeObj [15] = 40.96f;
		SizeObj [16] = 40.96f;
		SizeObj [17] = 41.06f;
		SizeObj [18] = 40.91f;
		SizeObj [19] = 41.01f;
		SizeObj [20] = 41.09f;
		SizeObj [21] = 40.89f;
		SizeObj [22] = 40.86f;
		Pozitie_Curenta=Vector2.zero;
		// One slot per piece plus one for the end piece.
		Piese_teren=new GameObject[piese+1];
		if(!Network.isClient && !Network.isServer)
		{
			BuildLevel_2();
		}
		else
			if(Network.isServer)
			{
				BuildLevel_2();
				SaveMap();
			}
		else 
			if(Network.isClient && randomgen!=string.Empty)
			{
				Debug.Log("ReadMap!+ "+ randomgen);
				havemap=true;
				ReadMap(randomgen);
			}
		
	}
	/// <summary>
	/// Lays pieces in a straight row by width instead of by anchor points. Each piece moves x on by
	/// SizeObj[index] * Marime; for example, Marime 2 and piece 0 add 81.92. The last piece is
	/// prefab 22.
	/// </summary>
	void BuildLevel()
	{
		Piese_teren[0]=Instantiate(Piesa_Start)as GameObject;
		
		Piese_teren[0].transform.position=new Vector3(Start_Poz_Piesa.x,Start_Poz_Piesa.y,PozitieZ);
		Piese_teren[0].transform.localScale=new Vector3(Marime,Marime,Marime);
		
		Pozitie_Curenta.x+=SizeObj[0]*Marime;
		
		int randompiece;
		for(int i=1;i<piese;i++)
		{
			randompiece= Rand_piece();
			Piese_teren[i]=Instantiate(Piese_teren_prefab[randompiece])as GameObject;
			Piese_teren[i].transform.position=new Vector3(Pozitie_Curenta.x,Piese_teren[i].transform.position.y,PozitieZ);
			
			Piese_teren[i].transform.localScale=new Vector3(Marime,Marime,Marime);
			Pozitie_Curenta.x+=SizeObj[randompiece]*Marime;
			
		}
		Piese_teren[piese]=Instantiate(Piese_teren_prefab[22])as GameObject;
		Piese_teren[piese].transform.position=new Vector3(Pozitie_Curenta.x,Piese_teren[piese].transform.position.y,PozitieZ);
		Piese_teren[piese].transform.localScale=new Vector3(Marime,Marime,Marime);
		Pozitie_Curenta.x+=SizeObj[22]*Marime;
		
	}
	
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, so values run from 0 to 22. Rerolling 1, 2
	/// and 6 leaves 20 possible pieces.
	/// </summary>
	int Rand_piece()
	{	int randompiece= Random.Range(0,23);
		while(randompiece==1 || randompiece == 2 || randompiece==6)
			randompiece=Random.Range(0,23);
		return randompiece;
		
	}
	
	void Size()
	{
		float[]SizeObj=new float[23];
		SizeObj [0] = 40.96f;
		SizeObj [1] = 40.97f;
		SizeObj [2] = 40.92f;
		SizeObj [3] = 40.97f;
		SizeObj [4] = 40.96f;
		SizeObj [5] = 40.96f;
		SizeObj [6] = 41.19f;
		SizeObj [7] = 40.76f;
		SizeObj [8] = 40.81f;
		SizeObj [9] = 40.98f;
		SizeObj [10] = 40.94f;
		SizeObj [11] = 41.03f;
		SizeObj [12] = 40.98f;
		SizeObj [13] = 40.97f;
		SizeObj [14] = 40.96f;
		SizeObj [15] = 40.96f;
		SizeObj [16] = 40.96f;
		SizeObj [17] = 41.06f;
		SizeObj [18] = 40.91f;
		SizeObj [19] = 41.01f;
		SizeObj [20] = 41.09f;
		SizeObj [21] = 40.89f;
		SizeObj [22] = 40.86f;
		
	}
	
	void BuildLevel_1()
	{
		Piese_teren[0]=Instantiate(Piesa_Start)as GameObject;
		LastA = Piese_teren[0].transform.FindChild("Point_A").gameObject;
		Piese_teren[1]=Instantiate(Piese_teren_prefab[1])as GameObject;
		Piese_teren[1].transform.position=new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);	
		
		LastA = Piese_teren[1].transform.FindChild("Point_A").gameObject;	
		
		
		Piese_teren[2]=Instantiate(Piese_teren_prefab[1])as GameObject;
		Piese_teren[2].transform.position=new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);	
		LastA = Piese_teren[2].transform.FindChild("Point_A").gameObject;
		int randompiece;
		for(int i=3;i<piese;i++)
		{
			randompiece= Rand_piece();
			Piese_teren[i]=Instantiate(Piese_teren_prefab[randompiece])as GameObject;
			Piese_teren[i].transform.position=new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);	
			
			
			
			LastA = Piese_teren[i].transform.FindChild("Point_A").gameObject;
		}
		
		Piese_teren[piese]=Instantiate(Piesa_End)as GameObject;
		
		
		Piese_teren[piese].transform.position=new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);
		
	}
	
	/// <summary>
	/// Slot 0 is the start piece and slots 1 and 2 are prefab 1. Slots 3 to piese - 1 are random,
	/// and slot piese is the end piece; with piese 10, seven pieces are random. Every prefab needs
	/// a "Point_A" child, or the next placement fails.
	/// </summary>
	void BuildLevel_2()
	{
		Piese_teren[0]=Instantiate(Piesa_Start)as GameObject;
		LastA = Piese_teren[0].transform.FindChild("Point_A").gameObject;
		Piese_teren[1]=Instantiate(Piese_teren_prefab[1])as GameObject;
		Piese_teren[1].transform.position=new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);	
		
		LastA = Piese_teren[1].transform.FindChild("Point_A").gameObject;	
		
		
		Piese_teren[2]=Instantiate(Piese_teren_prefab[1])as GameObject;
		Piese_teren[2].transform.position=new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);	
		LastA = Piese_teren[2].transform.FindChild("Point_A").gameObject;
		int randompiece;
		for(int i=3;i<piese;i++)
		{
			randompiece= Rand_piece();
			Piese_teren[i]=Instantiate(Piese_teren_prefab[randompiece])as GameObject;
			Piese_teren[i].transform.position=new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);	
			
			
			
			LastA = Piese_teren[i].transform.FindChild("Point_A").gameObject;
		}
		
		Piese_teren[piese]=Instantiate(Piesa_End)as GameObject;
		
		
		Piese_teren[piese].transform.position=new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);
	}
	
	
	/// <summary>
	/// Format is "Lumea1#&lt;count&gt;#&lt;n0&gt;#&lt;n1&gt;...", with one number per slot from
	/// GetNumber; start and end pieces are written as -1.
	/// </summary>
	void SaveMap()
	{
		
		string a="Lumea1#"+Piese_teren.Length;
		for(int i=0;i<Piese_teren.Length;i++)
		{
			a=a+"#"+GetNumber(Piese_teren[i].transform.name);
		}
		PlayerPrefs.SetString("RandomGen",a);
	}
	
	
	/// <summary>
	/// Returns the text between the first and second '_' of the part before '('; for example,
	/// "A_7_x(Clone)" gives "7". It returns "-1" for START, END, or names without both '(' and '_'.
	/// </summary>
	string GetNumber(string fullname)
	{
		if(fullname.Contains("(") && fullname.Contains("_")){
			string[] splits1=fullname.Split('(');
			string[] splits2=splits1[0].Split('_');
			string a=splits2[1];
			
			if(a=="START" || a=="END")
				return "-1";
			return a;
		}
		else
			
			return "-1";
		
	}
	/// <summary>
	/// sir[1] is the piece count, and the loop reads sir[3] through sir[count]. A -1 entry places
	/// nothing but still advances the slot. Stored numbers are used as prefab index minus one. The
	/// array is replaced after the start piece is placed, and the start object stays in the scene.
	/// </summary>
	void ReadMap(string Niv)
	{
		Piese_teren[pozitie_curenta]=Instantiate(Piesa_Start)as GameObject;
		LastA = Piese_teren[pozitie_curenta].transform.FindChild("Point_A").gameObject;
		pozitie_curenta++;
		string[] sir =Niv.Split('#');
		int nrpieces=int.Parse(sir[1]);
		Piese_teren=new GameObject[nrpieces];
		
		for(int i=3;i<nrpieces+1;i++)
		{
			if(int.Parse(sir[i])!=-1)
			{
				Debug.Log(nrpieces+"_"+pozitie_curenta+"_"+sir[i]);
				Piese_teren[pozitie_curenta]=Instantiate(Piese_teren_prefab[int.Parse(sir[i])-1])as GameObject;
				
				Piese_teren[pozitie_curenta].transform.position=new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);	
				
				
				LastA = Piese_teren[pozitie_curenta].transform.FindChild("Point_A").gameObject;
			}
			
			pozitie_curenta++;
		}
		
		
		Piese_teren[pozitie_curenta]=Instantiate(Piesa_End)as GameObject;
		
		
		Piese_teren[pozitie_curenta].transform.position=new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);
		
	}
	
	// Update is called once per frame
	void Update () {
		// Only clients poll; once randomgen is set the map is read and havemap stops further
		// reads.
		if(Network.isClient)
		{
			if(!havemap && randomgen!=string.Empty)
			{	
				havemap=true;
				ReadMap(randomgen);
			}
		}
		else
		{
			
		}
	}
	
}
