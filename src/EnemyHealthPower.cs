using UnityEngine;

public class EnemyHealthPower : MonoBehaviour {
	
	public float scaleValue = 1f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void DecreaseValue()
	{
		// Each hit takes a third of the scale, so three hits bring 1 to about 0.01; the bar's width
		// follows it while the bar is not yet empty.
		scaleValue -= .33f;
					if(transform.localScale.x > 0)
					{
						transform.localScale = new Vector3(scaleValue,transform.localScale.y,transform.localScale.z);
					}
	}
}
