/*
 * Piece-based level editor. Each of the 23 numbered buttons appends that prefab at the previous
 * piece's Point_A, chaining the pieces, and undo pops the last one. Piese_teren and Piese_prefab
 * are parallel arrays of pieces and prefab indices, with -1 for start and end; pozitie_curenta is
 * the next free slot. SaveMap appends the end piece, stores a '#'-separated string in PlayerPrefs
 * and loads Teren_LoadEditor, which rebuilds it through ReadMap. Touch drags scroll the list or
 * pan the camera.
 */
using UnityEngine;

public class EditorX : MonoBehaviour {

	public int piese;	//Nr. de piese + 1
	public GameObject MasinaPolice;
	public GameObject MasinaJeep;
	public GameObject MasinaSLK;
	public GameObject[] Piese_teren_prefab;			//prefab-urile
	int[] Piese_prefab; //salvat
	public GameObject Piesa_Start,Piesa_End;			//Piesa cu start
	GameObject[] Piese_teren;					//Unde e salvat prefab-ul
	float[] Piese_teren_prefab_marime;			//Marimile fiecarei piese
	public float Piesa_Start_marime,Piesa_END_marime;	//Marimile la start&end
	public Vector2 Start_Poz_Piesa; 					//Il sa vedem unde vin piesele
	public Vector2 Pozitie_Curenta;						//Pt smooth
	public float PozitieZ,PozitieY;
float [] SizeObj = new float[23];
	Texture2D undo,build_and_test,main_menu,edit_points,save_and_play;

	void LoadRes(){
		undo = (Texture2D)Resources.Load("Grafica/Meniu/Editor/undo");
		build_and_test = (Texture2D)Resources.Load("Grafica/Meniu/Editor/build_and_test");
		main_menu = (Texture2D)Resources.Load("Grafica/Hud/pause/Main");
		edit_points = (Texture2D)Resources.Load("Grafica/Meniu/Editor/edit_points");
		save_and_play = (Texture2D)Resources.Load("Grafica/Meniu/Editor/save_and_play");
	}
	void Start () {

		screenh = Screen.height/16;
		screenw = Screen.width/16;
		LoadRes();
		ReadCMaps();
		H_move = W_movex = W_movey = 0;
		screenW = Screen.width/16f;
		screenH = Screen.height/16f;
		StartCam = transform.position;

		// Slot 0 holds the start piece, recorded as -1; undo never removes it.
		Piese_teren = new GameObject[piese+1];
		Piese_prefab = new int [piese +1];
		Piese_teren[pozitie_curenta]  = (GameObject) Instantiate(Piesa_Start);
		LastA = Piese_teren[pozitie_curenta].transform.FindChild("Point_A").gameObject;
		Piese_prefab[0] = -1;
		pozitie_curenta++;
		// Teren_LoadEditor builds the map that SaveMap or the menu stored in "Nivel".
		if (Application.loadedLevelName == "Teren_LoadEditor" && PlayerPrefs.HasKey("Nivel")) ReadMap(PlayerPrefs.GetString("Nivel"));

		}
		
	public int Marime;
	public GameObject LastA, CurrentB;
	int pozitie_curenta;
	float screenW,screenH,H_move,W_movex,W_movey;
	Vector3 StartCam;
	void OnGUI(){
		if (!saveSlot){
			Editor_Build();
		}
		else
		{
			Editor_Save();
		}
	}
	void Editor_Build(){
		for (int i=0;i<23;i++){
			// Offsetting by H_move scrolls the list; Piese_teren_prefab needs at least 23 entries.
			if (GUI.Button(new Rect(screenW*0.2f,screenH+screenH*2*i+H_move,screenW*3,screenH*2),""+i)){
				Piesa(i);
			}
		}
		if (GUI.Button(new Rect(Screen.width - 2*screenW , Screen.height-4.5f*screenH,2*screenW, 1.5f*screenH),undo,string.Empty)){
			UndoPiesa();
		}

		if (GUI.Button(new Rect(Screen.width- 3*screenW,Screen.height-3*screenH,3*screenW,2*screenH) ,save_and_play,string.Empty)){
			saveSlot = true;
		}
		if (GUI.Button(new Rect(Screen.width- 3*screenW,Screen.height-2*screenH,3*screenW,2*screenH),main_menu,string.Empty)){
			Application.LoadLevel("Meniu");
		}
	}
	void Editor_Save(){
			// The slot number is j + 5i, so column 1, row 2 is slot 7. A slot reads as a map once
			// its string exceeds 5 characters, and any tapped slot is overwritten.
			for (int i=0;i<4;i++)
			for (int j=0;j<5;j++){
				string	theText="Empty";
				if (Maps[j+i*5].Length>5) theText = "Map " + (j+i*5);
				if (GUI.Button(new Rect(0.5f*screenW + i*3.5f*screenW,0.5f*screenH + j*3*screenH,3*screenW,screenH*2.5f),theText)){
				SaveMap(j+i*5);
			}

			}
	}
	bool saveSlot;
	float screenh,screenw;
	string Nivel = string.Empty;

	void ReadCMaps(){
		for (int i=0;i<20;i++)
		Maps[i] = PlayerPrefs.GetString("CMap" + i);
	}

	void WriteCMaps(){
		for(int i=0;i<20;i++)
		PlayerPrefs.SetString("CMap" + i,Maps[i]);
	}

	 string[] Maps=new string[20] ;
	void Piesa(int piesa){
		print("i:" + piesa);
		// At most piese - 3 pieces: ReadMap places the saved start, the pieces and the end after its
		// own start piece, all in piese + 1 slots.
		if (pozitie_curenta >= piese - 2) return;
		Piese_teren[pozitie_curenta]  = (GameObject) Instantiate(Piese_teren_prefab[piesa]);
		Piese_teren[pozitie_curenta].transform.position  = new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);
		LastA = Piese_teren[pozitie_curenta].transform.FindChild("Point_A").gameObject;
		Piese_prefab[pozitie_curenta] =  piesa;
		pozitie_curenta++;
	}
	void UndoPiesa(){
		if (pozitie_curenta >1){
		pozitie_curenta--;
		Destroy(Piese_teren[pozitie_curenta]);
		Piese_teren[pozitie_curenta] = null;
		Piese_prefab[pozitie_curenta] = -1;
		// LastA goes back to the new last piece so that the next piece attaches there.
		LastA = Piese_teren[pozitie_curenta-1].transform.FindChild("Point_A").gameObject;}
	}
	void Update () {
		foreach(Touch t in Input.touches){
			// The left 4-screenW strip scrolls the list: a 10 px upward drag lowers H_move by 10.
			// If H_move has gone positive, the next touch frame resets it to 0. Other touches pan
			// the same way, resetting once W_movex is negative.
			if (t.position.x < screenW*4){
				if (H_move <=0){
					H_move -= t.deltaPosition.y;}
				else
					H_move = 0;
			}
			else
				if (W_movex>=0){
				W_movex -= t.deltaPosition.x;
				W_movey -= t.deltaPosition.y;
			}
				else
				{
					W_movex = W_movey = 0;
				}

		}
		transform.position = StartCam + new Vector3(W_movex,W_movey,0);
	}
	 void SaveMap(int t){
		Piese_teren[pozitie_curenta]  = (GameObject) Instantiate(Piesa_End);
		Piese_teren[pozitie_curenta].transform.position  = new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);
		Piese_prefab[pozitie_curenta] =  -1;
		// Start, pieces 4 and 7, then end gives "Lumea1#4#-1#4#7#-1".
		Nivel += "Lumea1#" + (pozitie_curenta+1);
		for (int i=0;i<pozitie_curenta+1;i++)
		if (Piese_teren[i]!= null)
		Nivel += "#" + Piese_prefab[i];
		print("!!niv" + Nivel);
		Maps[t] = Nivel;
		PlayerPrefs.SetString("Nivel",Nivel);
		WriteCMaps();
		Application.LoadLevel("Teren_LoadEditor");
	}
	 void ReadMap(string Niv){
		string[] array = Niv.Split('#');
		// Entries -1 spawn nothing but still use a slot. So for the example above, slots 1 and 4
		// stay empty, pieces 4 and 7 land in slots 2 and 3, and the end piece goes in slot 5.
		int q = int.Parse(array[1]);
		for (int i=0;i<q;i++){

			if (int.Parse(array[i+2])!=-1)		{	
			Piese_teren[pozitie_curenta]  = (GameObject) Instantiate(Piese_teren_prefab[int.Parse(array[2+i])]);
			Piese_teren[pozitie_curenta].transform.position  = new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);
			LastA = Piese_teren[pozitie_curenta].transform.FindChild("Point_A").gameObject;
	}
			pozitie_curenta++;
	}
			Piese_teren[pozitie_curenta]  = (GameObject) Instantiate(Piesa_End);
			Piese_teren[pozitie_curenta].transform.position  = new Vector3(LastA.transform.position.x,LastA.transform.position.y,LastA.transform.position.z);}
}
