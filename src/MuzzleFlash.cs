/*
 * Fades the attached Light by Speed intensity per second, snapping to zero below 0.05; at Speed 1,
 * intensity 1 lasts about a second.
 */
using UnityEngine;

public class MuzzleFlash : MonoBehaviour 
{
	private Light lightComp;
	public float Speed = 1.0f;
			
	void Start () 
   	{
		lightComp = GetComponent<Light>();
	}
	
	void Update () 
    {
		if(lightComp != null)
        {
			if(lightComp.intensity>0)
            {
				lightComp.intensity -= Speed * Time.deltaTime;
			}
				
			if(lightComp.intensity<0.05)
            {
				lightComp.intensity = 0;
			}			          
		}		
	}
}
