/*
 * Moves a spawned enemy downward in its own rotated frame and scores it when struck. A Panda hit
 * adds 10, but only when id is 0. A hit from a shit-tagged object adds 12 and removes that object,
 * and the new total is saved to PlayerPrefs under sc. A scored enemy then stops colliding, falls
 * under gravity and is destroyed three seconds later, while touching a checkpoint destroys it at
 * once.
 */
using UnityEngine;

public class Enemies : MonoBehaviour {
	public Vector2 Angle;
	public float speedE;
	public int id;
	public AudioSource ad;
    
	void Start () {
		ad = GetComponent<AudioSource> ();
		speedE = 0.5f;
	}
	

	void Update () {
		transform.Translate (Vector3.down * speedE * Time.deltaTime);
		transform.eulerAngles = Angle;
	}

	void OnTriggerEnter2D(Collider2D col){
			if (col.gameObject.tag == "Panda" && id==0) {
				Player p = FindObjectOfType<Player> ();
				p.Score += 10;
				PlayerPrefs.SetInt ("sc", p.Score);
				// Disabling the collider stops a later trigger from scoring the same enemy again.
				GetComponent<Collider2D> ().enabled = false;
				GetComponent<Rigidbody2D> ().gravityScale = 1.2f;
				if (Angle.y == 180) {
					GetComponent<Rigidbody2D> ().velocity = Vector3.right * 0.1f;
					GetComponent<Rigidbody2D> ().AddForce (new Vector2 (10, 10));
				} else if (Angle.y == 0) {
					GetComponent<Rigidbody2D> ().velocity = Vector3.left * 0.1f;
					GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-10, -10));
				}
				Destroy (this.gameObject, 3);
			} 
			if(col.gameObject.tag=="shit"){
				ad.Play();
				Player p = FindObjectOfType<Player> ();
				p.Score += 12;
				PlayerPrefs.SetInt ("sc", p.Score);
				GetComponent<Collider2D> ().enabled = false;
				GetComponent<Rigidbody2D> ().gravityScale = 1.2f;
				if (Angle.y == 180) {
					GetComponent<Rigidbody2D> ().velocity = Vector3.right * 0.1f;
					GetComponent<Rigidbody2D> ().AddForce (new Vector2 (10, 10));
				} else if (Angle.y == 0) {
					GetComponent<Rigidbody2D> ().velocity = Vector3.left * 0.1f;
					GetComponent<Rigidbody2D> ().AddForce (new Vector2 (-10, -10));
				}
				Destroy (col.gameObject);
				Destroy (this.gameObject, 3);
			}
			if(col.gameObject.tag == "checkpoint"){
				Destroy(this.gameObject);
			}
	}
}
