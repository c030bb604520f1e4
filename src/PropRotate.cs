/*
 * Spins the prop one full turn per second about its y axis and, except on Low quality, attaches a
 * particle effect above it. Both the spin and the effect are switched off while the renderer is
 * off screen.
 */
using UnityEngine;

public class PropRotate : MonoBehaviour {
	
	Transform mTransform;
	Renderer mRender;
	GameObject child;
	
	// Use this for initialization
	void Start () {
		mTransform = transform;
		mRender = this.renderer;
		if(QualityManager.CurrentQuality != Quality.Low){
			UnityEngine.Object particle = Resources.Load("Props/MagicboxParticle");
			child = (Instantiate(particle) as GameObject);
			child.transform.parent = this.mTransform;
			child.transform.localPosition = new Vector3(-0.02f, 0.545f, 0.0f);
			child.transform.localEulerAngles = new Vector3(90, 0, 0);
		}
	}
	
	// Update is called once per frame
	void Update () {
		mTransform.Rotate(0.0f, 360.0f * Time.deltaTime, 0.0f);
	}
	
	void OnBecameVisible(){
		enabled = true;
		if(child)
		{
			child.active = true;
		}
	}
	
	void OnBecameInvisible(){
		// Disabling the component stops Update, which stops the rotation.
		enabled = false;
		if(child)
		{
			child.active = false;
		}
	}
}
