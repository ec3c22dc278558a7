using UnityEngine;

/// <summary>
/// Sits on the "Player" object. ButtonController calls Shoot on every press of Fire and Zoom from the
/// zoom button; the shot goes along the player's view.
/// </summary>
public class GunHanddle : MonoBehaviour {

	public GameObject Gun;
	public GameObject Scope;
	public Camera PlayerCamera;
	public float ZoomView = 20f;
	public int Points = 1000;
	float normalView;
	bool isZoomed;

	public void Shoot()
	{
		Gun.SendMessage("StartFiring");
		// Every shot alerts the target animals, which run to their EscapePoint until Patrollback.
		GameObject manager = GameObject.Find("Game Manager");
		manager.GetComponent<GameManagement>().isAttack = true;
		RaycastHit hit;
		if(!Physics.Raycast(transform.position, transform.forward, out hit))
			return;
		GameObject animal = hit.collider.gameObject;
		EnemyAI target = animal.GetComponent<EnemyAI>();
		StagAI wild = animal.GetComponent<StagAI>();
		if(!target && !wild)
			return;
		EnemyHealthPower health = animal.GetComponent<EnemyHealthPower>();
		if(health)
		{
			health.DecreaseValue();
			// The bar is spent when less is left than a hit takes, which is three hits from full.
			if(health.scaleValue >= .33f)
				return;
		}
		audio.PlayOneShot(target ? target.killSound : wild.killSound);
		manager.SendMessage(target ? "EnemyDied" : "AnimalDied", 1);
		manager.SendMessage("CalculateScore", Points);
		manager.SendMessage("TotalKilled", 1);
		Destroy(animal);
	}

	public void Zoom()
	{
		isZoomed = !isZoomed;
		Scope.SetActive(isZoomed);
		if(isZoomed)
		{
			normalView = PlayerCamera.fieldOfView;
			PlayerCamera.fieldOfView = ZoomView;
		}
		else
		{
			PlayerCamera.fieldOfView = normalView;
		}
	}
}
