/*
 * Moves an object back and forth along a straight line through its start position at a fixed
 * angle. Each physics step, radius changes by speed/300 and reverses direction once its size
 * reaches distance. With startFromBeginning set, each reversal can also toggle the renderer.
 */
using UnityEngine;

public class TranslationScript : MonoBehaviour {
	
	public float speed = 3;	
	public float distance = 1;	
	public int direction = -1;
	public bool translate;
	public float angle;	
	public bool randomDirection = true;

	private float radius;
	private Vector2 initialPoint;
	private Transform myTransform;


	public bool startFromBeginning;
	private int counter;

	void Start(){
		myTransform = transform;
		if(randomDirection && Random.value < .5f){
			direction = -direction;
		}
		initialPoint = transform.localPosition;		
		// Converts degrees to radians and negates the angle, so positive inspector values turn
		// clockwise.
		angle = Mathf.Deg2Rad * angle * -1;
		if(randomDirection && Random.value < .5){
			direction = - direction;
		}
		// Starts somewhere between 0.1 and 0.9 × distance along the line.
		radius = Random.Range(.1f,distance*.9f);
	}


	private Vector2 TranslatePoint(Vector2 point){
		Vector2 newPoint = new Vector2();
		newPoint.x = radius * Mathf.Cos(angle);
		newPoint.y = radius * Mathf.Sin(angle);
		return newPoint;
	}	
	

	void FixedUpdate () {
		if(translate){
			// With speed 3, radius moves 0.01 per physics step.
			radius += (direction) * speed/300;
			if (Mathf.Abs(radius) >= distance){
				counter++;
				if(startFromBeginning){
					// Hides the renderer at each reversal, showing it again only when it is hidden
					// and the reversal count is a multiple of 6.
					if(!gameObject.GetComponent<Renderer>().enabled && counter % 6 == 0){
						gameObject.GetComponent<Renderer>().enabled = true;
					}
					else{
						gameObject.GetComponent<Renderer>().enabled = false;
					}
				}				
				direction = -direction;
			}			
			// The offset depends only on radius and angle, and z is kept from the current
			// position.
			Vector2 newPoint = initialPoint + TranslatePoint(myTransform.localPosition);
			myTransform.localPosition = new Vector3(newPoint.x,newPoint.y,myTransform.localPosition.z);
		}
	}
}
