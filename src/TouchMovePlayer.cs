/*
 * Feeds vertical finger drags on the left half of the screen into PlayerController.move each
 * frame.
 */
using UnityEngine;

public class TouchMovePlayer : MonoBehaviour
{

	private PlayerController playerControl;

	void Awake()
	{
		playerControl = GetComponent<PlayerController> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Touch controls
		int i = 0;
		float moveSpeed = (Input.GetAxis("Mouse Y"));
		foreach (Touch touch in Input.touches)
		{
			if(touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
			{
				i++;
				// The last active left-half touch sets the value; with no touches, move keeps its
				// old value.
				moveSpeed = touch.deltaPosition.y; 

				if(touch.position.x < Screen.width / 2)
				{
					playerControl.move = moveSpeed;
				}
			}
		}

	}


}
