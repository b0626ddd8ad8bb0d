/*
 * A spinning pickup that adds its value to the shared coin totals when a car touches it. The value
 * comes from the inspector or, when left at -1, from the object's name.
 */
using UnityEngine;

public class Coins : MonoBehaviour {

    private float rotationAngle;
    public int valoare=-1;
    private int[] valori = {5, 10, 20, 30, 50, 100, 200,
                                50, 100, 200, 50, 100,200,
								50};
	
    // Use this for initialization
    void Start()
    {		

		rotationAngle = 0f;
        // A preset value renames the object; otherwise GetValue parses the name, so "Coin_50"
        // yields 50 and a non-numeric part after the underscore makes int.Parse throw.
        if(valoare!=-1) transform.name="Coin_"+valoare;
        else valoare=GetValue();
		
    }
	
	
	
    private int randomValue() {
		Random.seed = (int)transform.position.x;
        // Random.Range with ints excludes 12, so index is 6 to 11; seeding from x makes equal
        // positions pick equal values.
        int index = Random.Range(6, 12);      
        return valori[index];
    }
    
    private void setTexture() {
        string pathTexture = "Grafica/Coins/coin_" + valoare.ToString();
        Transform Plane = transform.FindChild("Plane");
        Plane.renderer.material.mainTexture = (Texture2D)Resources.Load(pathTexture);
        Plane.Rotate(Vector3.up, 180f);
    }

    private int GetValue() {
        if (valoare == -1) {
            string name = transform.name;
            string[] wordsArray = name.Split('_');
            return int.Parse(wordsArray[1]);
        }
        return valoare;
    }
	
	public virtual void PlayHitCoin()
	{
		print("asdfasd");
	}
	
	void OnTriggerEnter(Collider collision) {
		
        if (collision.collider.gameObject.transform.parent != null && collision.collider.gameObject.transform.parent.name.Contains("CAR")) {
			HUD_car.audios.PlayHitCoin();
            // The hit sound plays on any car contact, but crediting and removal need a value other
            // than -1.
            if (valoare != -1) {

				Meniu_all.coins+=valoare;
				DataStatic.coin_Hit+=valoare;
				
                Destroy(gameObject);
            }
        }
		
	}

	// Update is called once per frame
	void Update () {
    rotationAngle += 150 * Time.deltaTime;
    transform.rotation = Quaternion.Euler(0f, rotationAngle, 0f);
	}
}
