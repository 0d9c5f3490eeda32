/*
 * Pans a shared focus point, walkmaster.vfocus, when the mouse is within Boundary pixels of a
 * screen edge and walkmaster.bviewfixed is false. Each edge moves the focus diagonally in x and z.
 * The screen size is read once in Start. This object then eases toward an offset of that focus.
 */
using UnityEngine;

public class movecamera : MonoBehaviour
{
	public Vector3 focus;
	
	int theScreenWidth;
	
	int theScreenHeight;
	
	public int Boundary = 50;
	
	public int speed = 5;
	
	// Use this for initialization
	void Start ()
	{
		//Get screen width and height
		theScreenWidth = Screen.width;
		
		theScreenHeight = Screen.height;
	}
	
	// Update is called once per frame
	void Update ()
	{
        //Moves the Camera Right
		
        if (Input.mousePosition.x >theScreenWidth - Boundary && walkmaster.bviewfixed == false) {

            walkmaster.vfocus.x += speed * Time.deltaTime;
            walkmaster.vfocus.z += speed * Time.deltaTime;

        }
		
        //Moves the Camera Left
		
        if (Input.mousePosition.x < 0+Boundary && walkmaster.bviewfixed == false){

            walkmaster.vfocus.x -= speed * Time.deltaTime;
            walkmaster.vfocus.z -= speed * Time.deltaTime;
        }
		
        //Moves Up
		
        if (Input.mousePosition.y > theScreenHeight - Boundary && walkmaster.bviewfixed == false) {

            walkmaster.vfocus.z += speed * Time.deltaTime;
            walkmaster.vfocus.x -= speed * Time.deltaTime;
        }
		
        //Moves Down
		
        if (Input.mousePosition.y < 0 +Boundary && walkmaster.bviewfixed == false) {

            walkmaster.vfocus.z -= speed * Time.deltaTime;
            walkmaster.vfocus.x += speed * Time.deltaTime;
        }

		// The camera sits 10 units toward +x, at height 10, and 10 units toward -z from the focus.
		focus = walkmaster.vfocus;
		
		focus.x += 10f;
		focus.y = 10f;
		focus.z -= 10f;
	

		float step = 0.1F;

		// It moves 10% of the remaining distance each frame, so the easing speed depends on frame
		// rate.
		transform.position = Vector3.Lerp (transform.position, focus, step);
		
	}
}
