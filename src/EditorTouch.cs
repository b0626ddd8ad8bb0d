/*
 * Touch-driven track editor that works in three modes. In drawing mode, taps add ray hit points to
 * Pozitie, each with a numbered marker. Edit mode drags markers to move their points. Once done,
 * TestMesh has turned the points into a ground mesh with pickups and the car is spawned. Pozitie
 * and poz are the shared state. TestMesh stores them in Staticinfo so that a reload with
 * editortouchreload set goes straight to the built track.
 */
using UnityEngine;

[RequireComponent (typeof(MeshFilter))] 
[RequireComponent (typeof(MeshRenderer))]

public class EditorTouch : MonoBehaviour {

	Ray ray;
	int poz;
	float screenh,screemw;

	/// <summary>
	/// Only the first poz entries are live; Update's length check caps them at 1000.
	/// </summary>
	Vector3[] Pozitie = new Vector3[1000];
	public GameObject Cam,Cub,GameCam;

	public GameObject theObj;
	bool done, editPoints;
	public GameObject MasinaPolice;
	public Material Ground;

	GameObject Start_End;

	GameObject MX,Point_gameObject;

	float speed = 3f;
	VectorLine Line;
	Texture2D undo,build_and_test,main_menu,edit_points,save_and_play;

	public GameObject Point_X;
	string pozitie;
	// line floating pt puncte
	public Color  c1 = Color.yellow;
	public Color c2 = Color.red;
	bool once;

	Vector2[] PozitieScreen = new Vector2[1000];
	void LoadRes(){
		undo = (Texture2D)Resources.Load("Grafica/Meniu/Editor/undo");
		build_and_test = (Texture2D)Resources.Load("Grafica/Meniu/Editor/build_and_test");
		main_menu = (Texture2D)Resources.Load("Grafica/Hud/pause/Main");
		edit_points = (Texture2D)Resources.Load("Grafica/Meniu/Editor/edit_points");
		save_and_play = (Texture2D)Resources.Load("Grafica/Meniu/Editor/save_and_play");
	}
	void Start () {

		// Integer division happens before the float assignment, so a 1080-pixel height gives 67,
		// not 67.5.
		screenh = Screen.height/16;
		screemw = Screen.width/16;
		LoadRes();
		//linie
		LineRenderer LR = gameObject.AddComponent<LineRenderer>();
		LR.material = new Material(Shader.Find("Mobile/Diffuse"));
		LR.SetColors(c1, c2);
		LR.SetWidth(0.2F,0.2F);
		LR.SetVertexCount(1000);

		Start_End = (GameObject)Resources.Load("Prefabs/Editor/Start_End");
		// The first accepted tap overwrites this, since poz starts at 0.
		Pozitie[0]= new Vector3(-3f, 0f, 0f);

		Line = VectorLine.SetLine3D(Color.red,Pozitie);




		// Repeats the build-and-test steps from OnGUI with the saved points, then clears the flag
		// so a later load starts in drawing mode.
		if (Staticinfo.editortouchreload){
			Pozitie = Staticinfo.editorTouchPozitii;
			poz = Staticinfo.editorTouchPoz;
			
			TestMesh();
			
			done = !done;
			Cub.active = false;
			GetComponent<LineRenderer>().enabled = false;
			Instantiate(MasinaPolice,pozitiecar,quat);
			 Instantiate(GameCam);
			Cam.active  = false;
			Line.StopDrawing3DAuto();
			killPoints();
			Staticinfo.editortouchreload = false;
		}



	}
	// Update is called once per frame
	void Update () {

		if (!done  && !editPoints ){

			foreach (Touch myTouch in Input.touches){
				// Touches at x ≤ 150 px are ignored. Every other touch pans Cam and Cub right by
				// speed each frame, whether or not the ray hits.
				if (myTouch.position.x>150){
					ray = Camera.main.ScreenPointToRay(myTouch.position);
				RaycastHit hit;
				if ( Physics.Raycast(ray,out hit,1000)){
					// From the third point on, a hit is kept only if it lies right of the previous
					// point and the array has room, so after x = 4 a tap at x = 3 is dropped. The
					// first two points are taken as they come.
					if (poz > 1){
						if (poz < Pozitie.Length && Pozitie[poz-1].x < hit.point.x){
							Pozitie[poz] = hit.point ;
							poz++;
							Point_gameObject = (GameObject)Instantiate(Point_X);
							Point_gameObject.transform.position =Pozitie[poz-1];
							// The name suffix is the point's index, which edit mode parses and
							// undo rebuilds.
							Point_gameObject.name = "Point_" + (poz-1) ;
						}
						
					}
					else { 
						Pozitie[poz] = hit.point ;
						poz++;
						Point_gameObject = (GameObject)Instantiate(Point_X);
						Point_gameObject.transform.position =Pozitie[poz-1];
						Point_gameObject.name = "Point_" + (poz-1) ;
						}
				}

					Cam.transform.position+= new Vector3(speed,0f,0f);Cub.transform.position+= new Vector3(speed,0f,0f);}
				
				
				
			}
			
			

		}

		if (editPoints){

	foreach (Touch myTouch in Input.touches){
				if (myTouch.position.x>150){
					ray = Camera.main.ScreenPointToRay(myTouch.position);
				RaycastHit hit;

				if ( Physics.Raycast(ray,out hit, 1000)){
					// A touch that hits a "Point" collider selects it, and it stays selected until
					// all fingers lift.
					if (Point_gameObject==null){
						if (hit.collider.tag =="Point"){
							Point_gameObject = hit.collider.gameObject;
						}
					}
					else {
						pozitie = Point_gameObject.name.Substring(6);
						//Check daca totul e ok
						if (int.Parse(pozitie) < poz-2){
						if (hit.point.x < Pozitie[int.Parse(pozitie)+1].x-0.5f){
							Point_gameObject.transform.position = new Vector3(hit.point.x,hit.point.y,Pozitie[int.Parse(pozitie)].z);
							Pozitie[int.Parse(pozitie)] = new Vector3(hit.point.x,hit.point.y,Pozitie[int.Parse(pozitie)].z); 
					}}
					}
					
				}
				// With nothing selected, the left half of the screen pans back to the first
				// point's x and the right half pans on to the last point's x.
				if (Point_gameObject==null){
					if (myTouch.position.x < Screen.width/2){
					if (Cam.transform.position.x > Pozitie[0].x){
						Cam.transform.position-= new Vector3(speed,0f,0f);
						Cub.transform.position-= new Vector3(speed,0f,0f);
						}
				} else
					{
						if (poz > 0 && Cam.transform.position.x < Pozitie[poz-1].x){
						Cam.transform.position+= new Vector3(speed,0f,0f);
						Cub.transform.position+= new Vector3(speed,0f,0f);}
					}
				}
				
			}	
		

	}
		if (Input.touchCount==0){
			Point_gameObject =null; //reset
		}
}
		if (done) {GetTheCar();	}
		
	}
	/// <summary>
	/// Draws segments from point 1 to point poz - 2; with poz = 5 that is 1→2 and 2→3.
	/// </summary>
	void GUILine(){
		for (int i =2;i<poz-1;i++)
			Debug.DrawLine(Pozitie[i-1],Pozitie[i],Color.green,2f,false);
	}
	void OnGUI(){
		if (!editPoints){
			// Only acts before the build; the marker destroyed is the one named with the
			// decremented poz.
			if (GUI.Button(new Rect(screemw,screenh,2*screemw,2*screenh),undo,string.Empty)) {
			if (poz > 0 && !done){
			Pozitie[poz-1] = Vector3.zero;
			poz--;
				DestroyPoint("Point_" + poz);
			}
		}

		//To test the mesh
		if (!done && GUI.Button(new Rect(0,Screen.height - 3*screenh,2*screemw,2*screenh),build_and_test,string.Empty) && poz > 0) {
			// Drawn only before the build and acts only with at least one point; Update follows
			// the car from the next frame.
			TestMesh();
			done = !done;
			Cub.active = false;
			GetComponent<LineRenderer>().enabled = false;
			Instantiate(MasinaPolice,pozitiecar,quat);
			Instantiate(GameCam);
			Cam.active  = false;
			Line.StopDrawing3DAuto();
			killPoints();
			}
		if (GUI.Button(new Rect(0.11f*screemw,Screen.height - 1.45f*screenh,4*screemw,2*screenh),main_menu,string.Empty)){
			Application.LoadLevel("Meniu");
		}
		}

		// Entering edit mode saves the Cam and Cub positions and leaving restores them, so panning
		// while editing doesn't move the drawing view.
		if (GUI.Button(new Rect(2*screemw,Screen.height - 3*screenh,2*screemw,2*screenh),edit_points,string.Empty)){

		if (editPoints) {
			//Asigurare ca nu se stica markerele
				Cam.transform.position = Cam_tr;
				Cub.transform.position = Cub_tr;}
		else
		{
			Cam_tr = Cam.transform.position;
			Cub_tr = Cub.transform.position;
		}
		
		editPoints = !editPoints;
		Point_gameObject = null;
		}
	}
	Vector3 Cub_tr, Cam_tr;
	GameObject[] Obj;
	Vector3 pozitie_Screen;
	float lungime=40f;
	void PointsGUI(){
		for (int i=0;i<poz;i++){
			pozitie_Screen = camera.WorldToScreenPoint(Pozitie[i]);
			GUI.Button(new Rect(pozitie_Screen.x-lungime/2,pozitie_Screen.y-lungime/2,lungime,lungime),""+i);
		}}



	/// <summary>
	/// The first call only finds the car; later calls keep this object 3 above it at its own z.
	/// </summary>
	void GetTheCar(){
	if (MX == null){ MX = GameObject.FindGameObjectWithTag("Car");}
	else
		{
		transform.position = new Vector3(MX.transform.position.x,MX.transform.position.y+3,transform.position.z);
	
		}
		
		
		}

	/// <summary>
	/// The car spawns at pozitiecar with quat. quat is about a 90-degree yaw.
	/// </summary>
	Quaternion quat = new Quaternion(0,0.7f,0,0.7f);
	Vector3 pozitiecar = new Vector3(0.6f,20.1f,2f);
	/// <summary>
	/// Int Random.Range gives 0 to 99, so this is true 5 times in 100; Random15 works the same way
	/// at 15.
	/// </summary>
	bool Random5(){
		int a;
		a = Random.Range(0,100);
		if (a <5)return true;
		return false;
	}

	bool Random15(){
		int a;
		a = Random.Range(0,100);
		if (a <15)return true;
		return false;
	}


void TestMesh(){

		Staticinfo.editorTouchPozitii = Pozitie;
		Staticinfo.editorTouchPoz = poz;

		// theObj must already carry the MeshCollider fetched below.
		theObj.AddComponent ("MeshFilter");
		theObj.AddComponent ("MeshRenderer");
		Mesh mesh = new Mesh();
		mesh.name = "testMesh";
		mesh.Clear();
		// Each point gets three vertices: itself, itself pushed 150 along z, and itself dropped 50
		// in y.
		Vector3[] vertices = new Vector3[poz*3];
		

		for (int i =0;i<poz;i++){
			vertices[i*3] = Pozitie[i];
			vertices[i*3+1] = Pozitie[i]+ new Vector3 (0f,0f,150f);
			vertices[i*3+2] = Pozitie[i]- new Vector3 (0f,50f,0f);
		}
mesh.vertices = vertices; 

		Vector2[] uvs = new Vector2[mesh.vertices.Length]; 

		// World x and y as UVs make the texture follow world position.
		for (int i=0;i<uvs.Length;i++) uvs[i] = new Vector2(mesh.vertices[i].x,mesh.vertices[i].y);
		mesh.uv = uvs;

		// Each segment i to i + 1 gets four triangles, with offsets from 3i: (0,1,4) and (0,4,3)
		// form the top, and (0,3,2) and (3,5,2) form the face down to the dropped vertices. With
		// poz = 3 that is 9 vertices and 24 indices.
		int[] tri = new int[(poz-1)*12];
		print(tri.Length);
		for  (int i =0;i<poz-1;i++)
		{

			tri[i*12 +0] = 0 +i*3;
			tri[i*12 +1] = 1 +i*3;
			tri[i*12 +2] = 4+i*3;

			tri[i*12 +3] = 0 +i*3;
			tri[i*12 +4] = 4 +i*3;
			tri[i*12 +5] = 3+i*3;

			tri[i*12 +6] = 0 +i*3;
			tri[i*12 +7] = 3 +i*3;
			tri[i*12 +8] = 2+i*3;

			tri[i*12 +9] = 3 +i*3;
			tri[i*12 +10] = 5 +i*3;
			tri[i*12 +11] = 2+i*3;

			// Segments with 20 after them get a coin 15% of the time, else fuel 5% of the time, so
			// about 4.25% get fuel. One Finish goes at the first later segment: with poz = 30,
			// pickups go on 0 to 9 and the finish on 10.
			if (i+20<poz){
			if (Random15()){
				Quaternion rotation = Quaternion.identity;
				Vector3 position = new Vector3(Pozitie[i].x,Pozitie[i].y+1,Pozitie[i].z+16);
				Instantiate(Resources.Load("Prefabs/Coin_-1"),position,rotation);
			}
else {
	if (Random5()){
					Quaternion rotation = Quaternion.identity;
				Vector3 position = new Vector3(Pozitie[i].x,Pozitie[i].y+1,Pozitie[i].z+16);
				GameObject fuel = (GameObject)Instantiate(Resources.Load("Prefabs/Fuel"),position,rotation);
				fuel.transform.Rotate(Vector3.forward,180);
				}}}
			else {
				if (!once){
				Quaternion rotation = Quaternion.identity;
				Vector3 position = new Vector3(Pozitie[i].x,Pozitie[i].y+1,Pozitie[i].z+16);
				Instantiate(Resources.Load("Prefabs/Finish"),position,rotation);
				once  = true;}
			}
		}

mesh.triangles = tri;

for (int x = 0; x < mesh.triangles.Length; x++){
	print(mesh.triangles[x]);}
		mesh.RecalculateNormals();


		theObj.GetComponent<MeshFilter>().mesh = mesh;

		theObj.GetComponent<MeshCollider>().sharedMesh = mesh;


		theObj.GetComponent<MeshRenderer>().material = Ground;
		print(Pozitie[0] + " " + Pozitie[poz-1]);
		Instantiate(Start_End,Pozitie[0],Quaternion.identity);
		Instantiate(Start_End,Pozitie[poz-1],Quaternion.identity);
}
	
	void killPoints(){
		Obj = GameObject.FindGameObjectsWithTag ("Point");
		for (int i=0;i<Obj.Length;i++)
		Destroy (Obj[i]);
	}


	void DestroyPoint(string Name){
		Obj = GameObject.FindGameObjectsWithTag ("Point");
		for (int i=0;i<Obj.Length;i++)
		if (Obj[i].name == Name) Destroy (Obj[i]);
	}


}
