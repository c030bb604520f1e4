using UnityEngine;


public class BoxColliderTrigger : MonoBehaviour {

	public float speedDec = 0.8f;
    private void OnTriggerEnter(Collider other)
    {				
		CarTools tools = other.GetComponentInParent<CarTools>();
		if(!tools) return;
		
		// Only the player gets the broken-box effect and hit reaction; AI cars just lose speed.
		bool isPlayer = tools.GetComponent<CarController>().isUserControl;
		
		if(BrokenManager.Instance && isPlayer)
		{
			GameObject brokenObj = BrokenManager.Instance.LoadBoxBroken();
			brokenObj.transform.position = transform.position + new Vector3(0, 1 , 0);
		}
		other.attachedRigidbody.velocity *= speedDec;
		if(isPlayer)
		{
			tools.OnHitObject(0.4f);
		}else
		{
			// Each AI hit raises the stored factor by 30% up to 1 after it is applied, so a later
			// hit slows less.
			speedDec = Mathf.Clamp01(speedDec * 1.3f);
		}
		
		// The box hides itself after the first car so it triggers once.
		transform.gameObject.SetActiveRecursively(false);	
    }
	
	void OnTriggerExit(Collider other)
	{
		collider.isTrigger = true;
	}
}
