/*
 * Moves the object along world axes with the arrow keys at Speed units per second. Keys add
 * together, so opposite keys cancel and a diagonal pair moves about 1.41 times Speed.
 */
using UnityEngine;

public class SimpleController : MonoBehaviour 
{
    public float Speed = 3;
	
	void Start () 
    {
	
	}

	void Update () 
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.position += new Vector3(0, 0, 1) * Speed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.position += new Vector3(0, 0, -1) * Speed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.position += new Vector3(-1, 0, 0) * Speed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.position += new Vector3(1, 0, 0) * Speed * Time.deltaTime;
        }
    }
}
