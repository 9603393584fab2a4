using UnityEngine;

public class StickMan : MonoBehaviour {
	
	Vector3 initPos;
	float speed;
	// Use this for initialization
	void Start () {
		initPos = transform.position;
		Reset();
	}
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.right * speed * Time.deltaTime);

        // Past x 10 it restarts at its start x with a new height and speed.
        if(transform.position.x>10f){
			Reset();
		}
	}
	
	void Reset()
	{
		// Integer overload, so speed is a whole number from 6 to 11.
		speed = Random.Range(6,12);
		initPos.y = Random.Range(0f,4.5f);
		transform.position = initPos;
	}
}
