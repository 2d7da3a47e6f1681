/*
 * Makes this object wander inside a box whose limits are read once, at start, from the local
 * positions of the scene objects xMin, xMax, yMin and yMax. Each frame it adds the step (x, y) to
 * its local position. Each step component lies between -velocidadMax and velocidadMax.
 */
using UnityEngine;

public class Germ : MonoBehaviour {
	float xMax,yMax,xMin,yMin,x,y,tiempo,angulo;
	public float velocidadMax=0.05f;

	void Start () {
		if(GameObject.Find("xMin")!=null&&GameObject.Find("yMax")!=null&&GameObject.Find("xMin")!=null&&GameObject.Find("yMin")!=null)
		{
			xMax=GameObject.Find ("xMax").transform.localPosition.x;
			yMax=GameObject.Find ("yMax").transform.localPosition.y;
			xMin=GameObject.Find ("xMin").transform.localPosition.x;
			yMin=GameObject.Find ("yMin").transform.localPosition.y;
		}
		x=Random.Range(-velocidadMax,velocidadMax);
		y=Random.Range(-velocidadMax,velocidadMax);
		// 57.29579 converts the Atan2 result from radians to degrees.
		angulo=Mathf.Atan2(x,y) * 57.29579f+90;
	}

	void Update () {
		tiempo=tiempo+Time.deltaTime;
		// Past a limit, only that axis gets a new step pointing back inside; for example, beyond
		// xMax, x is drawn from -velocidadMax to 0. The one-second timer also restarts.
		if(transform.localPosition.x>xMax)
		{
			x=Random.Range(-velocidadMax,0);
			angulo = Mathf.Atan2(x, y) * 57.29579f+90;
			tiempo=0;
		}
		if(transform.localPosition.x<xMin)
		{
			x=Random.Range(0,velocidadMax);
			angulo = Mathf.Atan2(x, y) * 57.29579f+90;
			tiempo=0;
		}
		if(transform.localPosition.y>yMax)
		{
			y=Random.Range(-velocidadMax,0);
			angulo = Mathf.Atan2(x, y) * 57.29579f+90;
			tiempo=0;
		}
		if(transform.localPosition.y<yMin)
		{
			y=Random.Range(0,velocidadMax);
			angulo = Mathf.Atan2(x, y) * 57.29579f+90;
			tiempo=0;
		}
		// After a full second with no limit crossed, both steps are re-rolled for a new random
		// heading.
		if(tiempo>1)
		{
			x=Random.Range(-velocidadMax,velocidadMax);
			y=Random.Range(-velocidadMax,velocidadMax);
			angulo = Mathf.Atan2(x, y) * 57.29579f+90;
			tiempo=0f;
		}
		transform.localPosition=new Vector3(transform.localPosition.x+x,transform.localPosition.y+y,transform.localPosition.z);
	
	}
}
